/*
 * Keeps scene-wide lists of bullets and static enemies in a singleton that Awake sets, so
 * Pool.instance is usable only after Awake. On Start it spawns 350 to 374 static enemies, reusing
 * inactive objects before creating new ones from random prefabs. Bullets move between the active
 * bulletPool and the inactive passiveBulletPool. PoolContainer is a separate growing array of
 * instances of one prefab, used per frame between Start and End: objects are handed out in order,
 * and those not requested again are moved to a hidden position.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pool : MonoBehaviour
{

	public List<Bullet> bulletPool;
	public List<GameObject> passiveBulletPool;

	public List<GameObject> staticEnemiesGo;

	public List<StaticEnemy> staticEnemies;
	public List<GameObject> staticEnemyPrefabs;


	public static Pool instance;

	private GameObject gom;
	public static float poolingTime = 0;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		InitiateStaticEnemies ();
	}

	public void InitiateStaticEnemies ()
	{
		int staticEnemyCount = UnityEngine.Random.Range (350, 375);
		for (int i = 0; i < staticEnemyCount; i++) {
			// Takes the first inactive enemy and restarts it; only when none is free is a random
			// prefab instantiated and recorded in both lists.
			gom = staticEnemiesGo.Find (f => f.activeSelf == false);
			if (gom == null) {
				int index = UnityEngine.Random.Range (0, staticEnemyPrefabs.Count);
				gom = (GameObject)Instantiate (staticEnemyPrefabs [index]);
				staticEnemiesGo.Add (gom);
				staticEnemies.Add (gom.GetComponent<StaticEnemy> ());
			} else {
				gom.GetComponent<StaticEnemy> ().StartEnemy ();
			}
		}
	}

	public void AddPassiveBulletPool (Bullet passiveBullet)
	{

		// Deactivates the bullet and moves its object from the active list to the passive list;
		// AddActiveBulletPool does the reverse.
		bulletPool.Remove (passiveBullet);
		passiveBullet.gameObject.SetActive (false);
		passiveBulletPool.Add (passiveBullet.gameObject);
	}

	public void AddActiveBulletPool (Bullet activeBullet)
	{
		passiveBulletPool.Remove (activeBullet.gameObject);
		bulletPool.Add (activeBullet);
		activeBullet.gameObject.SetActive (true);
	}

	public void BulletUpdate ()
	{
	}
}

public class PoolContainer
{
	private GameObject[] pool;
	private GameObject prefab;
	private int poolSize;
	private int currentCount;
	private int initalizedCount;
	private int lastUsed;
	private static Vector3 HidePosition = new Vector3 (-100.0f, -100.0f, 0f);

	public PoolContainer (GameObject _prefab, int _poolSize, int _initalizationCount = 0)
	{
		// Moving the prefab first makes every copy appear at the hidden position. Size is at least
		// 1, and the first _initalizationCount slots are filled at once.
		_prefab.transform.position = HidePosition;
		_poolSize = Mathf.Max (_poolSize, 1);
		prefab = _prefab;
		initalizedCount = _initalizationCount;
		currentCount = 0;
		poolSize = _poolSize;
		pool = new GameObject[poolSize];
		for (int i = 0; i < initalizedCount; ++i) {
			pool [i] = GameObject.Instantiate (prefab) as GameObject;
		}
	}

	public void Start ()
	{
		// Starts a new round: remembers how many objects the last round used and restarts handing
		// them out from index 0.
		lastUsed = currentCount;
		currentCount = 0;
	}

	public GameObject GetObject ()
	{
		// Instantiates only when the round asks for more than already exist. When the count
		// reaches the array size, the array doubles: with size 4, requesting index 3 grows it to 8
		// before filling.
		if (currentCount >= initalizedCount) {
			++initalizedCount;
			if (initalizedCount >= poolSize) {
				GameObject[] newPool = new GameObject[poolSize * 2];
				for (int i = 0; i < poolSize; ++i) {
					newPool [i] = pool [i];
				}

				pool = newPool;
				poolSize *= 2;
			}
			pool [currentCount] = GameObject.Instantiate (prefab) as GameObject;
		}
		return pool [currentCount++];
	}

	public void End ()
	{
		// Hides objects used last round but not this one: last round 5 and this round 3 hides
		// indexes 3 and 4.
		for (int i = currentCount; i < lastUsed; ++i) {
			pool [i].transform.position = HidePosition;
		}
	}
}
