using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the round: spawns the rivals, steps every player, bullet and shape each frame, keeps the
/// camera on the player and draws what is in view.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager instance;
	public static int enemyCount = 10;

	/// <summary>
	/// Entry i is the experience that level i + 1 takes.
	/// </summary>
	public List<int> levelLimits;
	public PlayerControl myPlayer;
	public List<Player> allPlayers;
	public GameState gameState;
	public Transform worldCanvas;
	public GameObject enemyPrefab;
	public GameObject trianglePrefab;
	public GameObject squarePrefab;
	public GameObject pentagonPrefab;
	public GameObject hexagonPrefab;
	public GameObject bulletPrefab;

	public float minXForCamera;
	public float maxXForCamera;
	public float minYForCamera;
	public float maxYForCamera;

	/// <summary>
	/// One container a prefab, in StaticEnemyType's order.
	/// </summary>
	private PoolContainer[] drawPools;

	void Awake ()
	{
		instance = this;
		if (levelLimits == null || levelLimits.Count == 0) {
			levelLimits = new List<int> ();
			for (int i = 0; i < 60; i++) {
				levelLimits.Add (20 + 10 * i);
			}
		}
	}

	void Start ()
	{
		allPlayers = new List<Player> ();
		allPlayers.Add (myPlayer);
		for (int i = 0; i < enemyCount; i++) {
			allPlayers.Add (((GameObject)Instantiate (enemyPrefab)).GetComponent<Player> ());
		}
		drawPools = new PoolContainer[] {
			new PoolContainer (trianglePrefab, 64),
			new PoolContainer (squarePrefab, 64),
			new PoolContainer (pentagonPrefab, 64),
			new PoolContainer (hexagonPrefab, 64),
			new PoolContainer (bulletPrefab, 64)
		};
		StartGame ();
	}

	public void StartGame ()
	{
		gameState = GameState.InGame;
		// The centre of the 50 by 50 map.
		myPlayer.Position = new Vector2 (25f, 25f);
		for (int i = 0; i < allPlayers.Count; i++) {
			allPlayers [i].SetPlayerStartValues ();
			if (allPlayers [i] != myPlayer) {
				allPlayers [i].RestartEnemyTargeting (myPlayer.Position);
			}
		}
	}

	void Update ()
	{
		if (gameState != GameState.InGame) {
			return;
		}

		for (int i = 0; i < allPlayers.Count; i++) {
			Player p = allPlayers [i];
			p.MyUpdate ();
			if (p.TrySpawningBullet) {
				PoolManager.instance.SpawnBullet (p, p.myStats.gunType);
				p.TrySpawningBullet = false;
			}
		}

		PoolManager.instance.UpdateBullets ();
		PoolManager.instance.UpdatePlayerAndStaticInteraction (allPlayers);

		// The view around the player, the same 9 by 7 box that RestartEnemyTargeting keeps rivals
		// out of.
		minXForCamera = myPlayer.Position.x - 9;
		maxXForCamera = myPlayer.Position.x + 9;
		minYForCamera = myPlayer.Position.y - 7;
		maxYForCamera = myPlayer.Position.y + 7;
		Camera.main.transform.position = new Vector3 (myPlayer.Position.x, myPlayer.Position.y, Camera.main.transform.position.z);

		PoolManager.instance.UpdateStaticToStaticInteraction (minXForCamera, maxXForCamera, minYForCamera, maxYForCamera);

		for (int i = 0; i < allPlayers.Count; i++) {
			if (allPlayers [i] != myPlayer && allPlayers [i].myStats.live <= 0) {
				allPlayers [i].RestartEnemyTargeting (myPlayer.Position);
				allPlayers [i].SetPlayerStartValues ();
			}
		}

		if (myPlayer.isDead) {
			gameState = GameState.GameOver;
		}

		Draw ();
	}

	void Draw ()
	{
		for (int i = 0; i < allPlayers.Count; i++) {
			allPlayers [i].transform.position = allPlayers [i].Position;
			allPlayers [i].transform.rotation = Quaternion.AngleAxis (allPlayers [i].ForwardAngle, Vector3.forward);
		}

		for (int i = 0; i < drawPools.Length; i++) {
			drawPools [i].Start ();
		}
		for (int x = Mathf.Clamp ((int)minXForCamera, 0, 49); x <= Mathf.Clamp ((int)maxXForCamera, 0, 49); x++) {
			for (int y = Mathf.Clamp ((int)minYForCamera, 0, 49); y <= Mathf.Clamp ((int)maxYForCamera, 0, 49); y++) {
				foreach (StaticEnemyDeneme se in PoolManager.instance.map [y * 50 + x]) {
					drawPools [(int)se.type].GetObject ().transform.position = new Vector2 (se.x, se.y);
				}
			}
		}
		for (int i = 0; i < drawPools.Length; i++) {
			drawPools [i].End ();
		}
	}

	/// <summary>
	/// The experience at which level starts: the sum of the limits below it, the table's last
	/// entry standing for those past its end.
	/// </summary>
	public int LevelToScore (int level)
	{
		int score = 0;
		for (int i = 0; i < level - 1; i++) {
			score += i < levelLimits.Count ? levelLimits [i] : levelLimits [levelLimits.Count - 1];
		}
		return score;
	}

	public Player GetPlayerWithID (int id)
	{
		return allPlayers.Find (p => p.OwnerID == id);
	}

	/// <summary>
	/// A random point of the map whose grid cell holds nothing.
	/// </summary>
	public Vector2 GetUniquePosition ()
	{
		Vector2 position;
		do {
			position = new Vector2 (Random.Range (0.5f, 49.5f), Random.Range (0.5f, 49.5f));
		} while (PoolManager.instance.map [(int)position.y * 50 + (int)position.x].Count > 0);
		return position;
	}
}
