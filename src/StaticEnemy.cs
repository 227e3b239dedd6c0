using UnityEngine;

/// <summary>
/// One static target of Pool, with the stats of its type.
/// </summary>
public class StaticEnemy : MonoBehaviour
{
	public StaticEnemyType type;
	public StaticEnemyObj stats;

	void Start ()
	{
		StartEnemy ();
	}

	/// <summary>
	/// Fresh stats and a random place in the arena square from -25 to 25.
	/// </summary>
	public void StartEnemy ()
	{
		switch (type) {
		case StaticEnemyType.Triangle:
			stats = Items.SeTriange;
			break;
		case StaticEnemyType.Square:
			stats = Items.SeSquare;
			break;
		case StaticEnemyType.Pentagon:
			stats = Items.SePentagon;
			break;
		case StaticEnemyType.Hexagon:
			stats = Items.SeHexagon;
			break;
		}
		transform.position = new Vector2 (Random.Range (-25f, 25f), Random.Range (-25f, 25f));
		gameObject.SetActive (true);
	}
}
