/*
 * Keeps every shape and bullet of the playfield in a 50 by 50 grid of cell lists and runs their
 * movement and collisions whenever the update methods are called. Start must run first: it sets
 * the shared instance, builds the grid and scatters the configured numbers of triangles, squares
 * and hexagons. SpawnBullet puts each new bullet into both its grid cell and the bullets list.
 * UpdateBullets walks that list, moves each bullet between cells and resolves its hits on shapes
 * and on rival bullets. The player pass and the shape-to-shape pass scan the 3 by 3 cells around
 * each body; they push bodies apart, deal damage, award experience through the game manager and
 * respawn destroyed shapes via RecycleObj.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolManager : MonoBehaviour {

    /// <summary>
    /// Set in Start to the running component, and other scripts reach the grid through it; until
    /// Start has run it is null.
    /// </summary>
    public static PoolManager instance;
    /// <summary>
    /// The spatial grid holds 2500 cell lists in row-major order, with cell (x, y) at index y * 50
    /// + x. A body at (12.7, 3.2) lives in list 3 * 50 + 12 = 162. Shapes and bullets share the
    /// same lists and are told apart by their type.
    /// </summary>
    public List<StaticEnemyDeneme>[] map;
    /// <summary>
    /// Every bullet in flight, in spawn order; UpdateBullets iterates it and drops each entry whose
    /// lifetime has reached zero.
    /// </summary>
    List<StaticEnemyDeneme> bullets;

    /// <summary>
    /// These three counts set how many of each shape Start creates; they are read only once, at
    /// start-up.
    /// </summary>
    public int triangleCount;
    public int squareCount;
    public int hexagonCount;

    void Start () {
        instance = this;

        // The array starts with null entries, so the loop below must give each cell its own list
        // before anything is added.
        map = new List<StaticEnemyDeneme> [50 * 50];
        bullets = new List<StaticEnemyDeneme>();

        for (int i = 0; i < 50 * 50; i ++) {
            map[i] = new List<StaticEnemyDeneme>();
        }

        #region Create Static Allies
        // Coordinates are drawn from 0.5 to 49.5, so the truncated cell index always falls inside
        // the grid. The heading is a unit vector because it takes the cosine and sine of one
        // angle.
        for (int i = 0; i < triangleCount; i ++) {
            StaticEnemyDeneme newTri = new StaticEnemyDeneme();
            newTri.x = Random.Range(0.5f, 49.5f);
            newTri.y = Random.Range(0.5f, 49.5f);
            float ang = Random.Range(0, 360);
            newTri.moveVector.x = Mathf.Cos(ang);
            newTri.moveVector.y = Mathf.Sin(ang);
            newTri.health = Items.SeTriange.live;
            newTri.type = StaticEnemyType.Triangle;
            map[(int)newTri.y * 50 + (int)newTri.x].Add(newTri);
        }

        // Squares are placed the same way as triangles, with square health and type.
        for (int i = 0; i < squareCount; i++)
        {
            StaticEnemyDeneme newSquare = new StaticEnemyDeneme();
            newSquare.x = Random.Range(0.5f, 49.5f);
            newSquare.y = Random.Range(0.5f, 49.5f);
            float ang = Random.Range(0, 360);
            newSquare.moveVector.x = Mathf.Cos(ang);
            newSquare.moveVector.y = Mathf.Sin(ang);
            newSquare.health = Items.SeSquare.live;
            newSquare.type = StaticEnemyType.Square;
            map[(int)newSquare.y * 50 + (int)newSquare.x].Add(newSquare);
        }

        // Hexagons are placed the same way, with hexagon health and type.
        for (int i = 0; i < hexagonCount; i++)
        {
            StaticEnemyDeneme newHexagon = new StaticEnemyDeneme();
            newHexagon.x = Random.Range(0.5f, 49.5f);
            newHexagon.y = Random.Range(0.5f, 49.5f);
            float ang = Random.Range(0, 360);
            newHexagon.moveVector.x = Mathf.Cos(ang);
            newHexagon.moveVector.y = Mathf.Sin(ang);
            newHexagon.health = Items.SeHexagon.live;
            newHexagon.type = StaticEnemyType.Hexagon;
            map[(int)newHexagon.y * 50 + (int)newHexagon.x].Add(newHexagon);
        }
        #endregion
    }

    /// <summary>
    /// Appends up to nine cell lists around the position without clearing the caller's list. These
    /// are the live grid lists, not copies. At an edge the clamped bounds shrink the block: (0.3,
    /// 10.6) gives columns 0 to 1 and rows 9 to 11, six lists.
    /// </summary>
    public void GetNearbyObjects (Vector2 position, List<List<StaticEnemyDeneme>> nearbys) {
        int x = (int)position.x;
        int y = (int)position.y;

        int x1 = Mathf.Clamp(x-1, 0, 49);
        int x2 = Mathf.Clamp(x+1, 0, 49);

        int y1 = Mathf.Clamp(y-1, 0, 49);
        int y2 = Mathf.Clamp(y+1, 0, 49);

        for (int tx = x1; tx <= x2; tx ++) {
            for (int ty = y1; ty <= y2; ty ++) {
                nearbys.Add(map[ty * 50 + tx]);
            }
        }
    }

    /// <summary>
    /// Moves each bullet once and resolves its hits. After a removal, i steps back so the next
    /// bullet is not skipped. A shape that is hit takes damage and respawns when it dies, while a
    /// rival bullet within reach trades damage with this one.
    /// </summary>
    public void UpdateBullets () {
        for (int i = 0; i < bullets.Count; i++) {
            StaticEnemyDeneme bullet = bullets[i];
            // The cell before the move is kept so the bullet can be taken out of the list that
            // holds it now.
            int oldx = (int)bullet.x;
            int oldy = (int)bullet.y;
            // A bullet already marked dead, in a duel or on a player, hits no shape.
            bool alive = bullet.bulletLifeTime > 0;

            bullet.UpdateBullet();

            int x = (int)bullet.x;
            int y = (int)bullet.y;

            // A bullet dies only when its truncated coordinate leaves -1 to 50. One at x = 50.4
            // gives 50, survives this frame and is stored in edge cell 49.
            if (x <= -1 || x >= 51 || y <= -1 || y >= 51) {
                bullet.bulletLifeTime = 0;
            }

            // Clamping both the old and the new cell keeps indexing in range and matches the
            // clamped cell SpawnBullet used, so Remove finds the bullet.
            x = Mathf.Clamp(x, 0, 49);
            y = Mathf.Clamp(y, 0, 49);

            oldx = Mathf.Clamp(oldx, 0, 49);
            oldy = Mathf.Clamp(oldy, 0, 49);

            // The cell lists change only when the cell really changes, which avoids a remove and
            // an add every frame.
            if (oldx != x || oldy != y) {
                map[oldy * 50 + oldx].Remove(bullet);
                map[y * 50 + x].Add(bullet);
            }

            int x1 = Mathf.Clamp(x-1, 0, 49);
            int x2 = Mathf.Clamp(x+1, 0, 49);

            int y1 = Mathf.Clamp(y-1, 0, 49);
            int y2 = Mathf.Clamp(y+1, 0, 49);

            for (int _x = x1; _x <= x2; _x ++) {
                for (int _y = y1; _y <= y2; _y ++) {
                    List<StaticEnemyDeneme> ses = map[_y * 50 + _x];
                    for (int j = 0; j < ses.Count; j ++) {
                        StaticEnemyDeneme se = ses[j];
                        // Only a bullet alive before its move can hit a shape, and all four shape
                        // types share one test against a per-type radius.
                        if (alive && (se.type == StaticEnemyType.Triangle || se.type == StaticEnemyType.Square || se.type == StaticEnemyType.Hexagon || se.type == StaticEnemyType.Pentagon)) {
                            float distX = se.x - bullet.x;
                            float distY = se.y - bullet.y;
                            float distance = DistanceBulletToShape(se);
                            // Squared distances are compared, so no square root is needed. For a
                            // square the radius is 0.2750311, and a bullet 0.2 away hits because
                            // 0.04 < 0.0756.
                            if (distX*distX + distY*distY < (distance*distance)) {
                                bullet.bulletLifeTime = 0;
                                se.TakeDamage(bullet.damage);
                                if(se.health <= 0)
                                {
                                    GiveExp(bullet.ownerID, se.type);
                                    // RecycleObj moves the shape to another cell, out of the list
                                    // being indexed, so j steps back to the next entry.
                                    RecycleObj(se);
                                    j--;
                                }
                            }
                        }
                        else if(se.type == StaticEnemyType.Bullet && bullet.ownerID != se.ownerID)
                        {
                            // Bullets from the same owner pass through each other, while rival
                            // bullets meet within one fixed radius.
                            float distX = se.x - bullet.x;
                            float distY = se.y - bullet.y;
                            float distance = 0.1988033f;
                            if (distX*distX + distY*distY < (distance*distance))
                            {
                                // Both bullets must still be alive. A pair met again on the other
                                // bullet's turn, or one already spent, therefore trades nothing a
                                // second time.
                                if (se.bulletLifeTime > 0 && bullet.bulletLifeTime > 0)
                                {
                                    // The stronger bullet survives with the difference: 10 against
                                    // 4 leaves it at 6 and kills the other, and equal damage kills
                                    // both.
                                    if (bullet.damage > se.damage)
                                    {
                                        bullet.damage -= se.damage;
                                        se.bulletLifeTime = 0;
                                    }
                                    else if (bullet.damage < se.damage)
                                    {
                                        se.damage -= bullet.damage;
                                        bullet.bulletLifeTime = 0;
                                    }
                                    else
                                    {
                                        bullet.bulletLifeTime = 0;
                                        se.bulletLifeTime = 0;

                                    }
                                }

                            }
                        }
                    }
                }
            }

            // The bullet leaves the cell that holds it now, the clamped x and y, and the list. A
            // rival killed above stays until its own turn, in this or a later call, removes it.
            if (bullet.bulletLifeTime <= 0) {
                map[y*50+x].Remove(bullet);
                bullets.RemoveAt(i);
                i--;
            }

        }

    }

    /// <summary>
    /// Gives the owner experience for a destroyed shape. If no player has that ID nothing happens,
    /// and any other type gives nothing.
    /// </summary>
    void GiveExp(int ownerID, StaticEnemyType type)
    {
        Player owner = GameManager.instance.GetPlayerWithID(ownerID);
        if (owner == null)
        {
            return;
        }
        switch(type)
        {
            case StaticEnemyType.Hexagon:
                owner.EarnExp(Items.HexagonExp);
                break;
            case StaticEnemyType.Pentagon:
                owner.EarnExp(Items.PentagonExp);
                break;
            case StaticEnemyType.Triangle:
                owner.EarnExp(Items.TriangeExp);
                break;
            case StaticEnemyType.Square:
                owner.EarnExp(Items.SquareExp);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// This is the contact damage a shape deals to a player: a twentieth of its type's maximum
    /// health, so a maximum of 100 gives 5. Any other type deals 0.
    /// </summary>
    float ShapeBodyDamage (StaticEnemyDeneme se) {
        if (se.type == StaticEnemyType.Triangle) {
            return Items.TriangeMaxHeath/20f;
        }
        else if (se.type == StaticEnemyType.Square)
        {
            return Items.SquareMaxHeath/20f;
        }
        else if (se.type == StaticEnemyType.Hexagon)
        {
            return Items.HexagonMaxHeath / 20f;
        }
        else if (se.type == StaticEnemyType.Pentagon)
        {
            return Items.PentagonMaxHeath / 20f;
        }
        return 0;
    }

    /// <summary>
    /// Gives the bullet hit radius around a shape's centre, one fixed value per shape type with a
    /// fallback for any other type. The player pass reuses it with a margin added.
    /// </summary>
    float DistanceBulletToShape (StaticEnemyDeneme se) {
        if (se.type == StaticEnemyType.Triangle) {
            return 0.3175181f;
        }
        else if (se.type == StaticEnemyType.Square)
        {
            return 0.2750311f;
        }
        else if (se.type == StaticEnemyType.Hexagon)
        {
            return 0.4357098f;
        }
        else if (se.type == StaticEnemyType.Pentagon)
        {
            return 0.3243f;
        }
        return 0.2508f;
    }

    /// <summary>
    /// Respawns a destroyed shape and refills its health. The shape must still hold its old
    /// coordinates here, because they name the cell it is removed from.
    /// </summary>
    void RecycleObj (StaticEnemyDeneme se) {

        map[(int)se.y * 50 + (int)se.x].Remove(se);
        // The loop keeps asking the game manager for positions until one lies outside the camera
        // rectangle, so a respawned shape does not appear inside the camera bounds.
        bool outsideCamera = true;
        Vector2 newpos;
        do {
            newpos = GameManager.instance.GetUniquePosition();
            if (newpos.x < GameManager.instance.minXForCamera || newpos.x > GameManager.instance.maxXForCamera || newpos.y < GameManager.instance.minYForCamera || newpos.y > GameManager.instance.maxYForCamera) {
                outsideCamera = false;
            }

        } while (outsideCamera);
        se.x = newpos.x;
        se.y = newpos.y;
        map[(int)se.y * 50 + (int)se.x].Add(se);

        // Triangles, squares and hexagons are refilled to their type's maximum health.
        if (se.type == StaticEnemyType.Triangle) {
            se.health = Items.TriangeMaxHeath;
        }
        else if (se.type == StaticEnemyType.Square) {
            se.health = Items.SquareMaxHeath;
        }
        else if (se.type == StaticEnemyType.Hexagon) {
            se.health = Items.HexagonMaxHeath;
        }
    }

    //Degrees to Radians conversion constant
    private const float DegToRad = Mathf.Deg2Rad;

    /// <summary>
    /// Fires one bullet per shot point of the gun. A bot with no target fires nothing, because its
    /// aim comes from the target. Each bullet starts at the player's position plus the shot-point
    /// offset turned by the forward angle.
    /// </summary>
    public void SpawnBullet(Player player, GunTypes gun) {

        if (!player.IsPlayer() && player.target == null) {
            return;
        }

        RelativeShotPoints relativeShotPoints = GetShotPoints(gun);

        Vector2 playerPos = player.Position;

        for (int i = 0; i < relativeShotPoints.shotPoints.Count; i++)
        {
            StaticEnemyDeneme bullet = new StaticEnemyDeneme(player);
            bullet.type = StaticEnemyType.Bullet;

            Vector2 startpoint = Rotate(relativeShotPoints.shotPoints[i], player.ForwardAngle);

            bullet.x = playerPos.x + startpoint.x;
            bullet.y = playerPos.y + startpoint.y;

            if (player.IsPlayer())
            {
                // A player aims with its shoot vector, while a bot aims along the line from itself
                // to its target; either is then turned by this point's angle.
                bullet.moveVector = Rotate(player.shootVector, relativeShotPoints.shotAngles[i]);
            }
            else {
                bullet.moveVector = Rotate(player.target.Position - player.Position, relativeShotPoints.shotAngles[i]);
            }

            // Normalizing first makes speed independent of the aim's length: the bullet moves at
            // 1.5 times the gun's bullet speed however far away the target is.
            bullet.moveVector.Normalize();
            bullet.moveVector *= player.myStats.bulletObj.speed * 1.5f;

            bullet.ownerID = player.OwnerID;
            bullet.bulletLifeTime = player.myStats.bulletObj.liveTime;
            bullet.damage = player.myStats.bulletObj.damage;

            // The cell is clamped as in UpdateBullets, so later moves remove the bullet from this
            // same cell. Both the cell and the bullets list must receive it.
            int x = Mathf.Clamp((int)bullet.x, 0, 49);
            int y = Mathf.Clamp((int)bullet.y, 0, 49);

            map[y * 50 + x].Add(bullet);

            bullets.Add(bullet);
        }
    }

    /// <summary>
    /// Converts the angle to radians and turns the vector counter-clockwise; Vector2 arguments
    /// convert implicitly.
    /// </summary>
    Vector3 Rotate(Vector3 v, float degrees) {
        return RotateRadians(v, degrees * DegToRad);
    }

    Vector3 RotateRadians(Vector3 v, float radians) {
        var sin = Mathf.Sin(radians);
        var cos = Mathf.Cos(radians);

        var tx = v.x;
        var ty = v.y;

        // This is the 2D rotation matrix on x and y, and z comes back as 0; (1, 0) turned by 90
        // degrees gives about (0, 1).
        return new Vector3(cos * tx - sin * ty, sin * tx + cos * ty);
    }

    /// <summary>
    /// Maps a gun type to its shot layout from Items, and any unlisted type falls back to the
    /// default gun.
    /// </summary>
    RelativeShotPoints GetShotPoints(GunTypes gun)
    {
        switch (gun)
        {
            case GunTypes.defaultGun:
                return Items.RelativeOfDefaultGun;
            case GunTypes.largeFrontGun:
                return Items.RelativeOfLargeFrontGun;
            case GunTypes.twoTileGun:
                return Items.RelativeOfTwoTileGun;
            case GunTypes.fourTileGun:
                return Items.RelativeOfFourTileGun;
            case GunTypes.cifteGr1:
                return Items.RelativeOfcifteGr1;
            case GunTypes.longThinGun:
                return Items.RelativeOflongThinGun;
            case GunTypes.tripleOneSide:
                return Items.RelativeOfTripleOneSide;
            case GunTypes.tripleEqualAngle:
                return Items.RelativeOfTripleEqualAngle;
            case GunTypes.tripleTwoOne:
                return Items.RelativeOfTripleTwoOne;
            case GunTypes.fourTwoTwo:
                return Items.RelativeOfFourTwoTwo;
            case GunTypes.fourthreeOne:
                return Items.RelativeOfFourthreeOne;
            default:
                return Items.RelativeOfDefaultGun;
        }
    }

    /// <summary>
    /// For each player, checks the shapes and bullets in the 3 by 3 cells around it. Touching a
    /// shape hurts both sides and shoves them apart, and a rival bullet damages the player and is
    /// spent. The contact damage repeats on every call while the overlap lasts.
    /// </summary>
    public void UpdatePlayerAndStaticInteraction (List<Player> players) {
        for (int i = 0; i < players.Count; i++) {
            Player p = players[i];
            float posx = p.Position.x;
            float posy = p.Position.y;

            int x1 = Mathf.Clamp((int)posx - 1, 0, 49);
            int x2 = Mathf.Clamp((int)posx + 1, 0, 49);

            int y1 = Mathf.Clamp((int)posy - 1, 0, 49);
            int y2 = Mathf.Clamp((int)posy + 1, 0, 49);

            for (int x = x1; x <= x2; x++) {
                for (int y = y1; y <= y2; y++) {
                    List<StaticEnemyDeneme> ses = map[y * 50 + x];
                    for (int j = 0; j < ses.Count; j ++) {
                        StaticEnemyDeneme se = ses[j];
                        
                        float distX = se.x - posx;
                        float distY = se.y - posy;

                        if (se.type == StaticEnemyType.Triangle || se.type == StaticEnemyType.Square || se.type == StaticEnemyType.Hexagon
                            || se.type == StaticEnemyType.Pentagon) {
                            // A player's reach is the shape's bullet radius plus a fixed margin.
                            float dist = DistanceBulletToShape(se) + 0.08457f;
                            if ((distX * distX + distY * distY) < (dist*dist)) {
                                // The shape takes the player's bullet damage as ramming damage.
                                se.TakeDamage(p.myStats.bulletObj.damage);
                                p.TakeDamage(ShapeBodyDamage(se));
                                // The push is the offset from player to shape, scaled by 1.5 plus
                                // the player's speed. The shape gets three times it and the player
                                // fifteen times it the other way, so an offset of (0.2, 0) with a
                                // still player gives the shape +0.9 and the player -4.5 in x.
                                Vector2 realmove = new Vector2(distX, distY) * (1.5f + p.MoveVector.magnitude);
                                se.moveVector += realmove*3;
                                p.AddToMoveVector(-realmove*15);
                                if (se.health <= 0)
                                {
                                    GiveExp(p.OwnerID, se.type);
                                    // The shape leaves this list, so j steps back to the next one.
                                    RecycleObj(se);
                                    j--;
                                }
                            }
                        }
                        // A bullet already marked dead, in a duel or on another player, hurts no one.
                        else if (se.type == StaticEnemyType.Bullet && se.ownerID != p.OwnerID && se.bulletLifeTime > 0)
                        {
                            float dist = 0.3081594f;
                            if (distX * distX + distY * distY < (dist*dist))
                            {
                                p.LastHitID = se.ownerID;
                                bool wasAlive = p.myStats.live > 0;
                                p.TakeDamage(se.damage);

                                // The kill reward is the victim's level times 75, so a level 4
                                // player gives 300. Only the hit that kills pays it.
                                if (wasAlive && p.myStats.live <= 0)
                                {
                                    Player owner = GameManager.instance.GetPlayerWithID(se.ownerID);
                                    if (owner != null)
                                    {
                                        owner.EarnExp((p.myStats.level * 75));
                                    }
                                }

                                // Spending the bullet keeps it from hitting again, and
                                // UpdateBullets removes it on its next pass.
                                se.bulletLifeTime = 0;

                            }
                        }


                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves shapes and pushes overlapping shapes apart, but only in the cells of the given
    /// rectangle, clamped to the grid. Shapes outside it stand still for this call, and bullets are
    /// skipped on both sides of each pair.
    /// </summary>
    public void UpdateStaticToStaticInteraction (float _minX, float _maxX, float _minY, float _maxY) {
        // The cast truncates, so bounds of 3.8 to 12.2 cover cells 3 to 12.
        int minX = Mathf.Clamp((int)(_minX), 0, 49);
        int maxX = Mathf.Clamp((int)(_maxX), 0, 49);
        int minY = Mathf.Clamp((int)(_minY), 0, 49);
        int maxY = Mathf.Clamp((int)(_maxY), 0, 49);

        for (int _x = minX; _x <= maxX; _x ++) {
            for (int _y = minY; _y <= maxY; _y ++) {
                List<StaticEnemyDeneme> first = map[_y * 50 + _x];
                for (int j = 0; j < first.Count; j ++) {
                    StaticEnemyDeneme se1 = first[j];
                    if (se1.type == StaticEnemyType.Bullet) {
                        continue;
                    }

                    se1.UpdateShapes();
                    // A shape that crosses into another cell is moved at once, and j steps back to
                    // the next shape; it may be met again later in this same sweep and get
                    // updated twice.
                    if ((int)se1.x != _x || (int)se1.y != _y) {
                        first.Remove(se1);
                        map[(int)se1.y * 50 + (int)se1.x].Add(se1);
                        j--;
                    }
                    // Neighbours are taken around the shape's new position after its move.
                    int x1 = Mathf.Clamp((int)se1.x-1, 0, 49);
                    int x2 = Mathf.Clamp((int)se1.x+1, 0, 49);

                    int y1 = Mathf.Clamp((int)se1.y-1, 0, 49);
                    int y2 = Mathf.Clamp((int)se1.y+1, 0, 49);
                    for (int x = x1; x <= x2; x ++) {
                        for (int y = y1; y <= y2; y ++) {
                            List<StaticEnemyDeneme> second = map[y * 50 + x];
                            for (int k = 0; k < second.Count; k++) {
                                StaticEnemyDeneme se2 = second[k];
                                if (se2.type == StaticEnemyType.Bullet || se1 == se2) {
                                    continue;
                                }
                                float distX = se2.x - se1.x;
                                float distY = se2.y - se1.y;
                                float dist = GetDistanceStaticToStatic(se1.type, se2.type);
                                // A close pair is pushed apart along its offset, with se1 losing
                                // it and se2 gaining it. A pair whose shapes both lie in the swept
                                // cells is met from each side, so it can be pushed twice per call.
                                if ((distX * distX + distY * distY) < dist) {
                                    Vector2 realmove = new Vector2(distX, distY);
                                    se1.moveVector -= realmove;
                                    se2.moveVector += realmove;
                                }

                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the same threshold for every pair, and the types are not consulted.
    /// </summary>
    float GetDistanceStaticToStatic (StaticEnemyType type1, StaticEnemyType type2) {
        return 0.2f;
    }
}
