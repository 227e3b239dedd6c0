/// <summary>
/// The guns in tiers: 0 is the starting gun, 1 to 4 have two tiles, 5 to 7 three and 8 to 10 four.
/// </summary>
public enum GunTypes
{
	defaultGun,
	largeFrontGun,
	longThinGun,
	cifteGr1,
	twoTileGun,
	tripleEqualAngle,
	tripleOneSide,
	tripleTwoOne,
	fourthreeOne,
	fourTileGun,
	fourTwoTwo
}

public enum StaticEnemyType
{
	Triangle,
	Square,
	Pentagon,
	Hexagon,
	Bullet
}

public enum GameState
{
	InGame,
	GameOver
}

/// <summary>
/// Where a sprite's forward axis points, in degrees counterclockwise from the x axis.
/// </summary>
public enum FacingDirection
{
	RIGHT = 0,
	UP = 90,
	LEFT = 180,
	DOWN = 270
}
