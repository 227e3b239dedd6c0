using UnityEngine;

/// <summary>
/// The gun drawn on a tank: one object for each GunTypes value, in the enum's order.
/// </summary>
public class Gun : MonoBehaviour
{
	public GameObject[] guns;

	public void ChangeGun (GunTypes gunType)
	{
		for (int i = 0; i < guns.Length; i++) {
			guns [i].SetActive (i == (int)gunType);
		}
	}
}
