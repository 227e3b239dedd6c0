/*
 * Checks the Pool that spawns shape enemies and tracks bullets, and how a rival Enemy is set up
 * from a hand-built prefab. Each test starts from Engine.Clear or Scene.Build, since the engine's
 * scene is static and shared.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PoolTests
{
    /// <summary>
    /// Maps each shape type to the live of its stat block, so a test can check that a spawned or
    /// reused shape starts at full live.
    /// </summary>
    static readonly Dictionary<StaticEnemyType, float> Live = new Dictionary<StaticEnemyType, float>
    {
        { StaticEnemyType.Triangle, Items.SeTriange.live },
        { StaticEnemyType.Square, Items.SeSquare.live },
        { StaticEnemyType.Pentagon, Items.SePentagon.live },
        { StaticEnemyType.Hexagon, Items.SeHexagon.live },
    };

    /// <summary>A Pool with a StaticEnemy prefab of each shape, the prefabs kept out of the scene.</summary>
    static Pool PoolScene()
    {
        Engine.Clear();
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        Pool pool = new GameObject("Pool").AddComponent<Pool>();
        foreach (StaticEnemyType type in Live.Keys)
        {
            GameObject prefab = new GameObject(type.ToString());
            prefab.transform.parent = prefabs.transform;
            prefab.AddComponent<StaticEnemy>().type = type;
            pool.staticEnemyPrefabs.Add(prefab);
        }
        return pool;
    }

    [Fact]
    public void PoolSpawnsStaticEnemiesWithTheStatsOfTheirTypeAndReusesHiddenOnes()
    {
        Pool pool = PoolScene();
        Engine.Step(Play.Frame);

        // One frame lets the Pool spawn 350 to 374 shapes of all four types, each active, at full
        // live and with x in -25 to 25.
        Assert.InRange(pool.staticEnemies.Count, 350, 374);
        Assert.Equal(4, pool.staticEnemies.Select(se => se.type).Distinct().Count());
        foreach (StaticEnemy se in pool.staticEnemies)
        {
            Assert.True(se.gameObject.activeSelf);
            Assert.Equal(Live[se.type], se.stats.live);
            Assert.InRange(se.transform.position.x, -25f, 25f);
        }

        StaticEnemy hidden = pool.staticEnemies[7];
        hidden.stats.live = 0f;
        hidden.gameObject.SetActive(false);
        int count = pool.staticEnemies.Count;
        // A second call reuses the hidden shape and restores its live. The count of new shapes
        // runs one lower than the first spawn's, since the reused shape takes one of the places.
        pool.InitiateStaticEnemies();
        Assert.True(hidden.gameObject.activeSelf);
        Assert.Equal(Live[hidden.type], hidden.stats.live);
        Assert.InRange(pool.staticEnemies.Count - count, 349, 373);
    }

    [Fact]
    public void APooledBulletRegistersCopiesItsStatsAndMovesBetweenTheLists()
    {
        Pool pool = PoolScene();
        Bullet bullet = new GameObject("Bullet").AddComponent<Bullet>();
        Engine.Step(Play.Frame);
        // The bullet adds itself to bulletPool during its first frame.
        Assert.Contains(bullet, pool.bulletPool);

        BulletObj stats = Items.BulletOflongThinGun;
        bullet.SetFire(stats, pool.gameObject);
        // The passed stats are changed after SetFire. The bullet's values are then compared with a
        // fresh read of Items.BulletOflongThinGun.
        stats.damage = 1f;
        Assert.Equal(Items.BulletOflongThinGun.damage, bullet.bulletObj.damage);
        Assert.Equal(Items.BulletOflongThinGun.damage, bullet.damage);

        // The passive list holds GameObjects and the active list holds Bullets. Each move also
        // switches the object's active flag.
        pool.AddPassiveBulletPool(bullet);
        Assert.DoesNotContain(bullet, pool.bulletPool);
        Assert.Contains(bullet.gameObject, pool.passiveBulletPool);
        Assert.False(bullet.gameObject.activeSelf);
        pool.AddActiveBulletPool(bullet);
        Assert.Contains(bullet, pool.bulletPool);
        Assert.DoesNotContain(bullet.gameObject, pool.passiveBulletPool);
        Assert.True(bullet.gameObject.activeSelf);
    }

    [Fact]
    public void AnEnemyRivalStartsWithAGunALevelOfItsTierAndShowsItsBarWhileHurt()
    {
        Scene scene = Scene.Build();
        GameObject prefab = new GameObject("Enemy");
        // Sits under the same parent as the scene's own enemy prefab. The Gun gets one child
        // object per GunTypes value, eleven in all.
        prefab.transform.parent = scene.game.enemyPrefab.transform.parent;
        Enemy enemy = prefab.AddComponent<Enemy>();
        enemy.playerGUITransform = new GameObject("Label").transform;
        enemy.nameTxt = new GameObject("Name").AddComponent<Text>();
        enemy.scoreTxt = new GameObject("Score").AddComponent<Text>();
        GameObject barBack = new GameObject("Bar Back");
        barBack.transform.parent = enemy.playerGUITransform;
        enemy.liveProgresBar = new GameObject("Bar").AddComponent<Image>();
        enemy.liveProgresBar.transform.parent = barBack.transform;
        enemy.gun = prefab.AddComponent<Gun>();
        enemy.gun.guns = new GameObject[11];
        for (int i = 0; i < 11; i++)
            enemy.gun.guns[i] = new GameObject(((GunTypes)i).ToString());
        scene.game.enemyPrefab = prefab;
        PoolManager shapes = scene.game.GetComponent<PoolManager>();
        shapes.triangleCount = shapes.squareCount = shapes.hexagonCount = 0;
        // With the shape counts zeroed, the frame spawns only the rivals.
        Engine.Step(Play.Frame);

        Assert.Same(scene.game.worldCanvas, enemy.playerGUITransform.parent);
        Assert.Equal(6, enemy.nameTxt.text.Length);
        Enemy last = null;
        foreach (Player player in scene.game.allPlayers.Skip(1))
        {
            last = Assert.IsType<Enemy>(player);
            // Levels fall in four bands with gaps: 1-9, 15-24, 30-39 and 45-59. Each rival has
            // spent one upgrade per level above 1.
            Assert.True(last.level <= 9 || last.level >= 15 && last.level <= 24 || last.level >= 30 && last.level <= 39 || last.level >= 45 && last.level <= 59);
            Assert.Equal(scene.game.LevelToScore(last.level), last.score);
            Assert.Equal(last.level - 1, last.usedUpGradeCount);
        }
        // The rivals share the prefab's Gun, which shows a gun of the tier the last one drew.
        int shown = System.Array.FindIndex(enemy.gun.guns, go => go.activeSelf);
        // Gun indexes map to tiers as 0, 1-4, 5-7 and 8-10. For example, a level 32 rival is tier
        // 2, so the shown gun must be 5, 6 or 7.
        int tier = last.level < 15 ? 0 : last.level < 30 ? 1 : last.level < 45 ? 2 : 3;
        Assert.Equal(tier, shown == 0 ? 0 : shown <= 4 ? 1 : shown <= 7 ? 2 : 3);

        last.TakeDamage(10f);
        Assert.True(barBack.activeSelf);
        // The bar reads the live after the hit over the live before it. A rival at 85 falls to 75,
        // so the bar reads 75 / 85, about 0.88.
        Assert.Equal((last.live) / (last.live + 10f), enemy.liveProgresBar.fillAmount, 4);
        // Twenty one-second frames outlast the time the bar stays up after a hit.
        Play.Frames(20, 1f);
        Assert.False(barBack.activeSelf);
    }
}
