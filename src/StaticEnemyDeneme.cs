using UnityEngine;

/// <summary>
/// One shape or bullet in PoolManager's grid.
/// </summary>
public class StaticEnemyDeneme
{
	public float x;
	public float y;
	public Vector2 moveVector;
	public float health;
	public float damage;
	public float bulletLifeTime;
	public int ownerID;
	public StaticEnemyType type;

	public StaticEnemyDeneme ()
	{
	}

	public StaticEnemyDeneme (Player owner)
	{
		ownerID = owner.OwnerID;
	}

	public void TakeDamage (float damageToMe)
	{
		health -= damageToMe;
	}

	public void UpdateBullet ()
	{
		Move ();
		bulletLifeTime -= Time.deltaTime;
	}

	/// <summary>
	/// Shapes slow down by the same 4 percent per update as players, and stay inside 0.5 to 49.5,
	/// where they spawn, so their grid indexes stay 0 to 49.
	/// </summary>
	public void UpdateShapes ()
	{
		Move ();
		moveVector *= 0.96f;
		x = Mathf.Clamp (x, 0.5f, 49.5f);
		y = Mathf.Clamp (y, 0.5f, 49.5f);
	}

	void Move ()
	{
		x += moveVector.x * Time.deltaTime;
		y += moveVector.y * Time.deltaTime;
	}
}
