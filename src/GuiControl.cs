using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's level bar, the upgrade panel and the three gun panels, with their buttons.
/// </summary>
public class GuiControl : MonoBehaviour
{
	public static GuiControl instance;

	public Image playerLevelProgressBar;
	public Text playerLevelTxt;
	public Text usableUpgradeTxt;

	public GameObject upgradePanel;
	public GameObject guns2Panel;
	public GameObject guns3Panel;
	public GameObject guns4Panel;

	/// <summary>
	/// In PlayerStatics.Upgrade's order: move speed, bullet speed, fire time, damage, health gain,
	/// max health.
	/// </summary>
	public Image[] upgradeProgressBars;

	void Awake ()
	{
		instance = this;
	}

	public void SetUpGradePanel (bool show)
	{
		upgradePanel.SetActive (show);
	}

	public void SetUpGuns2Panel (bool show)
	{
		guns2Panel.SetActive (show);
	}

	public void SetUpGuns3Panel (bool show)
	{
		guns3Panel.SetActive (show);
	}

	public void SetUpGuns4Panel (bool show)
	{
		guns4Panel.SetActive (show);
	}

	/// <summary>
	/// Each bar is full at 10 upgrades, the cap of a stat.
	/// </summary>
	public void SetUpgradeProgresBars ()
	{
		int[] counts = UpgradeCounts (GameManager.instance.myPlayer.myStats);
		for (int i = 0; i < upgradeProgressBars.Length; i++) {
			upgradeProgressBars [i].fillAmount = counts [i] / 10f;
		}
	}

	/// <summary>
	/// Upgrade button upgradeType, 0 to 5. A stat already at 10 is not raised.
	/// </summary>
	public void UpgradeButton (int upgradeType)
	{
		PlayerControl player = GameManager.instance.myPlayer;
		if (UpgradeCounts (player.myStats) [upgradeType] >= 10) {
			return;
		}
		player.myStats.Upgrade (upgradeType);
		SetUpgradeProgresBars ();
		player.SetUsableUpgrade ();
	}

	/// <summary>
	/// Gun button gunType, a GunTypes value of the open panel's tier.
	/// </summary>
	public void GunButton (int gunType)
	{
		PlayerControl player = GameManager.instance.myPlayer;
		player.myStats.UpgradeGunType ((GunTypes)gunType);
		player.gun.ChangeGun ((GunTypes)gunType);
		SetUpGuns2Panel (false);
		SetUpGuns3Panel (false);
		SetUpGuns4Panel (false);
	}

	static int[] UpgradeCounts (PlayerStatics stats)
	{
		return new int[] {
			stats.upMoveSpeedCount,
			stats.upBulletSpeedCount,
			stats.upFireTimeCount,
			stats.upDamageCount,
			stats.upHealthGainCount,
			stats.upMaxHealthCount
		};
	}
}
