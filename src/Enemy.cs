/*
 * Drives a computer-controlled Player. MyUpdate runs each frame: it regenerates health, re-chooses
 * a nearby target on a timer, applies and decays movement inside a square from -25 to 25 on each
 * axis, turns toward TargetForward at a capped rate and counts down ShootDelay. ChooseGunType
 * rolls a level bracket and a gun at setup. ChooseGun installs a gun and its bullet template,
 * SaveNewGunValues snapshots that template as the base, and RandomUpgrade spends levels not yet
 * used on stat counters before SetNewGunValuesWithUpgrades rebuilds the current stats from the
 * base. UpdateScore feeds CalculateLevel, which can raise several levels at once and moves to
 * larger gun groups at levels 15, 30 and 45.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy : Player 
{
    private const float DegToRad = Mathf.PI / 180.0f;

    public LayerMask lm;
    public LayerMask lmForStatics;
    public float speed;
    private float fireTime;
    private bool goingRandom;
    public Vector3 randomPoint;
    public Gun gun;
    public int RamPowerBox;
    public int RamPowerPlayer;
    public bool isPlayer;
    public string Name;
    public float TimeTillRecover;
    public bool IsDebuff;

    private float distanceFromTarget = 2f;
    /// <summary>
    /// Maximum turn in degrees per second; at 60 frames per second this allows 10 degrees per
    /// frame.
    /// </summary>
    private float TurnRate = 600f;
    /// <summary>
    /// Multiplied into MoveVector once per frame, so momentum fades per frame and not per second:
    /// after 60 frames about 0.96^60 ≈ 0.086 of it remains.
    /// </summary>
    private float MoveDecay = 0.96f;
    private float Distance;
    private float DistanceCD;
    private bool Calm;
    private float CalmCoolDown;
    private float Strife;
    private bool StrifeOn;
    private float StrifeCD;
    public float leaveFollowing = 4f;

    public BulletObj playerBulletObj = new BulletObj();
    private BulletObj playerBullerDefault = new BulletObj();

    /// <summary>
    /// Fractions added per upgrade in SetNewGunValuesWithUpgrades. At the cap of 10 upgrades, move
    /// speed reaches 1.65x base, bullet speed 1.45x and damage 2x, while fire time falls to 0.5x.
    /// </summary>
    private float upMoveSpeedValue = 0.065f;
    private float upBulletSpeedValue = 0.045f;
    private float upFireTimeValue = 0.05f;
    private float upDamagaValue = 0.1f;
    /// <summary>
    /// Max health is 70 plus 10 per max-health upgrade, so 170 at the cap. Regeneration is 0.1 plus
    /// 0.0175 per upgrade, so 0.275 at the cap.
    /// </summary>
    private int startLive = 70;
    private float upMaxLiveValue = 10f;
    private float startHealtGain = 0.1f;
    private float upHelathGainValue = 0.0175f;
    public float enemyDecisitionTime;
    private float randomPointTime;
    private float desicionTime;
    private Collider2D[] targets = new Collider2D[GameManager.enemyCount];
    public Transform playerGUITransform;
    public Text nameTxt;
    public Text scoreTxt;
    public Image liveProgresBar;

    
    public Transform staticTarget;
    public int level;
    public int score;
    public int usedUpGradeCount;
    public int upMoveSpeedCount;
    public int upBulletSpeedCount;
    public int upFireTimeCount;
    public int upDamageCount;
    public int upHealthGainCount;
    public int upMaxHealthCount;
    public float live;
    private float maxLive;
    private float healthGain;
    

    void Start()
    {
        // Takes six characters from a fixed string, starting at a random offset from 0 to 34,
        // because the integer Random.Range excludes its upper bound.
        nameTxt.text = "tsdkk ksdkl asnd zlksd aıh ahjkasdoıayuıuıda".Substring(Random.Range(0, 35), 6);
        playerGUITransform.parent = GameManager.instance.worldCanvas;
        // ChooseGunType also resets health, score and upgrade counters and shows the GUI.
        ChooseGunType();
        fireTime = 0.5f;
        goingRandom = true;
    }

    public void SetPosition(Vector2 pos)
    {
        Position = pos;
    }
   
    /// <summary>
    /// Floored modulo: for positive b the result lies in [0, b), unlike C# %, which keeps the sign.
    /// Example: mod(-30, 360) = -30 - 360 * floor(-0.083) = 330.
    /// </summary>
    private float mod(float a, float b)
    {
        return a - b * Mathf.Floor(a / b);
    }

    public override void MyUpdate()
    {
        // Regeneration runs only while the bar is visible and health is below max.
        if (liveProgresBar.gameObject.activeInHierarchy && live < maxLive)
        {
            // Health regenerates at seven times healthGain per second; the starting 0.1 gives 0.7
            // health per second.
            live += healthGain * Time.deltaTime *7;
            liveProgresBar.fillAmount = live / maxLive;
            
            // Once full, live is clamped and the bar's parent is hidden. That makes
            // activeInHierarchy false, which stops this block until TakeDamage shows the bar
            // again.
            if (live >= maxLive)
            {
                live = maxLive;
                liveProgresBar.transform.parent.gameObject.SetActive(false);
            }
        }

        fireTime -= Time.deltaTime;
        ChooseTarget();
        Move();
        
        
        // A debuff scales movement to 66 percent.
        if (IsDebuff)
        {
            Position += MoveVector * Time.deltaTime * 0.66f;
        }else
        {
            Position += MoveVector * Time.deltaTime;   
        }

        // Keeps the position inside the square from -25 to 25 on each axis.
        Position.x = Mathf.Clamp(Position.x, -25f, 25f);
        Position.y = Mathf.Clamp(Position.y, -25f, 25f);

        MoveVector *= MoveDecay;


        if (this.ForwardAngle != this.TargetForward)
        {
            // DeltaAngle gives the shortest signed difference, and the step is capped at TurnRate
            // * deltaTime. Example at deltaTime 0.016 (cap 9.6): ForwardAngle 350 toward 10 gives
            // a delta of 20, so the angle becomes 359.6. The next frame's delta is 10.4, the step
            // is again 9.6, and the angle reaches 369.2, which mod wraps to 9.2.
            float DeltaA = Mathf.DeltaAngle(ForwardAngle, TargetForward);
            float RotDelta = Mathf.Min(Mathf.Abs(DeltaA), TurnRate * Time.deltaTime) * Mathf.Sign(DeltaA);
            ForwardAngle += RotDelta;
            ForwardAngle = mod(ForwardAngle, 360f);
        }

        if (this.ShootDelay > 0f)
        {
            // Under a debuff the shoot delay also drains at 66 percent, slowing fire as well as
            // movement.
            if (IsDebuff)
            {
                this.ShootDelay -= Time.deltaTime * 0.66f;
            }
            else
            {
                this.ShootDelay -= Time.deltaTime;
            }
        }

        // The name, score and health GUI lives under the world canvas, so it is moved to follow
        // the enemy here.
        playerGUITransform.position = Position;
        ShootToTarget();
    }

    private void ChooseTarget()
    {
        // The decision timer counts down every frame, and the rest of the method runs only once it
        // expires.
        if ((enemyDecisitionTime -= Time.deltaTime) <= 0)
        {
            // With neither target set, the enemy retries soon, after 0.1 to 0.3 seconds. Once it
            // has one, the next scan waits 2 to 4 seconds.
            if (target == null && staticTarget == null)
            {
                enemyDecisitionTime = Random.Range(0.1f, 0.3f);
            }else
            {
                enemyDecisitionTime = Random.Range(2f, 4f);
            }
        }
        else
        {
            return;
        }
    

        // Squared distance below 16 means within 4 units. The last qualifying player in list order
        // wins, not the nearest, and target is never cleared here.
        for (int i = 0; i < GameManager.instance.allPlayers.Count; i++)
        {
            float dist = (this.Position - GameManager.instance.allPlayers[i].Position).sqrMagnitude;
            // The casts to object force a reference comparison, bypassing any overloaded ==
            // operator, so the enemy never picks itself.
            if (dist < 16f && (object)GameManager.instance.allPlayers[i] != (object)this)
            {
                target = GameManager.instance.allPlayers[i];
            }
        }
    }

    private void ShootToTarget()
    {
    }

    private Quaternion FaceObject(Vector2 startingPosition, Vector2 targetPosition, FacingDirection facing)
    {
        // Atan2 gives the world angle of the direction, for example 90 degrees for (0, 1), and the
        // facing enum's integer value is subtracted as an offset before building a rotation about
        // the z axis.
        Vector2 targetDirection = targetPosition - startingPosition;
        float angle = Mathf.Atan2(targetDirection.y, targetDirection.x) * Mathf.Rad2Deg;
        angle -= (int)facing;

        return Quaternion.AngleAxis(angle, Vector3.forward);
    }

    private void Move()
    {
    }

    public Vector2 GetMoveDirection()
    {
        return Vector2.zero;
    }

    public override bool IsPlayer()
    {
        return false;
    }

    public void ChooseGunType()
    {
        // Upgrade counters, usedUpGradeCount, health and score all restart from zero or start
        // values.
        upMoveSpeedCount = upBulletSpeedCount = upFireTimeCount = upDamageCount = upHealthGainCount = upMaxHealthCount = 0;

        usedUpGradeCount = 0;
        // Setting live equal to maxLive makes SetNewGunValuesWithUpgrades take its full-health
        // branch, so the enemy spawns at full health for its new max.
        live = maxLive = startLive;
        healthGain = startHealtGain;
        score = 0;
        scoreTxt.text = "0";
        playerGUITransform.gameObject.SetActive(true);

        // Roll 0 to 99: below 15 (15 percent) gives the default gun at levels 1 to 9, 15 to 29 (15
        // percent) a four-tile gun at levels 45 to 59, 30 to 69 (40 percent) a two-tile gun at
        // levels 15 to 24, and 70 to 99 (30 percent) a three-tile gun at levels 30 to 39.
        int random = Random.Range(0, 100);

        if (random < 15)
        {
            gun.ChangeGun(GunTypes.defaultGun);
            // This branch does not go through ChooseGun, so it snapshots and upgrades by itself.
            playerBulletObj = Items.BulletOfDefaultGun;
            level = Random.Range(1, 10);
            score = GameManager.instance.LevelToScore(level);

            SaveNewGunValues();
            RandomUpgrade();
        }
        else if (random < 30)
        {
            // The level brackets line up with the levels where CalculateLevel moves to the 2, 3
            // and 4 tile groups.
            level = Random.Range(45, 60);
            score = GameManager.instance.LevelToScore(level);
            ChooseGun(4);

        }else if (random < 70)
        {
            level = Random.Range(15, 25);
            score = GameManager.instance.LevelToScore(level);
            ChooseGun(2);

        }else if (random < 100)
        {
            level = Random.Range(30, 40);
            score = GameManager.instance.LevelToScore(level);
            ChooseGun(3);
        }

        // Unlike UpdateScore, this prints the full number even above 999.
        scoreTxt.text = score.ToString();
    }

    private void ChooseGun(int tileCount)
    {
        // Picks uniformly among four two-tile guns or three guns of three or four tiles. Any other
        // tileCount leaves the gun unchanged but still snapshots and upgrades.
        int random = 0;

        switch (tileCount)
        {
            case 4:

                random = Random.Range(0, 3);

                switch (random)
                {
                    case 0:
                        gun.ChangeGun(GunTypes.fourthreeOne);
                        // Each Items getter builds a new BulletObj, so later upgrade math never
                        // changes the catalog values.
                        playerBulletObj = Items.BulletOfFourthreeOne;
                        break;
                    case 1:
                        gun.ChangeGun(GunTypes.fourTileGun);
                        playerBulletObj = Items.BulletOfFourTileGun;
                        break;
                    case 2:
                        gun.ChangeGun(GunTypes.fourTwoTwo);
                        playerBulletObj = Items.BulletOfFourTwoTwo;
                        break;
                }

                break;

            case 3:

                random = Random.Range(0, 3);
                switch (random)
                {
                    case 0:
                        gun.ChangeGun(GunTypes.tripleOneSide);
                        playerBulletObj = Items.BulletOfTripleOneSide;
                        break;
                    case 1:
                        gun.ChangeGun(GunTypes.tripleEqualAngle);
                        playerBulletObj = Items.BulletOfTripleEqualAngle;
                        break;
                    case 2:
                        gun.ChangeGun(GunTypes.tripleTwoOne);
                        playerBulletObj = Items.BulletOfTripleTwoOne;
                        break;
                }
                break;

            case 2:

                random = Random.Range(0, 4);
                switch (random)
                {
                    case 0:
                        gun.ChangeGun(GunTypes.largeFrontGun);
                        playerBulletObj = Items.BulletOfLargeFrontGun;
                        break;
                    case 1:
                        gun.ChangeGun(GunTypes.cifteGr1);
                        playerBulletObj = Items.BulletOfcifteGr1;
                        break;
                    case 2:
                        gun.ChangeGun(GunTypes.longThinGun);
                        playerBulletObj = Items.BulletOflongThinGun;
                        break;
                    case 3:
                        gun.ChangeGun(GunTypes.twoTileGun);
                        playerBulletObj = Items.BulletOfTwoTileGun;
                        break;
                }
                break;
        }

        // Order matters: the snapshot must follow the new bullet template and come before
        // RandomUpgrade, which rebuilds stats from it.
        SaveNewGunValues();
        RandomUpgrade();
    }

    private void SaveNewGunValues()
    {
        // Upgrades are always applied to this base copy and not to already-upgraded values.
        // Without it, each recompute would compound the multipliers.
        playerBullerDefault.bulletSize = playerBulletObj.bulletSize;
        playerBullerDefault.damage = playerBulletObj.damage;
        playerBullerDefault.fireTime = playerBulletObj.fireTime;
        playerBullerDefault.liveTime = playerBulletObj.liveTime;
        playerBullerDefault.moveSpeed = playerBulletObj.moveSpeed;
        playerBullerDefault.moveVector = playerBulletObj.moveVector;
        playerBullerDefault.speed = playerBulletObj.speed;
    }

    public void SetNewGunValuesWithUpgrades()
    {
        // Example: base damage 9 with 3 upgrades gives 9 * 1.3 = 11.7. Base fireTime 0.6 with 4
        // upgrades gives 0.6 * 0.8 = 0.48. Other fields stay as the gun's template set them.
        playerBulletObj.moveSpeed = playerBullerDefault.moveSpeed * (upMoveSpeedCount * upMoveSpeedValue + 1f);
        playerBulletObj.speed = playerBullerDefault.speed * (upBulletSpeedCount * upBulletSpeedValue + 1f);
        playerBulletObj.damage = playerBullerDefault.damage * (upDamageCount * upDamagaValue + 1f);
        playerBulletObj.fireTime = playerBullerDefault.fireTime * (1f - upFireTimeCount * upFireTimeValue);


        // At full health the enemy stays full at the new max. Otherwise the ratio is kept: 35 of
        // 70 (50 percent) with 2 max-health upgrades becomes 45 of 90.
        if (live >= maxLive)
        {
            live = maxLive = startLive + upMaxLiveValue * upMaxHealthCount;
        }
        else
        {
            float liveParsent = live / maxLive;
            maxLive = startLive + upMaxLiveValue * upMaxHealthCount;
            live = liveParsent * maxLive;
        }

        healthGain = startHealtGain + upHelathGainValue * upHealthGainCount;
    }

    private void RandomUpgrade()
    {
        int random = 0;

        // One upgrade is given per level above 1 that has not already been used, 60 at most, as six
        // stats hold 10 each. A stat already at 10 is skipped with i-- so the draw is retried
        // without spending the level.
        for (int i = usedUpGradeCount; i < Mathf.Min(level - 1, 60); i++)
        {
            // Counting starts from usedUpGradeCount, so a repeat call grants only levels gained
            // since the last one. Example: level 5 with 2 used runs i = 2 and 3, giving two more
            // upgrades.
            random = Random.Range(0, 6);

            switch (random)
            {
            case 0:

                if (upMoveSpeedCount >= 10)
                {
                    i--;
                    continue;
                }

                upMoveSpeedCount++;

                break;
            case 1:

                if (upBulletSpeedCount >= 10)
                {
                    i--;
                    continue;
                }

                upBulletSpeedCount++;

                break;
            case 2:

                if (upFireTimeCount >= 10)
                {
                    i--;
                    continue;
                }

                upFireTimeCount++;

                break;
            case 3:

                if (upDamageCount >= 10)
                {
                    i--;
                    continue;
                }

                upDamageCount++;

                break;
            case 4:

                if (upHealthGainCount >= 10)
                {
                    i--;
                    continue;
                }

                upHealthGainCount++;

                break;
            case 5:

                if (upMaxHealthCount >= 10)
                {
                    i--;
                    continue;
                }

                upMaxHealthCount++;

                break;
            }

            usedUpGradeCount++;
        }

        // Runs even when no upgrade was granted, so after a gun change the existing counters are
        // reapplied to the new base.
        SetNewGunValuesWithUpgrades();
    }

    private void UpdateScore(int addScore)
    {
        score += addScore;
        // Scores of 1000 and above show thousands with one decimal, for example 1530 as "1.5 K".
        // The decimal separator follows the current culture.
        if (score < 1000)
        {
            scoreTxt.text = score.ToString();
        }
        else
        {
            scoreTxt.text = (score / 1000f).ToString("0.0") + " K";
        }

        CalculateLevel();
    }

    private void CalculateLevel()
    {
        // Threshold for the current level: the sum of the first level entries of levelLimits,
        // reusing the last entry past the list's end. Example: limits [10, 20, 30] at level 4 give
        // 10 + 20 + 30 + 30 = 90. levelLimits must be non-empty.
        int lastScore = 0;

        for (int i = 0; i < level; i++)
        {
            lastScore += i < GameManager.instance.levelLimits.Count ? GameManager.instance.levelLimits[i] : GameManager.instance.levelLimits[GameManager.instance.levelLimits.Count - 1];
        }


        if (score >= lastScore)
        {
            level++;

            // Reaching 15, 30 or 45 replaces the gun with one from the next larger group. Its
            // upgrades are then reapplied to the new base.
            if (level == 15)
            {
                ChooseGun(2);
            }
            else if (level == 30)
            {
                ChooseGun(3);
            }
            else if (level == 45)
            {
                ChooseGun(4);
            }

            // Grants the upgrade for the level just gained.
            RandomUpgrade();

            // Repeats while score strictly exceeds the next threshold, so one large gain can raise
            // several levels. Example: limits [10, 20, 30], level 1, score 35 gives level 2; 25 >
            // 20 recurses to level 3; 5 > 30 fails, so the result is level 3.
            if (score - lastScore > GameManager.instance.levelLimits[level < GameManager.instance.levelLimits.Count ? level - 1 : GameManager.instance.levelLimits.Count - 1])
            {
                CalculateLevel();
            }
        }
    }

    public override void TakeDamage(float damageToMe)
    {
        live -= damageToMe;

        // Any health below max shows the bar again, which also restarts regeneration in MyUpdate.
        if (live < maxLive)
        {
            liveProgresBar.transform.parent.gameObject.SetActive(true);
            liveProgresBar.fillAmount = live / maxLive;
        }

        if (live <= 0)
        {
        }
    }
}
