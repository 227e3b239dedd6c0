/*
 * Runs a computer-controlled player with the same movement, turning and firing cooldown as the
 * human player, but steers itself. Each frame MyUpdate calls ChooseTarget, which rescans
 * GameManager.allPlayers only every one to four seconds and keeps the nearest other player within
 * 4 units. It then calls Move, which circles that target at a random preferred distance with
 * sideways strafing, heads for staticTarget when one is set, or otherwise wanders in random
 * directions. The first two cases set IsShooting, which lets MyUpdate request bullets. Experience
 * is spent at once on random stat upgrades.
 */
using UnityEngine;
using CnControls;
using System;

public class PlayerController : Player
{
	public float TimeTillRecover;
	public bool IsDebuff;

	private const float DegToRad = Mathf.Deg2Rad;

	public float leaveFollowing = 4;
	private float Distance;
	private float DistanceCD;

	private bool Calm;
	private float CalmCoolDown;

	private float Strife;
	private bool StrifeOn;
	private float StrifeCD;

	public float enemyDecisitionTime;
	float randomPointTime;
	float desicionTime;
	public Vector3 randomPoint;
	public Transform staticTarget;

	static float TurnRate = 750;
	static float MoveDecay = 0.96f;
	float fireTime;

	private static int OwnerIDCounter = 0;
	/// <summary>
	/// The static counter gives each instance its own OwnerID starting at 1; ChooseTarget compares
	/// OwnerID to skip this instance.
	/// </summary>
	public PlayerController ()
	{            
		OwnerID = OwnerIDCounter += 1; // Increment the TankID when each Tank is created
	}

	public bool IsNewPlayer ()
	{
		return false;
	}

	public override void TakeDamage (float damageToMe)
	{
		// Only live changes here; it may drop below zero, and this class clears no other state.
		myStats.live -= damageToMe;
	}

	public override void RestartEnemyTargeting (Vector2 playerPos)
	{
		// Keeps drawing random points in [1, 49) until one lies outside an 18 by 14 box around
		// playerPos. With the player at (25, 25), the point (30, 20) is rejected, since the box
		// spans x 16 to 34 and y 18 to 32, while (40, 20) is accepted.
		bool validate = false;
		do {
			float x = UnityEngine.Random.Range (1f, 49f);
			float y = UnityEngine.Random.Range (1f, 49f);

			if (x < playerPos.x - 9 || x > playerPos.x + 9 || y < playerPos.y - 7 || y > playerPos.y + 7) {
				validate = true;
				Position = new Vector2 (x, y);
			}
		} while(!validate);

		// Both targets are cleared, so the respawned player starts out wandering.
		target = null;
		staticTarget = null;

	}

	public override void EarnExp (int earnedExp)
	{
		myStats.AddExp (earnedExp);
		// Points gained from any levels just reached are spent immediately on random stats.
		myStats.RandomUpgrade ();
	}

	public void RotateTowards (float target)
	{
		TargetForward = target;
	}

	public override bool IsPlayer ()
	{
		return false;
	}

	public override void MyUpdate ()
	{
		fireTime -= Time.deltaTime;
		myStats.HealthGain (Time.deltaTime);
		// Order matters: the target is chosen first, Move turns it into a push, and only then is
		// the push applied to Position.
		ChooseTarget ();
		Move ();
		Position += MoveVector * Time.deltaTime;
		Position.x = Mathf.Clamp (Position.x, 0, 49.5f);
		Position.y = Mathf.Clamp (Position.y, 0, 49.5f);
		MoveVector *= MoveDecay;

		if (ForwardAngle != TargetForward) {
			float deltaAngle = Mathf.DeltaAngle (ForwardAngle, TargetForward);
			float turn = Mathf.Min (Mathf.Abs (deltaAngle), TurnRate * Time.deltaTime) * Mathf.Sign (deltaAngle);
			ForwardAngle += turn;
			ForwardAngle = mod (ForwardAngle, 360);
		}

		if (ShootDelay > 0) {
			ShootDelay -= Time.deltaTime;
		}

		// IsShooting is set by Move, so firing follows the target chosen this frame.
		if (IsShooting && fireTime <= 0) {
			TrySpawningBullet = true;
			fireTime = myStats.bulletObj.fireTime;
		}
	}

	private void ChooseTarget ()
	{
		// Decrement-and-test timer: the scan runs only when it passes zero. The next wait is 1 to
		// 2 s with no target and 2 to 4 s while one is held.
		if ((enemyDecisitionTime -= Time.deltaTime) > 0) {
			return;
		} else {
			if (target == null && staticTarget == null) {
				enemyDecisitionTime = UnityEngine.Random.Range (1f, 2);
			} else {
				enemyDecisitionTime = UnityEngine.Random.Range (2f, 4);
			}
		}

		// Compares squared distances, skipping its own OwnerID. The final threshold of 16 means
		// that anything farther than 4 units clears target, even though it was briefly assigned in
		// the loop.
		float shortestDistance = 1000000;
		for (int i = 0; i < GameManager.instance.allPlayers.Count; i++) {
			if (OwnerID != GameManager.instance.allPlayers [i].OwnerID) {
				float distance = (Position - GameManager.instance.allPlayers [i].Position).sqrMagnitude;
				if (distance < shortestDistance) {
					target = GameManager.instance.allPlayers [i]; 
					shortestDistance = distance;
				}
			}
		}

		if (shortestDistance > 16) {
			target = null;
		}
	}

	private void Move ()
	{
		if (target != null) {
			// Each cooldown counts down by the frame time and rerolls its value when it reaches
			// zero. Calm is rerolled every 10 to 20 s.
			if ((CalmCoolDown -= Time.deltaTime) <= 0.0f) {
				Calm = UnityEngine.Random.Range (0.0f, 1.0f) > 0.5f;
				CalmCoolDown = UnityEngine.Random.Range (10f, 20f);
			}

			if ((DistanceCD -= Time.deltaTime) <= 0) {
				// Preferred range is 2 to 3.5 units, rerolled every 3 to 5 s.
				Distance = UnityEngine.Random.Range (2f, 3.5f);
				DistanceCD = UnityEngine.Random.Range (3f, 5f);
			}

			if ((StrifeCD -= Time.deltaTime) <= 0) {
				StrifeOn = UnityEngine.Random.Range (0.0f, 1.0f) > 0.9f;
				// Strife, from -2 to 2, weights the sideways push and is rerolled every 0.5 to 3
				// s.
				Strife = UnityEngine.Random.Range (-2f, 2f);
				StrifeCD = UnityEngine.Random.Range (0.5f, 3.0f);
			}

			float distance2 = Vector2.Distance (target.Position, Position);

			// Beyond leaveFollowing, 4 by default, the target is dropped and this frame adds no
			// push.
			if (distance2 > leaveFollowing) {
				target = null;
				return;
			}

			Vector2 targetVector = new Vector2 (target.Position.x - Position.x, target.Position.y - Position.y);
			Vector2 moveVector = Vector2.zero;
			// Rotates targetVector 90 degrees counterclockwise, so (1, 0) becomes (0, 1). Its
			// length equals the distance, so strafing outweighs approach more as the distance
			// grows, until the sum is normalized.
			Vector2 strifeVector = new Vector2 (-targetVector.y, targetVector.x);

			// A band of plus or minus 0.5 around Distance: with Distance 3 it closes in above 3.5,
			// backs off below 2.5 and holds in between.
			if (distance2 > Distance + 0.5f) {
				moveVector += targetVector.normalized; 
			} else if (distance2 < Distance - 0.5f) {
				moveVector -= targetVector.normalized;
			}

			moveVector += strifeVector * Strife;

			// Skips the push when nothing is pulling, since normalizing a zero vector gives zero.
			if (moveVector.sqrMagnitude > 0) {
				AddToMoveVector (moveVector.normalized);
			}

			TargetForward = Mathf.Atan2 (targetVector.y, targetVector.x) * Mathf.Rad2Deg - 90;

			IsShooting = true;
		} else if (staticTarget != null) {

			// Against a static target it keeps a closer range of 1.5 to 3 units and does not
			// strafe; unlike the player target, it is never dropped for distance.
			if ((DistanceCD -= Time.deltaTime) <= 0) {
				Distance = UnityEngine.Random.Range (1.5f, 3f);
				DistanceCD = UnityEngine.Random.Range (3f, 5f);
			}

			float distance2 = Vector2.Distance (staticTarget.position, Position);

			Vector2 targetVector = new Vector2 (staticTarget.position.x - Position.x, staticTarget.position.y - Position.y);
			Vector2 moveVector = Vector2.zero;

			if (distance2 > Distance + 0.5f) {
				moveVector += targetVector.normalized; 
			} else if (distance2 < Distance - 0.5f) {
				moveVector -= targetVector.normalized;
			}

			if (moveVector.sqrMagnitude > 0) {
				AddToMoveVector (moveVector.normalized);
			}

			TargetForward = Mathf.Atan2 (targetVector.y, targetVector.x) * Mathf.Rad2Deg - 90;

			IsShooting = true;
		} else {
			// Every 3 to 5 s of wandering it stops shooting and picks a new direction.
			if ((randomPointTime -= Time.deltaTime) <= 0) {
				IsShooting = false;

				randomPointTime = UnityEngine.Random.Range (3.0f, 5f);

				float minX, maxX;
				// Steers away from the edges. If the distance to x = 50 falls below a random 0 to
				// 2, x is limited to [-1, 0.1), pointing left. If x is within a random 0 to 2 of
				// zero, x is limited to [0.1, 1). At x = 49 the first test passes with probability
				// one half. The y axis below works the same way.
				if (50 - Position.x <= UnityEngine.Random.Range (0f, 2f)) {
					maxX = 0.1f;
					minX = -1;
				} else if (50 - Position.x >= UnityEngine.Random.Range (48f, 50)) {
					maxX = 1;
					minX = 0.1f;
				} else {
					maxX = 1;
					minX = -1;
				}

				float minY, maxY;
				if (50 - Position.y <= UnityEngine.Random.Range (0f, 2f)) {
					maxY = 0.1f;
					minY = -1;
				} else if (50 - Position.y >= UnityEngine.Random.Range (48f, 50)) {
					maxY = 1;
					minY = 0.1f;
				} else {
					maxY = 1;
					minY = -1;
				}

				// randomPoint is a direction with components in [-1, 1], not a world position.
				randomPoint = new Vector3 (UnityEngine.Random.Range (minX, maxX), UnityEngine.Random.Range (minY, maxY));
				Vector2 targetVector = new Vector2 (randomPoint.x - Position.x, randomPoint.y - Position.y);
				// This Atan2 result stays only when randomPoint lies exactly on an axis. Otherwise
				// the checks below replace it with randomPoint's angle from straight up.
				TargetForward = Mathf.Atan2 (targetVector.y, targetVector.x) * Mathf.Rad2Deg;

				if (randomPoint.x > 0 && randomPoint.y > 0) {
					TargetForward = 360 - Vector2.Angle (new Vector2 (0, 1), randomPoint);
				} else if (randomPoint.x < 0 && randomPoint.y > 0) {
					TargetForward = Vector2.Angle (new Vector2 (0, 1), randomPoint);
				} else if (randomPoint.x > 0 && randomPoint.y < 0) {
					TargetForward = 360 - Vector2.Angle (new Vector2 (0, 1), randomPoint);
				} else if (randomPoint.x < 0 && randomPoint.y < 0) {
					TargetForward = Vector2.Angle (new Vector2 (0, 1), randomPoint);
				}
			}
			// Applied every frame, not only when rerolled, so the player keeps drifting in the
			// chosen direction.
			AddToMoveVector (randomPoint.normalized);
		}
	}

	private void ShootToTarget ()
	{
	}

	float mod (float a, float b)
	{
		return a - b * Mathf.Floor (a / b);
	}
}
