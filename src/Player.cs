using UnityEngine;

/// <summary>
/// What every tank has, human or computer. GameManager calls MyUpdate each frame and spawns the
/// bullets that it asks for with TrySpawningBullet.
/// </summary>
public abstract class Player : MonoBehaviour
{
	public Vector2 Position;
	public Vector2 MoveVector;
	public float ForwardAngle;
	public float TargetForward;
	public float ShootDelay;
	public Vector2 shootVector;
	public bool TrySpawningBullet;
	public bool IsShooting;
	public bool isDead;
	public Player target;
	public int LastHitID;
	public PlayerStatics myStats = new PlayerStatics ();

	/// <summary>
	/// A property, not a field, so that a copy made by Instantiate keeps the ID its own
	/// constructor gave it.
	/// </summary>
	public int OwnerID { get; set; }

	public abstract void MyUpdate ();

	public abstract void TakeDamage (float damageToMe);

	public abstract bool IsPlayer ();

	public virtual void EarnExp (int earnedExp)
	{
		myStats.AddExp (earnedExp);
	}

	public virtual void SetPlayerStartValues ()
	{
		myStats.ResetPlayerStats ();
		myStats.ChanegGunType (GunTypes.defaultGun);
	}

	public virtual void RestartEnemyTargeting (Vector2 playerPos)
	{
	}

	/// <summary>
	/// Pushes by force scaled with the move speed stat and the frame time.
	/// </summary>
	public void AddToMoveVector (Vector2 force)
	{
		MoveVector += force * myStats.bulletObj.moveSpeed * Time.deltaTime;
	}
}
