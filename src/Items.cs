/*
 * Static catalog of game data. It reads and writes PlayerPrefs for the no-ads flag, last level and
 * player name, and it defines each gun's shot layout and bullet template plus static enemy
 * templates, max health and experience constants. Each object-returning getter builds a new
 * instance on every call, so callers can change what they get without affecting the others. Enemy
 * pairs each gun type with its matching bullet getter.
 */
using UnityEngine;

public class Items 
{
	public Items()
	{
		
	}

	public static bool IsNoAds
	{
		get
		{
			// The flag is stored as an int; a missing key reads as 0, or false, and any nonzero
			// value reads as true.
			if(PlayerPrefs.GetInt("isnoads", 0) == 0)
				return false;
			else
				return true;
		}

		set
		{
			PlayerPrefs.SetInt("isnoads", value ? 1 : 0);
		}

	}

    public static int LastLevel
    {
        get
        {
            return PlayerPrefs.GetInt("lastLevel", 0);
        }

        set
        {
            PlayerPrefs.SetInt("lastLevel", value);
        }
    }

    public static RelativeShotPoints RelativeOfDefaultGun
    {
        get
        {
            // Arguments are four points and then four angles. RelativeShotPoints drops zero
            // points, so this layout yields one point but four angles. Every layout here keeps
            // unused slots at the end, so kept points line up with the first angles by index.
            return new RelativeShotPoints(new Vector2(0f, 0.288f), Vector2.zero, Vector2.zero, Vector2.zero, 0, 0, 0, 0);
        }
    }

    public static RelativeShotPoints RelativeOfLargeFrontGun
    {
        get 
        {
            return new RelativeShotPoints(new Vector2(0f, 0.264f), Vector2.zero, Vector2.zero, Vector2.zero, 0, 0, 0, 0); 
        }
    }

    public static RelativeShotPoints RelativeOfTwoTileGun
    {
        get 
        { 
            // The second point sits behind at (0, -0.288) and is paired with angle 180.
            return new RelativeShotPoints(new Vector2(0f, 0.288f), new Vector2(0f, -0.288f), Vector2.zero, Vector2.zero, 0, 180, 0, 0); 
        }
    }

    public static RelativeShotPoints RelativeOfcifteGr1
    {
        get 
        {
            return new RelativeShotPoints(new Vector2(-0.1089f, 0.288f), new Vector2(0.1089f, 0.288f), Vector2.zero, Vector2.zero, 0, 0, 0, 0);  
        }
    }

    public static RelativeShotPoints RelativeOflongThinGun
    {
        get 
        {
            return new RelativeShotPoints(new Vector2(0f, 0.44f), Vector2.zero, Vector2.zero, Vector2.zero, 0, 0, 0, 0);
        }
    }

    public static RelativeShotPoints RelativeOfTripleOneSide
    {
        get 
        {
            // The two side points carry angles of 8 and -8, splitting off from the center shot at
            // (0, 0.38).
            return new RelativeShotPoints(new Vector2(-0.1649f, 0.3118f), new Vector2(0f, 0.38f), new Vector2(0.1649f, 0.3118f), Vector2.zero, 8, 0, -8, 0);
        }
    }

    public static RelativeShotPoints RelativeOfTripleEqualAngle
    {
        get
        {
            // All three points lie at radius 0.264; for example, (0.229, -0.132) has length
            // √(0.0524 + 0.0174) ≈ 0.264, spaced with angles 0, -120 and 120.
            return new RelativeShotPoints(new Vector2(0f, 0.264f), new Vector2(0.229f, -0.132f), new Vector2(-0.229f, -0.132f), Vector2.zero,  0, -120, 120, 0);
        }
    }

    public static RelativeShotPoints RelativeOfTripleTwoOne
    {
        get 
        {
            return new RelativeShotPoints(new Vector2(-0.1089f, 0.288f), new Vector2(0.1089f, 0.288f), new Vector2(0f, -0.288f), Vector2.zero,0, 0, 180, 0);
        }
    }

    public static RelativeShotPoints RelativeOfFourTileGun
    {
        get 
        {
            // Four points at radius 0.264 on the axes; for example, (0.264, 0) pairs with -90 and
            // (0, -0.264) with 180.
            return new RelativeShotPoints(new Vector2(0f, 0.264f), new Vector2(0.264f, 0f), new Vector2(0f, -0.264f), new Vector2(-0.264f, 0f), 0, -90, 180, 90);
        }
    }

    public static RelativeShotPoints RelativeOfFourTwoTwo
    {
        get
        {
            return new RelativeShotPoints(new Vector2(-0.1089f, 0.288f), new Vector2(0.1089f, 0.288f), new Vector2(0.1089f, -0.288f), new Vector2(-0.1089f, -0.288f), 0, 0, 180, 180);
        }
    }

    public static RelativeShotPoints RelativeOfFourthreeOne
    {
        get 
        {
            // This matches the TripleOneSide layout plus a rear point at (0, -0.38) with angle
            // 180.
            return new RelativeShotPoints(new Vector2(-0.1649f, 0.3118f), new Vector2(0f, 0.38f), new Vector2(0.1649f, 0.3118f), new Vector2(0f, -0.38f), 8, 0, -8, 180); 
        }
    }

    //***  BulletObjects    ***//

    public static BulletObj BulletOfDefaultGun
    {
        get
        {
            // BulletObj argument order: speed, damage, liveTime, moveVector, fireTime, bulletSize,
            // moveSpeed. moveSpeed drops as guns grow: 2.2 for the default, 2.07 for two-tile,
            // 1.95 for three-tile and 1.83 for four-tile.
            return new BulletObj(2.85f, 9.31f, 2.2f, Vector3.zero, 0.65f, 1f, 2.2f);
        }
    }

    public static BulletObj BulletOfLargeFrontGun
    {
        get
        {
            return new BulletObj(2.65f, 10f, 2.4f, Vector3.zero, 0.35f, 1.3f, 2.07f);
        }
    }

    public static BulletObj BulletOfTwoTileGun
    {
        get
        {
            return new BulletObj(2.95f, 6f, 2.7f, Vector3.zero, 0.6f, 1f, 2.07f);
        }
    }

    public static BulletObj BulletOfcifteGr1
    {
        get
        {
            // Same values as BulletOfTwoTileGun.
            return new BulletObj(2.95f, 6f, 2.7f, Vector3.zero, 0.6f, 1f, 2.07f);
        }
    }

    public static BulletObj BulletOflongThinGun
    {
        get
        {
            return new BulletObj(3.25f, 14f, 3.2f, Vector3.zero, 0.75f, 1.1f, 2.07f);
        }
    }

    public static BulletObj BulletOfTripleOneSide
    {
        get
        {
            return new BulletObj(2.95f, 8f, 2.7f, Vector3.zero, 0.5f, 1f, 1.95f);
        }
    }

    public static BulletObj BulletOfTripleEqualAngle
    {
        get
        {
            return new BulletObj(2.65f, 7f, 2.4f, Vector3.zero, 0.35f, 1.3f, 1.95f);
        }
    }

    public static BulletObj BulletOfTripleTwoOne
    {
        get
        {
            return new BulletObj(2.85f, 9f, 2.5f, Vector3.zero, 0.6f, 1.1f, 1.95f);
        }
    }

    public static BulletObj BulletOfFourTileGun
    {
        get
        {
            // Same as BulletOfTripleEqualAngle except for the lower four-tile moveSpeed.
            return new BulletObj(2.65f, 7f, 2.4f, Vector3.zero, 0.35f, 1.3f, 1.83f);
        }
    }

    public static BulletObj BulletOfFourTwoTwo
    {
        get
        {
            return new BulletObj(2.85f, 9f, 2.5f, Vector3.zero, 0.6f, 1f, 1.83f);
        }
    }

    public static BulletObj BulletOfFourthreeOne
    {
        get
        {
            return new BulletObj(2.95f, 8f, 2.7f, Vector3.zero, 0.5f, 1f, 1.83f);
        }
    }

    //***  staticObjects    ***//
    public static StaticEnemyObj SeTriange
    {
        get
        {
            // Arguments are live, reScore and reHealth; every template here gives 0 health back.
            return new StaticEnemyObj(30f, 45, 0);
        }
    }

    public static StaticEnemyObj SeSquare
    {
        get
        {
            return new StaticEnemyObj(10f, 10, 0);
        }
    }

    public static StaticEnemyObj SePentagon
    {
        get
        {
            return new StaticEnemyObj(45f, 80, 0);
        }
    }

    public static StaticEnemyObj SeHexagon
    {
        get
        {
            return new StaticEnemyObj(70f, 140, 0);
        }
    }

    public static int TriangeMaxHeath
    {
        get 
        {
            // Plain constants, separate from the live value in the StaticEnemyObj templates.
            return 23;
        }
    }

    public static int SquareMaxHeath
    {
        get
        {
            return 9;
        }
    }

    public static int PentagonMaxHeath
    {
        get
        {
            return 35;
        }
    }

    public static int HexagonMaxHeath
    {
        get
        {
            return 65;
        }
    }

    public static int TriangeExp
    {
        get
        {
            return 45;
        }
    }

    public static int SquareExp
    {
        get
        {
            return 10;
        }
    }

    public static int PentagonExp
    {
        get
        {
            return 75;
        }
    }

    public static int HexagonExp
    {
        get
        {
            return 140;
        }
    }

    public static string lastUsedName
    {
        get
        {
            // Until a name is saved, the stored default is returned.
            return PlayerPrefs.GetString("playerName", "Armor.io");
        }

        set
        {
            PlayerPrefs.SetString("playerName", value);
        }
    }

    
    
}
