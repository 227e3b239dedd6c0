/*
 * Drives the human-controlled player each frame from two on-screen sticks read through
 * CnInputManager. The move stick pushes velocity into MoveVector, and the fire stick sets the
 * facing angle and raises TrySpawningBullet once the fire cooldown has run out. Position follows
 * MoveVector, is clamped to the 0 to 49.5 square, and the velocity then decays. ForwardAngle turns
 * toward TargetForward at a capped rate. Earned experience goes to myStats first, then the upgrade
 * counter and level bar in GuiControl are refreshed; ShowLevelProgresAnim only sets a target, and
 * MyUpdate animates the bar toward it.
 */
using UnityEngine;
using CnControls;

public class PlayerControl : Player
{
	public Transform tr1, tr2, tr3;
	public Gun gun;
	public float MovementSpeed = 2f;
	public BulletObj playerBulletObj = new BulletObj ();
	private BulletObj playerBullerDefault = new BulletObj ();

	private bool showLevelBarAnim;
	private float targetLevelBarFill;

	private float TurnRate = 750;
	private float MoveDecay = 0.96f;

	private Transform _mainCameraTransform;
	private Transform _transform;
	private Transform _weaponTransform;

	private Vector3 inputVectorForMove;
	private Vector2 forceVector;
	private float fireTime;

	private int levelBeforeEarnEx;

	/// <summary>
	/// Returns at once while dead, so cooldowns, regeneration, movement and the bar animation all
	/// pause until SetPlayerStartValues clears isDead.
	/// </summary>
	public override void MyUpdate ()
	{
		if (isDead)
			return;

		// fireTime counts down in seconds and is refilled only when a shot is requested below.
		fireTime -= Time.deltaTime;
		myStats.HealthGain (Time.deltaTime);

		// The bar moves one full unit per second toward its target and snaps once within 0.05, so
		// it stops instead of stepping back and forth around the target. For example, from 0.2
		// toward 0.6 it reaches about 0.55 after roughly 0.35 s and then snaps to 0.6.
		if (showLevelBarAnim) {
			GuiControl.instance.playerLevelProgressBar.fillAmount += GuiControl.instance.playerLevelProgressBar.fillAmount < targetLevelBarFill ? Time.deltaTime : -Time.deltaTime;
			if (Mathf.Abs (GuiControl.instance.playerLevelProgressBar.fillAmount - targetLevelBarFill) < 0.05f) {
				GuiControl.instance.playerLevelProgressBar.fillAmount = targetLevelBarFill;
				showLevelBarAnim = false;
			}
		}

		inputVectorForMove = new Vector3 (CnInputManager.GetAxis ("MoveHorizontal"), CnInputManager.GetAxis ("MoveVertical"));
		Vector3 relative = Vector3.zero;

		// Normalizing gives diagonal input the same push as straight input; no input stays zero,
		// and the threshold below filters it out.
		inputVectorForMove.Normalize (); 

		if (inputVectorForMove.sqrMagnitude > 0.001f) {

			forceVector = new Vector2 (inputVectorForMove.x, inputVectorForMove.y);
			Debug.Log ("forceVector: " + forceVector);
			// Push per frame shrinks with level: below 15 it is 1.4, below 30 it is 1.3, below 45
			// it is 1.2, otherwise 1.1. For example, level 20 with the stick fully right gives
			// (1.3, 0).
			forceVector *= myStats.level < 15 ? 1.4f : myStats.level < 30 ? 1.3f : myStats.level < 45 ? 1.2f : 1.1f;

			inputVectorForMove *= 50f;

			AddToMoveVector (forceVector);

			// Atan2 measures from the +x axis, and subtracting 90 measures from straight up: stick
			// up (0,1) gives 90 - 90 = 0. A held fire stick overwrites this further down the same
			// frame.
			TargetForward = Mathf.Atan2 (inputVectorForMove.normalized.y, inputVectorForMove.normalized.x) * Mathf.Rad2Deg - 90;

		} else {

		}

		Vector3 fireVector = new Vector3 (CnInputManager.GetAxis ("FireHorizontal"), CnInputManager.GetAxis ("FireVertical"));
		relative = Vector3.zero;

		if (fireVector.sqrMagnitude > 0.001f) {
			// Rotates the stick direction by the main camera's rotation, so aiming follows the
			// view; shootVector keeps this world-space direction.
			relative = Camera.main.transform.TransformDirection (fireVector);
			shootVector = relative;
			TargetForward = Mathf.Atan2 (relative.y, relative.x) * Mathf.Rad2Deg - 90;

			// Angles measured from straight up, counterclockwise: for example aiming right-up at
			// (1,1) gives 360 - 45 = 315. Input exactly on an axis keeps the value set above,
			// whose -90 offset measures from straight up too.
			if (relative.x > 0 && relative.y > 0) {
				TargetForward = 360 - Vector2.Angle (new Vector2 (0, 1), relative);
			} else if (relative.x < 0 && relative.y > 0) {
				TargetForward = Vector2.Angle (new Vector2 (0, 1), relative);
			} else if (relative.x > 0 && relative.y < 0) {
				TargetForward = 360 - Vector2.Angle (new Vector2 (0, 1), relative);
			} else if (relative.x < 0 && relative.y < 0) {
				TargetForward = Vector2.Angle (new Vector2 (0, 1), relative);
			}

			RotateTowards (TargetForward);

			// A shot is requested only while the fire stick is held and the cooldown is over; the
			// refill uses the current bullet's fireTime, which fire-time upgrades shorten.
			if (fireTime <= 0) {
				TrySpawningBullet = true;
				fireTime = myStats.bulletObj.fireTime;
			}
		}
		// Each frame the velocity moves the player and is then clamped and scaled by 0.96. At that
		// rate it halves in about 17 frames, since 0.96^17 is about 0.50.
		Position += MoveVector * Time.deltaTime;
		Position.x = Mathf.Clamp (Position.x, 0, 49.5f);
		Position.y = Mathf.Clamp (Position.y, 0, 49.5f);
		MoveVector *= MoveDecay;

		if (ForwardAngle != TargetForward) {
			// DeltaAngle returns the shortest signed difference, so the turn never goes the long
			// way round. The turn is capped at 750 degrees per second, about 12.5 degrees per
			// frame at 60 fps, so a 180 degree turn takes about 15 frames.
			float deltaAngle = Mathf.DeltaAngle (ForwardAngle, TargetForward);
			float turn = Mathf.Min (Mathf.Abs (deltaAngle), TurnRate * Time.deltaTime) * Mathf.Sign (deltaAngle);
			ForwardAngle += turn;
			ForwardAngle = mod (ForwardAngle, 360);
		}

		if (ShootDelay > 0) {
			ShootDelay -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Floor-based remainder that always takes the sign of b: mod(-30, 360) = -30 - 360 * (-1) =
	/// 330, where the % operator would give -30.
	/// </summary>
	float mod (float a, float b)
	{
		return a - b * Mathf.Floor (a / b);
	}

	public void RotateTowards (float target)
	{
		TargetForward = target;
	}

	public override void EarnExp (int earnedExp)
	{
		// Stats must update first, because both refreshes below read the new level.
		myStats.AddExp (earnedExp);
		SetUsableUpgrade ();
		ShowLevelProgresAnim ();
	}

	public override void TakeDamage (float damageToMe)
	{
		// live is clamped at 0, and reaching 0 sets isDead, which stops MyUpdate.
		myStats.live = Mathf.Max (myStats.live - damageToMe, 0);
		if (myStats.live <= 0) {
			isDead = true;
			return;
		}
	}

	public void SetUsableUpgrade ()
	{
		// Pending upgrades are level minus usedUpGradeCount. That count starts at 1, so level 3
		// with nothing spent shows "X 2". The panel is hidden once both values reach 60.
		if (myStats.level > myStats.usedUpGradeCount) {
			if (myStats.level >= 60 && myStats.usedUpGradeCount >= 60) {
				GuiControl.instance.SetUpGradePanel (false);
				return;
			}
			GuiControl.instance.usableUpgradeTxt.text = "X " + (myStats.level - myStats.usedUpGradeCount).ToString ();
			GuiControl.instance.SetUpGradePanel (true);
		} else {
			GuiControl.instance.SetUpGradePanel (false);
		}
	}

	public void ShowLevelProgresAnim ()
	{
		GuiControl.instance.playerLevelTxt.text = "Lvl. " + myStats.level.ToString ();
		int nextLevelExp = 0;
		// Sums levelLimits for each level up to the current one, giving the total experience
		// needed to leave this level. Indexes past the end reuse the last limit.
		for (int i = 0; i < myStats.level; i++) {
			nextLevelExp += i < GameManager.instance.levelLimits.Count ? GameManager.instance.levelLimits [i] : GameManager.instance.levelLimits [GameManager.instance.levelLimits.Count - 1];
		}
		// Subtracting this level's own limit gives the total experience at which the level began.
		int currentLevelExp = nextLevelExp - (myStats.level - 1 < GameManager.instance.levelLimits.Count ? GameManager.instance.levelLimits [myStats.level - 1] : GameManager.instance.levelLimits [GameManager.instance.levelLimits.Count - 1]);

		// Fill is progress through the current level. With limits [10, 20], level 2 and totalExp
		// 15: next = 30, start = 10, fill = (15 - 10) / 20 = 0.25.
		targetLevelBarFill = (float)(myStats.totalExp - currentLevelExp) / GameManager.instance.levelLimits [myStats.level < GameManager.instance.levelLimits.Count ? myStats.level - 1 : GameManager.instance.levelLimits.Count - 1];

		showLevelBarAnim = true;
	}

	public override void SetPlayerStartValues ()
	{
		myStats.ResetPlayerStats ();
		myStats.ChanegGunType(GunTypes.defaultGun);
		isDead = false;
		// The bar restarts near empty; the first EarnExp call sets a real target.
		GuiControl.instance.playerLevelProgressBar.fillAmount = 0.01f;
		GuiControl.instance.playerLevelTxt.text = "Lvl. " + myStats.level.ToString ();

		GuiControl.instance.SetUpgradeProgresBars ();
	}
	public override bool IsPlayer ()
	{
		return true;
	}
}
