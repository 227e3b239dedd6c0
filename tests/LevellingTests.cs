/*
 * Checks that experience raises the level of the player or a rival, that the upgrade and gun
 * buttons change stats and guns, and that the GUI panels, texts and bars follow.
 */
using Xunit;

public class LevellingTests
{
    [Fact]
    public void EarningExperienceRaisesTheLevelAndTheGuiShowsIt()
    {
        Scene scene = Play.Start();
        // Level 2 starts at 20 experience and takes 30 more: 35 is half way.
        scene.player.EarnExp(35);

        Assert.Equal(2, scene.player.myStats.level);
        Assert.Equal("Lvl. 2", scene.gui.playerLevelTxt.text);
        Assert.Equal("X 1", scene.gui.usableUpgradeTxt.text);
        Assert.True(scene.gui.upgradePanel.activeSelf);
        Play.Frames(5);
        // The bar moves toward its target over frames instead of jumping. After five frames it is
        // near 0.1; after forty-five it is at (35 - 20) / 30 = 0.5.
        Assert.InRange(scene.gui.playerLevelProgressBar.fillAmount, 0.05f, 0.15f);
        Play.Frames(40);
        Assert.Equal(0.5f, scene.gui.playerLevelProgressBar.fillAmount);
    }

    [Fact]
    public void AnUpgradeButtonRaisesItsStatUpToTheCapAndTheLastUpgradeClosesThePanel()
    {
        Scene scene = Play.Start();
        PlayerStatics stats = scene.player.myStats;
        scene.player.EarnExp(scene.game.LevelToScore(3));
        Assert.Equal(3, stats.level);

        // Button 3 is damage. One step multiplies the base damage by 1.075 and fills a tenth of
        // its bar. Level 3 gave two upgrades, so one is left.
        scene.gui.UpgradeButton(3);
        Assert.Equal(1, stats.upDamageCount);
        Assert.Equal(Items.BulletOfDefaultGun.damage * 1.075f, stats.bulletObj.damage, 4);
        Assert.Equal(0.1f, scene.gui.upgradeProgressBars[3].fillAmount);
        Assert.Equal("X 1", scene.gui.usableUpgradeTxt.text);

        stats.upFireTimeCount = 10;
        // With the count already at 10 the button does nothing, and the upgrade stays unspent, so
        // the panel stays open.
        scene.gui.UpgradeButton(2);
        Assert.Equal(10, stats.upFireTimeCount);
        Assert.True(scene.gui.upgradePanel.activeSelf);

        scene.gui.UpgradeButton(0);
        Assert.Equal(1, stats.upMoveSpeedCount);
        // Spending the last upgrade closes the panel.
        Assert.False(scene.gui.upgradePanel.activeSelf);
    }

    [Fact]
    public void Level15OpensTheTwoTileGunsAndAGunButtonArmsThePlayer()
    {
        Scene scene = Play.Start();
        PlayerStatics stats = scene.player.myStats;
        scene.player.EarnExp(scene.game.LevelToScore(15));
        Assert.Equal(15, stats.level);
        Assert.True(scene.gui.guns2Panel.activeSelf);
        Assert.False(scene.gui.guns3Panel.activeSelf);

        scene.gui.UpgradeButton(3);
        // The damage step taken before the change carries over onto the new gun's base damage.
        // Only the chosen gun's object, of the eleven, is shown.
        scene.gui.GunButton((int)GunTypes.longThinGun);
        Assert.Equal(GunTypes.longThinGun, stats.gunType);
        Assert.Equal(Items.BulletOflongThinGun.damage * 1.075f, stats.bulletObj.damage, 4);
        Assert.Equal(Items.BulletOflongThinGun.liveTime, stats.bulletObj.liveTime);
        for (int i = 0; i < 11; i++)
            Assert.Equal(i == (int)GunTypes.longThinGun, scene.player.gun.guns[i].activeSelf);
        Assert.False(scene.gui.guns2Panel.activeSelf);
    }

    [Fact]
    public void ARivalCrossingLevel15GetsATwoTileGunAndRandomUpgrades()
    {
        Scene scene = Play.Start();
        PlayerStatics stats = scene.game.allPlayers[1].myStats;
        scene.game.allPlayers[1].EarnExp(scene.game.LevelToScore(15));

        Assert.Equal(15, stats.level);
        Assert.InRange((int)stats.gunType, 1, 4);
        Assert.Equal(15, stats.usedUpGradeCount);
        // The test expects 15 upgrades counted as used while the six stat counters add up to 14.
        Assert.Equal(14, stats.upMoveSpeedCount + stats.upBulletSpeedCount + stats.upFireTimeCount + stats.upDamageCount + stats.upHealthGainCount + stats.upMaxHealthCount);
        Assert.Equal(stats.bulletObjNoUpgrade.damage * (1f + 0.075f * stats.upDamageCount), stats.bulletObj.damage, 4);
        // A rival's level does not open the player's gun panel.
        Assert.False(scene.gui.guns2Panel.activeSelf);
    }
}
