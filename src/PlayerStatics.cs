/*
 * Holds a player's experience, level, health and upgrade counts, and derives the current bullet's
 * stats from them. Whenever the gun changes, its base values are copied into bulletObjNoUpgrade.
 * SetNewGunValuesWithUpgrades rebuilds bulletObj, maxLive and healthGain from those bases and the
 * six upgrade counts, so upgrades never compound. AddExp feeds CalculateLevel, which can raise
 * level several steps at once. CheckGunUpgrade then either opens a gun-choice panel for the local
 * player or picks a random gun and stat upgrades.
 */
using UnityEngine;

public class PlayerStatics
{
	public int totalExp;
	public GunTypes gunType;
	public int level;

	public int usedUpGradeCount;

	public int upMoveSpeedCount;
	public int upBulletSpeedCount;
	public int upFireTimeCount;
	public int upDamageCount;
	public int upHealthGainCount;
	public int upMaxHealthCount;

	public float live;
	public float maxLive;
	private float healthGain;
	public BulletObj bulletObj = new BulletObj ();
	public BulletObj bulletObjNoUpgrade = new BulletObj ();
	/// <summary>
	/// Step per upgrade as a fraction of the base value: ten fire-time upgrades give 1 - 10 * 0.05
	/// = 0.5 of the base fire time.
	/// </summary>
	private float upMoveSpeedValue = 0.05f;
	private float upBulletSpeedValue = 0.03f;
	private float upFireTimeValue = 0.05f;
	private float upDamagaValue = 0.075f;
	private int startLive = 85;
	public float upMaxLiveValue = 5;
	private float startHealtGain = 0.1f;
	private float upHelathGainValue = 0.0175f;

	public PlayerStatics ()
	{
		ResetPlayerStats ();
		ChanegGunType (GunTypes.defaultGun);
	}

	public void AddExp (int exp)
	{
		totalExp += exp;
		CalculateLevel ();
	}

	public void HealthGain (float deltaTime)
	{
		if (live < maxLive) {
			// Regenerates healthGain * 7 per second, capped at maxLive; at the start that is 0.1 *
			// 7 = 0.7 per second.
			live = Mathf.Min (live + healthGain * Time.deltaTime * 7, maxLive);
		}
	}

	public void ResetPlayerStats ()
	{
		upMoveSpeedCount = upBulletSpeedCount = upFireTimeCount = upDamageCount = upHealthGainCount = upMaxHealthCount = 0;
		live = maxLive = startLive;
		healthGain = startHealtGain;
		totalExp = 0;
		level = 1;
		// Starts at 1 to match level 1, so a fresh player has no pending upgrade.
		usedUpGradeCount = 1;
	}

	public void UpgradeGunType (GunTypes newGunType)
	{
		// Unlike ChanegGunType alone, which leaves base stats, this reapplies the current upgrade
		// counts to the new gun.
		ChanegGunType (newGunType);
		SetNewGunValuesWithUpgrades ();
	}

	public void ChanegGunType (GunTypes newGunType)
	{
		gunType = newGunType;
		switch (newGunType) {
		case GunTypes.defaultGun:
			// Items builds a new object on every read, so the upgrade writes below stay this
			// player's own.
			bulletObj = Items.BulletOfDefaultGun;
			break;
		case GunTypes.largeFrontGun:
			bulletObj = Items.BulletOfLargeFrontGun;
			break;
		case GunTypes.longThinGun:
			bulletObj = Items.BulletOflongThinGun;
			break;
		case GunTypes.cifteGr1:
			bulletObj = Items.BulletOfcifteGr1;
			break;
		case GunTypes.twoTileGun:
			bulletObj = Items.BulletOfTwoTileGun;
			break;
		case GunTypes.tripleEqualAngle:
			bulletObj = Items.BulletOfTripleEqualAngle;
			break;
		case GunTypes.tripleOneSide:
			bulletObj = Items.BulletOfTripleOneSide;
			break;
		case GunTypes.tripleTwoOne:
			bulletObj = Items.BulletOfTripleTwoOne;
			break;
		case GunTypes.fourthreeOne:
			bulletObj = Items.BulletOfFourthreeOne;
			break;
		case GunTypes.fourTileGun:
			bulletObj = Items.BulletOfFourTileGun;
			break;
		case GunTypes.fourTwoTwo:
			bulletObj = Items.BulletOfFourTwoTwo;
			break;
		}
		// Must follow the switch, so bulletObjNoUpgrade holds the new gun's untouched values.
		SaveDefaultValues ();
	}

	private void SaveDefaultValues ()
	{
		bulletObjNoUpgrade.bulletSize = bulletObj.bulletSize;
		bulletObjNoUpgrade.damage = bulletObj.damage;
		bulletObjNoUpgrade.fireTime = bulletObj.fireTime;
		bulletObjNoUpgrade.liveTime = bulletObj.liveTime;
		bulletObjNoUpgrade.moveSpeed = bulletObj.moveSpeed;
		bulletObjNoUpgrade.moveVector = bulletObj.moveVector;
		bulletObjNoUpgrade.speed = bulletObj.speed;
	}

	public void SetNewGunValuesWithUpgrades ()
	{
		// Always computed from the stored base: a base damage of 10 with four damage upgrades
		// gives 10 * (1 + 4 * 0.075) = 13.
		bulletObj.moveSpeed = bulletObjNoUpgrade.moveSpeed * (upMoveSpeedCount * upMoveSpeedValue + 1);
		bulletObj.speed = bulletObjNoUpgrade.speed * (upBulletSpeedCount * upBulletSpeedValue + 1);
		bulletObj.damage = bulletObjNoUpgrade.damage * (upDamageCount * upDamagaValue + 1);
		bulletObj.fireTime = bulletObjNoUpgrade.fireTime * (1 - upFireTimeCount * upFireTimeValue);
		// A full bar stays full; otherwise the health ratio is kept. For example, 40 of 85 with
		// one max-health upgrade becomes 40 / 85 * 90, about 42.4.
		if (live >= maxLive) {
			live = maxLive = startLive + upMaxLiveValue * upMaxHealthCount;
		} else {
			float value = live / maxLive;
			maxLive = startLive + upMaxLiveValue * upMaxHealthCount;
			live = value * maxLive;
		}
		healthGain = startHealtGain + upHelathGainValue * upHealthGainCount;
	}

	public void RandomUpgrade ()
	{
		// Draws one upgrade for each level above usedUpGradeCount, up to 60. A stat already at 10
		// gets a redraw, since i-- cancels the loop step. Six stats capped at ten give 60 slots
		// and at most 59 picks start from 1, so while counts grow only here a stat below ten
		// always remains.
		if (level <= usedUpGradeCount || usedUpGradeCount >= 60) {
			return;
		}
		int randomUp = 0;
		int i = usedUpGradeCount;
		int maxLevel = level <= 60 ? level : 60;
		for (; i < maxLevel; i++) {
			randomUp = UnityEngine.Random.Range (0, 6);
			switch (randomUp) {
			case 0:
				if (upMoveSpeedCount >= 10) {
					i--;
					continue;
				}
				upMoveSpeedCount++;
				break;
			case 1:
				if (upBulletSpeedCount >= 10) {
					i--;
					continue;
				}
				upBulletSpeedCount++;
				break;
			case 2:
				if (upFireTimeCount >= 10) {
					i--;
					continue;
				}
				upFireTimeCount++;
				break;
			case 3:
				if (upDamageCount >= 10) {
					i--;
					continue;
				}
				upDamageCount++;
				break;
			case 4:
				if (upHealthGainCount >= 10) {
					i--;
					continue;
				}
				upHealthGainCount++;
				break;
			case 5:
				if (upMaxHealthCount >= 10) {
					i--;
					continue;
				}
				upMaxHealthCount++;
				break;
			}
			usedUpGradeCount++;
		}
		SetNewGunValuesWithUpgrades ();
	}

	public void Upgrade (int upgradeType)
	{
		// Ignored when no upgrade is pending. Types 0 to 5 map to the same stats as RandomUpgrade,
		// and this method has no cap of ten.
		if (level <= usedUpGradeCount) {
			return;
		}
		switch (upgradeType) {
		case 0:
			upMoveSpeedCount++;
			break;
		case 1:
			upBulletSpeedCount++;
			break;
		case 2:
			upFireTimeCount++;
			break;
		case 3:
			upDamageCount++;
			break;
		case 4:
			upHealthGainCount++;
			break;
		case 5:
			upMaxHealthCount++;
			break;
		}
		usedUpGradeCount++;
		SetNewGunValuesWithUpgrades ();
	}

	private void RandomGunUpgrade (int tileCount)
	{
		switch (tileCount) {
		case 2:
			// Random.Range with ints excludes its maximum: two tiles pick gun type 1 to 4, three
			// pick 5 to 7 and four pick 8 to 10.
			UpgradeGunType ((GunTypes)UnityEngine.Random.Range (1, 5));
			break;
		case 3:
			UpgradeGunType ((GunTypes)UnityEngine.Random.Range (5, 8));
			break;
		case 4:
			UpgradeGunType ((GunTypes)UnityEngine.Random.Range (8, 11));
			break;
		}
	}

	private void CalculateLevel ()
	{
		// Levels stop once level exceeds the count of limits, so with three limits the highest
		// level is 4.
		if (GameManager.instance.levelLimits.Count < level) {
			return;
		}

		int exp = 0;
		// exp is the total experience needed to leave the current level; the while loop below
		// climbs several levels at once. With limits [10, 20, 30], level 1 and totalExp 35: level
		// 2 since 35 >= 10, then level 3 since 35 >= 20 + 10, then it stops since 35 < 30 + 30.
		for (int i = 0; i < level; i++) {
			exp += i < GameManager.instance.levelLimits.Count ? GameManager.instance.levelLimits [i] : GameManager.instance.levelLimits [GameManager.instance.levelLimits.Count - 1];
		}
		if (totalExp >= exp) {
			int preLevel = level;
			level++;
			if (level - 1 < GameManager.instance.levelLimits.Count) {
				while (level - 1 < GameManager.instance.levelLimits.Count && totalExp >= GameManager.instance.levelLimits [level - 1] + exp) {
					exp += GameManager.instance.levelLimits [level - 1];
					level++;
				}
			}
			CheckGunUpgrade (preLevel, level);
		}
	}

	private void CheckGunUpgrade (int giris, int cikis)
	{
		// Only the local player during play gets a panel. In other cases, such as computer
		// players, a gun is picked at random and pending upgrades are spent. Because of the
		// else-if chain, a single call that crosses several thresholds, for example 14 to 31, acts
		// on the lowest one only.
		if (GameManager.instance.gameState == GameState.InGame && GameManager.instance.myPlayer.myStats == this) {
			Debug.Log ("gun panel ac" + giris + " " + cikis + " " + level + " " + GameManager.instance.myPlayer.myStats.level);
			if (giris < 15 && cikis >= 15) {
				GuiControl.instance.SetUpGuns2Panel (true);
			} else if (giris < 30 && cikis >= 30) {
				GuiControl.instance.SetUpGuns3Panel (true);
			} else if (giris < 45 && cikis >= 45) {
				GuiControl.instance.SetUpGuns4Panel (true);
			}
		} else {
			if (giris < 15 && cikis >= 15) {
				RandomGunUpgrade (2);
			} else if (giris < 30 && cikis >= 30) {
				RandomGunUpgrade (3);
			} else if (giris < 45 && cikis >= 45) {
				RandomGunUpgrade (4);
			}
			RandomUpgrade ();
		}
	}
}
