/*
 * Drives enemy behaviour frame by frame. Each test builds a scene with World helpers and advances
 * it with Engine.Step, which steps single frames, or with World.Step, which takes a span in
 * seconds. It then asserts on positions, speeds, active children and object counts. Box, Walk,
 * WaitForThrow, Flight, SpawnTile and Trap are shared builders and probes, and Walk and Flight
 * step the engine themselves, so calling them advances time. Every Fact starts from the
 * constructor's World.Empty, because xUnit creates a new instance of the class for each test.
 */
using System;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    public EnemyTests()
    {
        World.Empty();
    }

    // Walls on the four given layers around the tiles (1..size, 1..size).
    static void Box(int size, string left = "Wall", string right = "Wall", string top = "Wall", string bottom = "Wall")
    {
        // For size 3 the middle is 2, so the side walls stand at x 0 and 4 and the top and bottom
        // walls at y 4 and 0. Each wall is size + 2 = 5 long, so the four meet at the corners
        // around tiles 1..3.
        float middle = (size + 1) / 2f;
        World.Wall(0f, middle, 1f, size + 2f, left);
        World.Wall(size + 1f, middle, 1f, size + 2f, right);
        World.Wall(middle, size + 1f, size + 2f, 1f, top);
        World.Wall(middle, 0f, size + 2f, 1f, bottom);
    }

    /// <summary>
    /// Distance to the nearest whole number: for example 2.96 gives 0.04, and a coordinate on a
    /// tile line gives 0.
    /// </summary>
    static float OffGrid(float f)
    {
        return Math.Abs(f - (float)Math.Round(f));
    }

    // Steps the frames and checks that the enemy stays inside the box, on a tile row or column.
    static int Walk(Component enemy, int size, int frames, float slack)
    {
        // last holds the previous frame's position, so moves counts frames in which the enemy
        // changed position, not the distance it covered.
        Vector3 last = enemy.transform.position;
        int moves = 0;
        for (int i = 0; i < frames; i++)
        {
            Engine.Step();
            Vector3 p = enemy.transform.position;
            Assert.InRange(p.x, 1f - slack, size + slack);
            Assert.InRange(p.y, 1f - slack, size + slack);
            // At least one coordinate must be within slack of a whole number, so the enemy is
            // always on a row or a column and never cuts diagonally between tiles.
            Assert.True(Math.Min(OffGrid(p.x), OffGrid(p.y)) <= slack);
            moves += p == last ? 0 : 1;
            last = p;
        }
        return moves;
    }

    [Fact]
    public void J20_StalfosWalksTileToTileAndTurnsAwayFromEveryObstacle()
    {
        // The player stands far outside the box at (20, 20), away from the walls and the enemy.
        World.Player(20f, 20f);
        // Each side gets a different layer, so the enemy must turn away from Wall, InnerWall,
        // Water and DoorForceField alike.
        Box(3, "Wall", "InnerWall", "Water", "DoorForceField");
        StalfosMovement stalfos = World.Enemy<StalfosMovement>(World.Room(1), 2f, 2f, 3f);
        // More than 100 moving frames out of 600 shows that it keeps walking, while Walk holds it
        // inside the box and on the grid.
        Assert.True(Walk(stalfos, 3, 600, 0.06f) > 100);
    }

    [Fact]
    public void J20_KnockBackOnlyAlongTheEnemysAxisAndOnlyForStaggerables()
    {
        World.Player(20f, 20f);
        Room room = World.Room(2);
        StalfosMovement stalfos = World.Enemy<StalfosMovement>(room, 0f, 0f, 1f);
        GelMovement gel = World.Enemy<GelMovement>(room, 0f, 8f);
        // One frame lets the new enemies run before direction is set by hand.
        Engine.Step();
        stalfos.direction = Vector3.right;
        // A knock back across the enemy's axis (up, against a rightward direction) leaves
        // movementSpeed at the 1 it was created with.
        stalfos.KnockBack(Vector3.up);
        Assert.Equal(1f, stalfos.movementSpeed);
        // Along the axis, opposite to the direction, the knock back raises movementSpeed to 6.
        stalfos.KnockBack(Vector3.left);
        Assert.Equal(6f, stalfos.movementSpeed);
        Vector3 start = stalfos.transform.position;
        // Over 0.6 seconds the stalfos must end about three units to the left, to within 0.2.
        World.Step(0.6f);
        Assert.InRange(stalfos.transform.position.x, start.x - 3.2f, start.x - 2.8f);

        gel.direction = Vector3.right;
        // The same knock back on the gel must give 5.15, not the stalfos's 6.
        gel.KnockBack(Vector3.left);
        Assert.Equal(5.15f, gel.movementSpeed);
    }

    [Fact]
    public void J21_GelHopsOneTileAtATimeWithPauses()
    {
        World.Player(20f, 20f);
        Box(3);
        // The slack here is 0.1, wider than the 0.06 allowed for the stalfos.
        GelMovement gel = World.Enemy<GelMovement>(World.Room(1), 2f, 2f);
        int moves = Walk(gel, 3, 600, 0.1f);
        // Each hop takes about 12 frames, and it rests between hops.
        Assert.InRange(moves, 30, 450);
    }

    [Fact]
    public void J22_KeeseTakesOffFliesLandsAndTakesOffAgain()
    {
        World.Player(40f, 40f);
        Box(12);
        KeeseMovement keese = World.Enemy<KeeseMovement>(World.Room(1), 6f, 6f);
        Animator animator = keese.GetComponent<Animator>();
        // After 4.1 seconds the keese must be in flight, with movementSpeed 2 and its animator
        // running at speed 1.
        World.Step(4.1f);
        Assert.Equal(2f, keese.movementSpeed);
        Assert.Equal(1f, animator.speed);
        Vector3 flying = keese.transform.position;
        bool landed = false;
        // Steps up to 20 seconds' worth of frames and stops at the first frame with movementSpeed
        // 0, which counts as landing.
        for (int i = 0; i < 20 * 60 && !landed; i++)
        {
            Engine.Step();
            landed = keese.movementSpeed == 0f;
        }
        Assert.True(landed);
        // The landing spot differs from where it was at 4.1 seconds, so it really flew.
        Assert.NotEqual(flying, keese.transform.position);
        // One more second and it must have taken off again.
        World.Step(1f);
        Assert.True(keese.movementSpeed > 0f);
    }

    [Fact]
    public async System.Threading.Tasks.Task J20_J22_AnEnemyWalledInOnEverySideStaysPutUntilASideOpens()
    {
        World.Player(20f, 20f);
        // Box(1) walls in the single tile (1, 1) on every side, and both enemies start on it.
        Box(1);
        Room room = World.Room(2);
        StalfosMovement stalfos = World.Enemy<StalfosMovement>(room, 1f, 1f, 3f);
        KeeseMovement keese = World.Enemy<KeeseMovement>(room, 1f, 1f);
        // On a thread of its own, so that a target search that never ends fails the test.
        await System.Threading.Tasks.Task.Run(() => World.Step(5f)).WaitAsync(TimeSpan.FromSeconds(10));
        // After five seconds neither enemy may have moved even a fraction.
        Assert.Equal(new Vector3(1f, 1f, 0f), stalfos.transform.position);
        Assert.Equal(new Vector3(1f, 1f, 0f), keese.transform.position);
        // Find returns one object named Wall, and the assertion below expects both enemies to
        // leave to the left, below x 1, within three seconds.
        UnityEngine.Object.Destroy(GameObject.Find("Wall"));
        World.Step(3f);
        Assert.True(stalfos.transform.position.x < 1f && keese.transform.position.x < 1f);
    }

    /// <summary>
    /// Steps one frame, then for up to 12 seconds' worth of frames returns the GoriyaThrow of the
    /// first active child. It returns null if no child became active in that time.
    /// </summary>
    static GoriyaThrow WaitForThrow(GoriyaMovement goriya)
    {
        Engine.Step();
        for (int i = 0; i < 12 * 60; i++)
        {
            foreach (Transform child in goriya.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    return child.GetComponent<GoriyaThrow>();
                }
            }
            Engine.Step();
        }
        return null;
    }

    /// <summary>
    /// Steps frames until the boomerang object turns inactive and returns the largest distance it
    /// reached from the given point.
    /// </summary>
    static float Flight(GoriyaThrow boomerang, Vector3 from)
    {
        float furthest = 0f;
        while (boomerang.gameObject.activeSelf)
        {
            furthest = Math.Max(furthest, Vector3.Distance(from, boomerang.transform.position));
            Engine.Step();
        }
        return furthest;
    }

    [Fact]
    public void J23_GoriyaStandsToThrowItsBoomerangFiveUnitsAndBack()
    {
        World.Player(40f, 40f);
        GoriyaMovement goriya = World.Enemy<GoriyaMovement>(World.Room(1), 10f, 10f, 2f);
        GoriyaThrow boomerang = WaitForThrow(goriya);
        // While the boomerang is out, the goriya stands with movementSpeed 0.
        Assert.Equal(0f, goriya.movementSpeed);
        Vector3 from = goriya.transform.position;
        // The furthest reach must round to 5 at one decimal place.
        Assert.Equal(5f, Flight(boomerang, from), 1);
        // Once the boomerang is back, the goriya walks again at speed 2, starting from the spot it
        // threw from.
        Assert.Equal(2f, goriya.movementSpeed);
        Assert.Equal(from, goriya.transform.position);
    }

    [Fact]
    public void J23_HittingThePlayerEndsTheGoriyasThrowEarly()
    {
        GameObject player = World.Player(40f, 40f);
        GoriyaMovement goriya = World.Enemy<GoriyaMovement>(World.Room(1), 10f, 10f, 2f);
        GoriyaThrow boomerang = WaitForThrow(goriya);
        Vector3 from = goriya.transform.position;
        // Puts the player 2.5 units ahead on the goriya's facing, in the boomerang's path.
        player.transform.position = from + goriya.direction * 2.5f;
        // The reach must fall between 1.2 and 2, well short of the full five.
        Assert.InRange(Flight(boomerang, from), 1.2f, 2f);
    }

    [Fact]
    public void J24_AquamentusPacesAndFiresThreeFireballsAtThePlayer()
    {
        // From the boss at (80, 5), the player at (76, 2) is offset by (-4, -3), length 5, so the
        // aim at spawn would be (-0.8, -0.6).
        GameObject player = World.Player(76f, 2f);
        AquamentusMovement boss = World.Enemy<AquamentusMovement>(World.Room(1), 80f, 5f);
        Engine.Step();
        float y = boss.transform.position.y;
        int volleys = 0;
        // Steps up to 240 frames until any fireball exists, and the count on that first frame must
        // be three.
        for (int i = 0; i < 240 && volleys == 0; i++)
        {
            Engine.Step();
            volleys = World.Count<FireballCollision>();
        }
        Assert.Equal(3, volleys);
        // The aim is taken from the boss's current position, since it may have paced away from x
        // 80.
        Vector3 aim = (player.transform.position - boss.transform.position).normalized;
        // One more frame lets the fireballs take their velocities.
        Engine.Step();
        int aimed = 0;
        foreach (FireballCollision f in UnityEngine.Object.FindObjectsOfType<FireballCollision>())
        {
            Vector3 v = f.GetComponent<Rigidbody>().velocity;
            // Exactly one fireball must fly along the aim at speed 5, within 0.05. All three must
            // share its x speed to one decimal, so the other two differ only in y.
            aimed += Vector3.Distance(v, aim * 5f) < 0.05f ? 1 : 0;
            Assert.Equal(aim.x * 5f, v.x, 1);
        }
        Assert.Equal(1, aimed);
        World.Step(1.5f);
        // Health 5 is one below the 6 that a fresh player has in Health_HealingCapsAtSix.
        Assert.Equal(5, player.GetComponent<HasHealth>().GetHealth());
        // The boss's y must never change, while its x must have left 80.
        Assert.Equal(y, boss.transform.position.y);
        Assert.NotEqual(80f, boss.transform.position.x);
    }

    // A SpawnWallmaster tile at (5, 5) under Tiles under a Room, beside the WallmasterRoom marker.
    static SpawnWallmaster SpawnTile(Room room, string direction, string side)
    {
        // The WallmasterRoom marker and a Tiles object tagged Tiles both sit under the room. The
        // spawn tile is a trigger box at (5, 5) under Tiles, with its direction and side fields
        // set by name.
        World.Object("WallmasterRoom", 0f, 0f, "Untagged", room.transform);
        GameObject tiles = World.Object("Tiles", 0f, 0f, "Tiles", room.transform);
        GameObject tile = World.Object("SpawnTile", 5f, 5f, "Untagged", tiles.transform);
        World.Box(tile, true);
        SpawnWallmaster spawn = tile.AddComponent<SpawnWallmaster>();
        World.Set(spawn, "direction", direction);
        World.Set(spawn, "side", side);
        return spawn;
    }

    [Fact]
    public void J25_AWallmasterCarriesTheCaughtPlayerToRoom2_0()
    {
        GameObject camera = World.Camera();
        // The player starts on the spawn tile at (5, 5).
        GameObject player = World.Player(5f, 5f);
        Room room = World.Room(1);
        SpawnTile(room, "Up", "Left");
        // The object named Room (2,0) stands at (32, 0).
        GameObject goal = World.Object("Room (2,0)", 32f, 0f);
        // After 1.1 seconds exactly one hand must exist, counted as one visible enemy of the room
        // and parented to it.
        World.Step(1.1f);
        Assert.Equal(1, World.Count<WallmasterMovement>());
        Assert.Equal(1, room.GetVisibleEnemies());
        WallmasterMovement hand = UnityEngine.Object.FindObjectsOfType<WallmasterMovement>()[0];
        Assert.Equal(room.transform, hand.transform.parent);

        World.Step(5f);
        // Five seconds later the player must be at (40, 3), eight right of and three above the
        // Room (2,0) object, and health must be down from 6 to 5.
        Assert.Equal(new Vector3(40f, 3f, 0f), player.transform.position);
        Assert.Equal(new Vector3(39.5f, 6.53f, -4.52f), camera.transform.position);
        Assert.Equal(5, player.GetComponent<HasHealth>().GetHealth());
        // The hand that carried the player must be destroyed, and a destroyed Unity object
        // compares equal to null.
        Assert.True(hand == null);

        // The later hands never touched the player: they go back in without it.
        Assert.NotEqual(0, World.Count<WallmasterMovement>());
        // The player walks right for 20 frames, and its position one frame later is the reference
        // for the check below.
        World.Press(KeyCode.RightArrow, 20);
        Engine.Step();
        Vector3 walked = player.transform.position;
        World.Step(5f);
        // After five more seconds every hand must be gone, and none may have moved the player.
        Assert.Equal(0, World.Count<WallmasterMovement>());
        Assert.Equal(walked, player.transform.position);
    }

    [Fact]
    public void J25_WallmastersSpawnOnlyInALiveRoomWithFewerThanFourAfterTheDelay()
    {
        World.Player(5f, 5f);
        // A room created with 0, named empty here, must get no hand after 1.1 seconds.
        Room empty = World.Room(0);
        SpawnTile(empty, "Up", "Left");
        World.Step(1.1f);
        Assert.Equal(0, World.Count<WallmasterMovement>());

        // Clears the scene so that the second case starts fresh.
        World.Empty();
        World.Player(5f, 5f);
        Room full = World.Room(1);
        // Four visible enemies must keep the room from spawning.
        for (int i = 0; i < 4; i++)
        {
            full.AddVisibleEnemy();
        }
        SpawnTile(full, "Up", "Left");
        World.Step(1.1f);
        Assert.Equal(0, World.Count<WallmasterMovement>());
        // Dropping to three visible enemies must let a hand appear within half a second, and no
        // second hand may follow in the next half second.
        full.RemoveVisibleEnemy();
        World.Step(0.5f);
        Assert.Equal(1, World.Count<WallmasterMovement>());
        World.Step(0.5f);
        Assert.Equal(1, World.Count<WallmasterMovement>());
    }

    [Fact]
    public void J25_WallmasterGoesOutAcrossAndInForEachSideAndDirection()
    {
        // Each case pairs a side with a direction, and the matching row of paths lists the three
        // points the hand must pass in order. For example, side Left with direction Up goes out to
        // (2, 0), across to (2, 3) and back in at (0, 3).
        string[][] cases = { new[] { "Left", "Up" }, new[] { "Right", "Down" }, new[] { "Top", "Right" }, new[] { "Bottom", "Left" } };
        Vector3[][] paths =
        {
            new[] { new Vector3(2f, 0f), new Vector3(2f, 3f), new Vector3(0f, 3f) },
            new[] { new Vector3(-2f, 0f), new Vector3(-2f, -3f), new Vector3(0f, -3f) },
            new[] { new Vector3(0f, -2f), new Vector3(3f, -2f), new Vector3(3f, 0f) },
            new[] { new Vector3(0f, 2f), new Vector3(-3f, 2f), new Vector3(-3f, 0f) },
        };
        for (int c = 0; c < cases.Length; c++)
        {
            World.Empty();
            World.Player(40f, 40f);
            Room room = World.Room(1);
            GameObject hand = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Zelda/prefabs/Wallmaster"), room.transform);
            WallmasterMovement movement = hand.GetComponent<WallmasterMovement>();
            // cases[c][1] is the direction and cases[c][0] the side, the reverse of the order in
            // the array.
            movement.SetDirection(cases[c][1]);
            movement.SetSide(cases[c][0]);
            movement.SetTargets();
            movement.SetRoom(room);
            int reached = 0;
            Vector3 last = Vector3.zero;
            // Steps up to 600 frames and stops early once the hand is destroyed.
            for (int i = 0; i < 600 && hand != null; i++)
            {
                last = hand.transform.position;
                // A point counts only when the position equals it exactly and every earlier point
                // has been reached. The reached < 3 check keeps the index inside the three points
                // once all have been hit.
                reached += reached < 3 && last == paths[c][reached] ? 1 : 0;
                Engine.Step();
            }
            Assert.True(hand == null);
            Assert.Equal(3, reached);
        }
    }

    /// <summary>
    /// Builds a box tagged Trap at (x, 0) with a Rigidbody and a BladeTrap whose horizontal_cast is
    /// the given direction.
    /// </summary>
    static BladeTrap Trap(float x, Vector3 cast)
    {
        GameObject trap = World.Object("BladeTrap", x, 0f, "Trap");
        World.Box(trap);
        trap.AddComponent<Rigidbody>();
        BladeTrap blade = trap.AddComponent<BladeTrap>();
        World.Set(blade, "horizontal_cast", cast);
        return blade;
    }

    [Fact]
    public void J26_BladeTrapChargesAtAPlayerInLineAndComesBackSlowly()
    {
        // The player at (8, 3) is off the trap's row, so after a second the trap must still be at
        // the origin.
        GameObject player = World.Player(8f, 3f);
        BladeTrap trap = Trap(0f, Vector3.right);
        World.Step(1f);
        Assert.Equal(Vector3.zero, trap.transform.position);

        // Once the player is in line at y 0, the trap must cover between 5.35 and 5.5 units in 1.1
        // seconds.
        player.transform.position = new Vector3(8f, 0f, 0f);
        World.Step(1.1f);
        Assert.InRange(trap.transform.position.x, 5.35f, 5.5f);
        // With the player out of line again, the trap must be only back to between 2.5 and 3.5 two
        // seconds later, and exactly home 2.5 seconds after that.
        player.transform.position = new Vector3(8f, 3f, 0f);
        World.Step(2f);
        Assert.InRange(trap.transform.position.x, 2.5f, 3.5f);
        World.Step(2.5f);
        Assert.Equal(Vector3.zero, trap.transform.position);
    }

    [Fact]
    public void J26_TwoTrapsMeetingBothGoBack()
    {
        // The player at x 3 is halfway between two traps at 0 and 6 that face each other, so both
        // charge.
        World.Player(3f, 0f);
        BladeTrap left = Trap(0f, Vector3.right);
        BladeTrap right = Trap(6f, Vector3.left);
        float furthest = 0f;
        for (int i = 0; i < 60; i++)
        {
            Engine.Step();
            furthest = Math.Max(furthest, left.transform.position.x);
        }
        // The left trap's furthest point must lie between 2 and 2.6. Both traps must then be back
        // from their furthest points, the right one judged against the mirror of the left trap's
        // reach.
        Assert.InRange(furthest, 2f, 2.6f);
        Assert.True(left.transform.position.x < furthest);
        Assert.True(right.transform.position.x > 6f - furthest);
    }
}
