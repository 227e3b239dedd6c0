/*
 * Plays short rounds: moving, firing, bullets and shapes colliding, rivals choosing targets, kills
 * paying experience and the round ending. Most tests start from Play.Start, with the player at
 * (25, 25), the sticks let go and no shapes. They place their own shapes and rivals, step frames,
 * then check positions, health and experience. Map cells are indexed y * 50 + x, so a shape's list
 * is found from its position.
 */
using UnityEngine;
using Xunit;

public class RoundTests
{
    [Fact]
    public void ThePlayerFollowsTheMoveStickAndStaysOnTheMap()
    {
        Scene scene = Play.Start();
        Play.Hold("Move", 1f, 0f);
        Play.Frames(60);
        // A second of holding right moves the player 0.3 to 2 units, and the camera follows at z =
        // -10.
        Assert.InRange(scene.player.Position.x, 25.3f, 27f);
        Assert.Equal(25f, scene.player.Position.y, 3);
        Assert.Equal(new Vector3(scene.player.Position.x, 25f, -10f), Camera.main.transform.position);

        scene.player.Position = new Vector2(0.2f, 49.3f);
        Play.Hold("Move", -1f, 1f);
        Play.Frames(120);
        // Pushed up and left from near the corner, the player stops at x = 0 and y = 49.5.
        Assert.Equal(new Vector2(0f, 49.5f), scene.player.Position);
    }

    [Fact]
    public void BulletsLeaveFromTheGunsShotPointsAndFly()
    {
        Scene scene = Play.Start();
        scene.player.myStats.ChanegGunType(GunTypes.twoTileGun);
        scene.player.ForwardAngle = 270f;
        Play.Hold("Fire", 1f, 0f);
        Play.Frames(1);

        // Facing right (270 degrees, 0 being up), the front barrel at (0, 0.288) turns to
        // (0.288, 0) and fires right; the back one at (0, -0.288) turns the shot by 180 degrees.
        float step = Items.BulletOfTwoTileGun.speed * 1.5f * Play.Frame;
        Assert.Equal(2, Play.Bullets(scene.player.OwnerID).Count);
        StaticEnemyDeneme front = Play.Bullets(scene.player.OwnerID).Find(b => b.moveVector.x > 0f);
        StaticEnemyDeneme back = Play.Bullets(scene.player.OwnerID).Find(b => b.moveVector.x < 0f);
        // A bullet already moves one step in the frame it is fired, so each bullet sits one step
        // past its barrel.
        Assert.Equal(25.288f + step, front.x, 3);
        Assert.Equal(25f, front.y, 3);
        Assert.Equal(24.712f - step, back.x, 3);
        Assert.Equal(25f, back.y, 3);

        Play.Frames(30);
        // After 30 more frames the front bullet has flown 31 steps, and its lifetime has dropped
        // by 31 frames.
        Assert.Equal(25.288f + 31 * step, front.x, 3);
        Assert.Equal(Items.BulletOfTwoTileGun.liveTime - 31 * Play.Frame, front.bulletLifeTime, 3);
    }

    [Fact]
    public void ABulletThatDestroysAShapePaysItsOwnerAndTheShapeReappearsOutOfView()
    {
        Scene scene = Play.Start();
        StaticEnemyDeneme square = Play.Shape(StaticEnemyType.Square, 26.5f, 25.288f, 5f);
        Play.Hold("Fire", 1f, 0f);
        Play.Frames(30);

        Assert.Equal(Items.SquareExp, scene.player.myStats.totalExp);
        // The destroyed square is not removed. Its health returns to the maximum, and it moves
        // outside the camera bounds into the map cell of its new position.
        Assert.Equal(Items.SquareMaxHeath, square.health);
        GameManager game = scene.game;
        Assert.True(square.x < game.minXForCamera || square.x > game.maxXForCamera || square.y < game.minYForCamera || square.y > game.maxYForCamera);
        Assert.Contains(square, PoolManager.instance.map[(int)square.y * 50 + (int)square.x]);
    }

    [Fact]
    public void BulletsOfTwoOwnersTradeDamageAndTheStrongerFliesOn()
    {
        Scene scene = Play.Start();
        Player rival = Play.KeepRivals(scene, 0);
        rival.Position = new Vector2(28f, 25f);
        rival.ForwardAngle = 0f;
        rival.target = scene.player;
        rival.myStats.upDamageCount = 4;
        // Four damage steps make the rival's bullet stronger than the player's.
        rival.myStats.SetNewGunValuesWithUpgrades();
        PoolManager.instance.SpawnBullet(rival, GunTypes.defaultGun);
        StaticEnemyDeneme rivalBullet = Play.Bullets(rival.OwnerID).Find(b => b.x == 28f);

        Play.Hold("Fire", 1f, 0f);
        Play.Frames(1);
        Play.Hold("Fire", 0f, 0f);
        StaticEnemyDeneme playerBullet = Play.Bullets(scene.player.OwnerID)[0];
        // Steps until the player's bullet is used up, for at most a second.
        for (int i = 0; i < 60 && playerBullet.bulletLifeTime > 0f; i++)
            Play.Frames(1);

        Assert.Empty(Play.Bullets(scene.player.OwnerID));
        Assert.True(rivalBullet.bulletLifeTime > 0f);
        // Colliding bullets cancel damage. The weaker is removed, and the stronger flies on with
        // the difference: here, the rival's damage less the player's.
        Assert.Equal(rival.myStats.bulletObj.damage - scene.player.myStats.bulletObj.damage, rivalBullet.damage, 3);
    }

    [Fact]
    public void RammingShapesHurtsBothSidesPushesThemApartAndPaysForAKill()
    {
        Scene scene = Play.Start();
        StaticEnemyDeneme triangle = Play.Shape(StaticEnemyType.Triangle, 25.2f, 25f, 30f);
        StaticEnemyDeneme square = Play.Shape(StaticEnemyType.Square, 25f, 24.8f, 5f);
        // Both shapes overlap the player at (25, 25), so one frame rams them.
        Play.Frames(1);

        Assert.Equal(30f - scene.player.myStats.bulletObj.damage, triangle.health, 3);
        // A twentieth of each shape's maximum health.
        Assert.Equal(85f - Items.TriangeMaxHeath / 20f - Items.SquareMaxHeath / 20f, scene.player.myStats.live, 3);
        // The triangle is pushed right and the player left. The square, with 5 health, dies and
        // pays its experience.
        Assert.True(triangle.moveVector.x > 0f);
        Assert.True(scene.player.MoveVector.x < 0f);
        Assert.Equal(Items.SquareExp, scene.player.myStats.totalExp);
    }

    [Fact]
    public void ShapesInViewPushApartAndStayOnTheMap()
    {
        Scene scene = Play.Start();
        StaticEnemyDeneme left = Play.Shape(StaticEnemyType.Square, 27f, 27f, 10f);
        StaticEnemyDeneme right = Play.Shape(StaticEnemyType.Square, 27.2f, 27f, 10f);
        // Two squares 0.2 apart and in view are pushed apart within two frames.
        Play.Frames(2);
        Assert.True(left.x < 27f);
        Assert.True(right.x > 27.2f);

        // Moving the player brings the corner into view. A shape thrown hard toward it stops at
        // 0.5 on both axes.
        scene.player.Position = new Vector2(1f, 1f);
        StaticEnemyDeneme edge = Play.Shape(StaticEnemyType.Square, 0.6f, 0.6f, 10f);
        edge.moveVector = new Vector2(-30f, -30f);
        Play.Frames(2);
        Assert.Equal(0.5f, edge.x);
        Assert.Equal(0.5f, edge.y);
    }

    [Fact]
    public void ARivalChasesAndShootsAPlayerInRange()
    {
        Scene scene = Play.Start();
        // Zeroing the decision time lets the rival choose a target at once.
        Player rival = Play.KeepRivals(scene, 1);
        rival.Position = new Vector2(28.5f, 25f);
        ((PlayerController)rival).enemyDecisitionTime = 0f;
        Play.Frames(60);

        Assert.Same(scene.player, rival.target);
        Assert.True(rival.IsShooting);
        // At least one of its bullets flies left along y = 25 toward the player.
        Assert.NotEmpty(Play.Bullets(rival.OwnerID).FindAll(b => b.moveVector.x < 0f && Mathf.Abs(b.y - 25f) < 1f && b.x < 28.5f));
    }

    [Fact]
    public void ARivalWithNoPlayerInRangeFacesAndApproachesItsStaticTarget()
    {
        Scene scene = Play.Start();
        PlayerController rival = (PlayerController)Play.KeepRivals(scene, 1);
        rival.Position = new Vector2(10f, 10f);
        rival.target = null;
        rival.staticTarget = new GameObject("Target").transform;
        rival.staticTarget.position = new Vector3(10f, 15f);
        Play.Frames(60);

        // Straight up is 0 degrees, as when it faces a player.
        Assert.InRange(Mathf.DeltaAngle(rival.ForwardAngle, 0f), -5f, 5f);
        Assert.True(rival.Position.y > 10.5f);
    }

    [Fact]
    public void ABulletHurtsOnlyThePlayerItHitsFirstAndTwoBulletsInAKillPayOnce()
    {
        Scene scene = Play.Start();
        // Taken before KeepRivals drops it from allPlayers, so the round keeps only the player and
        // the rival while this shooter's bullet is still spawned.
        Player shooter = scene.game.allPlayers[2];
        PlayerController rival = (PlayerController)Play.KeepRivals(scene, 1);
        // A long decision time keeps the rival from acting during the test.
        rival.enemyDecisitionTime = 100f;
        rival.target = null;
        rival.Position = new Vector2(25.1f, 25f);
        shooter.Position = new Vector2(25.05f, 24.712f);
        shooter.ForwardAngle = 0f;
        shooter.target = scene.player;
        PoolManager.instance.SpawnBullet(shooter, GunTypes.defaultGun);
        Play.Frames(1);
        // The bullet is within reach of both; the player comes first in the round.
        Assert.Equal(85f - shooter.myStats.bulletObj.damage, scene.player.myStats.live, 3);
        Assert.Equal(85f, rival.myStats.live);

        scene = Play.Start();
        rival = (PlayerController)Play.KeepRivals(scene, 1);
        rival.enemyDecisitionTime = 100f;
        rival.target = null;
        rival.Position = new Vector2(25.074f, 25.288f);
        rival.myStats.live = 1f;
        scene.player.shootVector = new Vector2(1f, 0f);
        // cifteGr1 puts two bullets into the rival in one frame. The kill pays 75 once, not once
        // per bullet.
        PoolManager.instance.SpawnBullet(scene.player, GunTypes.cifteGr1);
        Play.Frames(1);
        Assert.Equal(75, scene.player.myStats.totalExp);
    }

    [Fact]
    public void ARivalShotDeadPaysItsKillerAndRespawnsAwayFromThePlayer()
    {
        Scene scene = Play.Start();
        Player rival = Play.KeepRivals(scene, 1);
        rival.Position = new Vector2(25.1f, 25.288f);
        rival.myStats.live = 1f;
        Play.Hold("Fire", 1f, 0f);
        Play.Frames(1);

        Assert.Equal(75, scene.player.myStats.totalExp);
        Assert.Equal(85f, rival.myStats.live);
        // The rival is back at full live, more than 9 units across or 7 units up or down from the
        // player.
        Assert.True(Mathf.Abs(rival.Position.x - 25f) > 9f || Mathf.Abs(rival.Position.y - 25f) > 7f);
    }

    [Fact]
    public void ThePlayerShotDeadPaysTheShooterAndEndsTheRound()
    {
        Scene scene = Play.Start();
        Player rival = Play.KeepRivals(scene, 1);
        rival.Position = new Vector2(27f, 25f);
        ((PlayerController)rival).enemyDecisitionTime = 0f;
        scene.player.myStats.live = 1f;
        // Ninety frames let the rival close in and shoot the player, who has 1 live.
        Play.Frames(90);

        Assert.True(scene.player.isDead);
        Assert.Equal(rival.OwnerID, scene.player.LastHitID);
        Assert.Equal(75, rival.myStats.totalExp);
        Assert.Equal(GameState.GameOver, scene.game.gameState);
        Vector2 position = rival.Position;
        Play.Frames(10);
        // After game over the rival no longer moves.
        Assert.Equal(position, rival.Position);
    }

    [Fact]
    public void APoolContainerGrowsPastItsSizeAndHidesWhatAFrameDidNotUse()
    {
        Engine.Clear();
        PoolContainer pool = new PoolContainer(new GameObject("Shape"), 1);
        pool.Start();
        GameObject[] used = { pool.GetObject(), pool.GetObject(), pool.GetObject() };
        pool.End();
        foreach (GameObject go in used)
            go.transform.position = new Vector3(5f, 5f);
        // Made with size 1, the container still gives three different objects to three requests in
        // one frame.
        Assert.Equal(3, new System.Collections.Generic.HashSet<GameObject>(used).Count);

        pool.Start();
        Assert.Same(used[0], pool.GetObject());
        pool.End();
        Assert.Equal(new Vector3(5f, 5f), used[0].transform.position);
        // In the next frame the first request gets the first object again. End parks the two left
        // unused at (-100, -100), while the used one keeps its place.
        Assert.Equal(new Vector3(-100f, -100f), used[1].transform.position);
        Assert.Equal(new Vector3(-100f, -100f), used[2].transform.position);
    }
}
