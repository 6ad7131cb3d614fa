/*
 * Covers rooms and what the player meets in them: pickups, doors that scroll or lock, the bow
 * room, push blocks, pausing, blast doors, the safe zone and messages. It also checks the room's
 * enemy and spawn counters, grid snapping and health. Each test builds its objects with World
 * helpers, walks the player into triggers with World.Press and checks state after a number of
 * frames or seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RoomTests
{
    public RoomTests()
    {
        World.Empty();
    }

    /// <summary>
    /// Loads the named prefab from Resources under Zelda/prefabs and places a copy at (x, 0) with
    /// no rotation.
    /// </summary>
    static GameObject Pickup(string prefab, float x)
    {
        return (GameObject)Object.Instantiate(Resources.Load("Zelda/prefabs/" + prefab), new Vector3(x, 0f, 0f), Quaternion.identity);
    }

    /// <summary>
    /// Returns the images in the order bow, boomerang, bomb, so hud[0] is the bow and hud[1] the
    /// boomerang. A HUD object with SecondaryImage is created alongside them.
    /// </summary>
    static Image[] WeaponHud()
    {
        Image[] images = { World.Image("BowWeaponImage"), World.Image("BoomerangWeaponImage"), World.Image("BombWeaponImage") };
        new GameObject("HUD").AddComponent<SecondaryImage>();
        return images;
    }

    [Fact]
    public void J8_PickUpsAddToTheInventoryAndHealWhenHurt()
    {
        GameObject player = World.Player(0f, 0f);
        // The four pickups lie one unit apart on the player's path, from x 1.5 to 4.5.
        GameObject rupee = Pickup("rupee", 1.5f);
        Pickup("five_rupees", 2.5f);
        GameObject heart = Pickup("Heart", 3.5f);
        World.Box(World.Object("Key", 4.5f, 0f, "Key"), true);
        HasHealth health = player.GetComponent<HasHealth>();
        // Health starts lowered to 3 so that the heart's healing shows.
        World.Set(health, "health", 3);

        World.Press(KeyCode.RightArrow, 75);
        Inventory inventory = player.GetComponent<Inventory>();
        // The two rupee pickups must give six rupees together, the key must give one, and health
        // must rise from 3 to 5.
        Assert.Equal(6, inventory.GetRupees());
        Assert.Equal(1, inventory.GetKeys());
        Assert.Equal(5, health.GetHealth());
        // Picked-up objects must be destroyed, which Unity's equality reports as null.
        Assert.True(rupee == null && heart == null);
        Assert.Null(GameObject.Find("Key"));
    }

    [Fact]
    public void J8_TheBowPickupFreezesThePlayerAndTheBowRoomKeyGivesTheBoomerang()
    {
        GameObject player = World.Player(0f, 0f);
        Image[] hud = WeaponHud();
        // The bow is a trigger child of a BowRoom object at (10, 10).
        GameObject bowRoom = World.Object("BowRoom", 10f, 10f);
        GameObject bow = World.Object("Bow", 1.5f, 0f, "Bow", bowRoom.transform);
        World.Box(bow, true);
        World.Press(KeyCode.RightArrow, 15);

        // Collecting the bow must stop the player, set collect_bow on the animator, show the bow
        // image and move the bow to (14.5, 7).
        Assert.False(player.GetComponent<ArrowKeyMovement>().playerCanMove);
        Assert.True(player.GetComponent<Animator>().GetBool("collect_bow"));
        Assert.True(hud[0].enabled);
        Assert.Equal(new Vector3(14.5f, 7f, 0f), bow.transform.position);
        // Half a second later the bow must be gone and the player able to move again.
        World.Step(0.5f);
        Assert.True(bow == null);
        Assert.True(player.GetComponent<ArrowKeyMovement>().playerCanMove);

        // A Key object tagged Bow lies one unit ahead of the player. Picking it up and pressing
        // Space must bring up the boomerang image.
        World.Box(World.Object("Key", player.transform.position.x + 1f, 0f, "Bow"), true);
        World.Press(KeyCode.RightArrow, 15);
        Assert.Null(GameObject.Find("Key"));
        World.Press(KeyCode.Space);
        Assert.True(hud[1].enabled);
    }

    [Fact]
    public void J10_EnemyContactHurtsKnocksBackAndGivesIFrames()
    {
        GameObject player = World.Player(0f, 0f);
        Room room = World.Room(1);
        // The stalfos stands two units to the right with speed 0, so it never moves.
        World.Enemy<StalfosMovement>(room, 2f, 0f, 0f);
        HasHealth health = player.GetComponent<HasHealth>();
        SpriteRenderer sprite = player.GetComponent<SpriteRenderer>();

        // Walking into the stalfos must cost one health, start invincibility and hide the sprite.
        World.Press(KeyCode.RightArrow, 16);
        Assert.Equal(5, health.GetHealth());
        Assert.True(health.IsInvincible());
        Assert.False(sprite.enabled);
        // Three frames later the player must be pushed back left of 0.9. After 0.55 seconds more
        // it must be free again, between x -1.7 and -1.3.
        Engine.Step(3);
        Assert.True(player.transform.position.x < 0.9f);
        World.Step(0.55f);
        Assert.True(player.GetComponent<ArrowKeyMovement>().playerCanMove);
        float x = player.transform.position.x;
        Assert.InRange(x, -1.7f, -1.3f);

        // Touching again within the 100 frames costs nothing.
        World.Press(KeyCode.RightArrow, 40);
        Assert.Equal(5, health.GetHealth());
        // After 1.5 more seconds invincibility must be over and the sprite visible.
        World.Step(1.5f);
        Assert.False(health.IsInvincible());
        Assert.True(sprite.enabled);

        // Spikes with ChangeHealthOnTouch under the player must cost one more health within a
        // single frame.
        GameObject spikes = World.Object("Spikes", player.transform.position.x, -1f);
        World.Box(spikes);
        spikes.AddComponent<ChangeHealthOnTouch>();
        Engine.Step();
        Assert.Equal(4, health.GetHealth());
    }

    [Fact]
    public void J10_DeathReloadsTheSceneAndAGrateLoadsGold()
    {
        int built = 0;
        // Counts the loads raised through the static sceneLoaded event.
        SceneManager.sceneLoaded += (scene, mode) => built++;
        GameObject player = World.Player(0f, 0f);
        // With health at 1, one enemy touch is fatal.
        World.Set(player.GetComponent<HasHealth>(), "health", 1);
        World.Box(World.Object("Stalfos", 1f, 0f, "Enemy"));
        // Within that one frame the scene must reload as DungeonScene, the old player must be
        // destroyed and sceneLoaded must be raised exactly once.
        Engine.Step();
        Assert.True(player == null);
        Assert.Equal("DungeonScene", SceneManager.GetActiveScene().name);
        Assert.Equal(1, built);

        player = World.Player(0f, 0f);
        // A Grate touched by the new player must load the Gold scene.
        World.Box(World.Object("Grate", 1f, 0f, "Grate"));
        Engine.Step();
        Assert.Equal("Gold", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J12_DoorsScrollTheRoomInEachDirection()
    {
        // The three arrays run in parallel, giving the door name, arrow key and direction for each
        // case.
        string[] doors = { "Right_Door", "Left_Door", "Top_Door", "Bottom_Door" };
        KeyCode[] keys = { KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.UpArrow, KeyCode.DownArrow };
        Vector3[] steps = { Vector3.right, Vector3.left, Vector3.up, Vector3.down };
        for (int i = 0; i < 4; i++)
        {
            World.Empty();
            GameObject camera = World.Camera();
            GameObject player = World.Player(0f, 0f);
            PlayerCollider collider = player.GetComponent<PlayerCollider>();
            // Each door is a trigger 1.5 units away in its direction, tagged with its own name.
            World.Box(World.Object(doors[i], steps[i].x * 1.5f, steps[i].y * 1.5f, doors[i]), true);
            Input.Press(keys[i]);
            // The key stays held until the player collider reports a transition.
            while (!collider.inTransition)
            {
                Engine.Step();
            }
            Input.Release(keys[i]);
            Vector3 start = player.transform.position;

            // At 3.3 seconds control must still be locked. By 3.7 seconds the camera must have
            // panned 16 units sideways or 11 vertically, and the player must have moved 2.86 units
            // through the door with control and animation restored.
            World.Step(3.3f);
            Assert.False(player.GetComponent<ArrowKeyMovement>().playerCanMove);
            World.Step(0.4f);
            Vector3 pan = new Vector3(steps[i].x * 16f, steps[i].y * 11f, -10f);
            Assert.Equal(pan, camera.transform.position);
            Assert.Equal(start + steps[i] * 2.86f, player.transform.position);
            Assert.True(player.GetComponent<ArrowKeyMovement>().playerCanMove);
            Assert.True(player.GetComponent<InputToAnimator>().enabled);
            Assert.False(collider.inTransition);
        }
    }

    [Fact]
    public void J13_BowRoomEntranceAndExit()
    {
        GameObject camera = World.Camera();
        Image full = World.Image("FullFade");
        Image half = World.Image("HalfFade");
        Image bar = World.Image("ExtendedBar");
        GameObject player = World.Player(0f, 0f);
        // The entrance trigger sits just under the player at (0, -1), and the exit trigger at (35,
        // 72.5).
        World.Box(World.Object("BowEntrance", 0f, -1f, "BowEntrance"), true);
        World.Box(World.Object("BowExit", 35f, 72.5f, "BowExit"), true);
        // After one frame the half fade must show. After 0.3 seconds more the full fade and the
        // bar must be on, the camera at (16, 11) and the player at (35, 76).
        Engine.Step();
        Assert.True(half.enabled);
        World.Step(0.3f);
        Assert.True(full.enabled && bar.enabled);
        Assert.Equal(new Vector3(16f, 11f, -10f), camera.transform.position);
        Assert.Equal(new Vector3(35f, 76f, 0f), player.transform.position);
        // After another 1.3 seconds both fades must be off and the player must have moved down to
        // (35, 74) and be free to act, with X making exactly one weapon object.
        World.Step(1.3f);
        Assert.False(full.enabled || half.enabled);
        Assert.Equal(new Vector3(35f, 74f, 0f), player.transform.position);
        Assert.True(player.GetComponent<ArrowKeyMovement>().playerCanMove);
        World.Press(KeyCode.X);
        Assert.Equal(1, World.Count<WeaponCollision>());
        World.Step(0.5f);

        // Walking down reaches the exit. One second later the camera must be back at the origin,
        // the player at (22, 58) and every overlay off, and X must again make exactly one weapon.
        World.Press(KeyCode.DownArrow, 10);
        World.Step(1f);
        Assert.Equal(Vector3.zero + new Vector3(0f, 0f, -10f), camera.transform.position);
        Assert.Equal(new Vector3(22f, 58f, 0f), player.transform.position);
        Assert.False(bar.enabled || full.enabled || half.enabled);
        World.Press(KeyCode.X);
        Assert.Equal(1, World.Count<WeaponCollision>());
    }

    [Fact]
    public void J14_ALockedDoorOpensWithAKeyOnly()
    {
        GameObject player = World.Player(0f, 0f);
        GameObject door = World.Object("Door", 2f, 0f);
        // The door is a trigger two units wide. It has a solid Tile_WALL child and an inactive
        // Tile_NONE child that holds an inactive WeaponsDisabler.
        World.Box(door, true).size = new Vector3(2f, 1f, 1f);
        door.AddComponent<IsLocked>();
        GameObject wall = World.Object("Tile_WALL", 2.5f, 0f, "Untagged", door.transform);
        World.Box(wall);
        GameObject floor = World.Object("Tile_NONE", 2.5f, 0f, "Untagged", door.transform);
        GameObject disabler = World.Object("WeaponsDisabler", 2.5f, 0f, "Untagged", floor.transform);
        disabler.SetActive(false);
        floor.SetActive(false);

        // Without a key, the wall must stay up and the floor must stay hidden.
        World.Press(KeyCode.RightArrow, 30);
        Assert.True(wall.activeSelf);
        Assert.False(floor.activeSelf);

        Inventory inventory = player.GetComponent<Inventory>();
        // With two keys, backing off and walking in again must spend exactly one key. It must swap
        // the wall for the floor and its disabler and let the player past x 2.5.
        inventory.AddKeys(2);
        World.Press(KeyCode.LeftArrow, 30);
        World.Press(KeyCode.RightArrow, 30);
        Assert.Equal(1, inventory.GetKeys());
        Assert.False(wall.activeSelf);
        Assert.True(floor.activeSelf && disabler.activeSelf);
        World.Press(KeyCode.RightArrow, 30);
        Assert.True(player.transform.position.x > 2.5f);
    }

    [Fact]
    public void J15_APushBlockSlidesOnceTheRoomIsClearAndOpensTheSecretDoor()
    {
        GameObject player = World.Player(0f, 0f);
        // The player's box is narrowed to 0.8 for this test.
        player.GetComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 1f);
        // An unpaused Room(0) holds a MovableBlock under its Tiles object, which may only be
        // pushed left.
        Room room = World.Room(0);
        room.paused = false;
        GameObject tiles = World.Object("Tiles", 0f, 0f, "Tiles", room.transform);
        GameObject block = World.Object("MovableBlock", -2f, 0f, "Untagged", tiles.transform);
        World.Box(block);
        IsMovable movable = block.AddComponent<IsMovable>();
        World.Set(movable, "left", true);
        GameObject secret = World.Object("SecretDoor", -6f, 3f);
        World.Box(secret);
        secret.AddComponent<SpriteRenderer>();
        Sprite open = new Sprite();
        World.Set(movable, "secretDoor", secret);
        World.Set(movable, "openDoorSprite", open);

        // Pushing left for 40 frames and then waiting 0.6 seconds must move the block exactly one
        // unit, to -3. It must also disable the secret door's collider and give the door the open
        // sprite.
        World.Press(KeyCode.LeftArrow, 40);
        World.Step(0.6f);
        Assert.Equal(new Vector3(-3f, 0f, 0f), block.transform.position);
        Assert.False(secret.GetComponent<BoxCollider>().enabled);
        Assert.Equal(open, secret.GetComponent<SpriteRenderer>().sprite);

        // Pausing the room puts the block back.
        room.PauseRoom();
        Engine.Step();
        Assert.Equal(new Vector3(-2f, 0f, 0f), block.transform.position);
    }

    [Fact]
    public void J15_TheRoomsOwnColliderLiftsItsMovableBlockAfterASecond()
    {
        GameObject player = World.Player(0f, 0f);
        Room room = World.Room(1, 2f, 0f);
        // The room object itself gets a box collider.
        World.Box(room.gameObject);
        GameObject tiles = World.Object("Tiles", 0f, 0f, "Tiles", room.transform);
        GameObject block = World.Object("MovableBlock", 5f, 5f, "Untagged", tiles.transform);

        // After 50 frames of walking right the block must not have moved. Thirty more frames must
        // lift it one unit to (5, 6) and disable the room's collider.
        World.Press(KeyCode.RightArrow, 50);
        Assert.Equal(new Vector3(5f, 5f, 0f), block.transform.position);
        World.Press(KeyCode.RightArrow, 30);
        Assert.Equal(new Vector3(5f, 6f, 0f), block.transform.position);
        Assert.False(room.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void J16_LeavingTogglesThePauseAndClearedRoomsGiveTheirRewards()
    {
        GameObject player = World.Player(0f, 0f);
        Room room = World.Room(1);
        // Both reward flags are set, so clearing the room must show the key and open the blast
        // door.
        room.keyRoom = true;
        room.blastDoorRoom = true;
        StalfosMovement stalfos = World.Enemy<StalfosMovement>(room, 6f, 6f, 0f);
        // The stalfos starts inactive.
        stalfos.gameObject.SetActive(false);
        GameObject zone = World.Object("Zone", 0f, 0f, "Untagged", World.Object("Inner", 0f, 0f, "Untagged", room.transform).transform);
        // A 3 by 3 PauseUnpauseRoom trigger sits two levels below the room.
        World.Box(zone, true).size = new Vector3(3f, 3f, 1f);
        zone.AddComponent<PauseUnpauseRoom>();
        GameObject key = World.Object("Key", 3f, 3f, "Key", room.transform);
        key.SetActive(false);
        GameObject tiles = World.Object("Tiles", 0f, 0f, "Tiles", room.transform);
        GameObject blastDoor = World.Object("BlastDoor", -5f, 5f, "Untagged", tiles.transform);
        World.Box(blastDoor);
        blastDoor.AddComponent<SpriteRenderer>();

        // Walking in must unpause the room and activate the stalfos. Walking back out must pause
        // the room and keep both the stalfos and the key inactive.
        World.Press(KeyCode.RightArrow, 40);
        Assert.False(room.paused);
        Assert.True(stalfos.gameObject.activeSelf);
        World.Press(KeyCode.LeftArrow, 80);
        Assert.True(room.paused);
        Assert.False(stalfos.gameObject.activeSelf);
        Assert.False(key.activeSelf);

        // The room was created with one enemy, so one death clears it. The next frame must
        // activate the key and disable the blast door's collider.
        room.EnemyDied();
        Engine.Step();
        Assert.True(key.activeSelf);
        Assert.False(blastDoor.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void J17_BlastDoorsCloseBehindAndReset()
    {
        GameObject player = World.Player(0f, 0f);
        Sprite closed = new Sprite();
        GameObject door = World.Object("BlastDoor", 9f, 5f);
        // The blast door starts with its trigger box disabled, and the closer trigger lies in the
        // player's path at 1.5.
        World.Box(door, true).enabled = false;
        door.AddComponent<SpriteRenderer>();
        GameObject closer = World.Object("Closer", 1.5f, 0f);
        World.Box(closer, true);
        CloseBlastDoor close = closer.AddComponent<CloseBlastDoor>();
        World.Set(close, "blastDoor", door);
        World.Set(close, "blastDoorSprite", closed);
        // Crossing the closer must enable the door's box as a solid collider with the closed
        // sprite.
        World.Press(KeyCode.RightArrow, 10);
        Assert.True(door.GetComponent<BoxCollider>().enabled);
        Assert.False(door.GetComponent<BoxCollider>().isTrigger);
        Assert.Equal(closed, door.GetComponent<SpriteRenderer>().sprite);

        // The reset trigger under the door turns it back into a trigger with the floor sprite.
        Sprite floor = new Sprite();
        // The reset trigger is placed 1.5 units ahead of wherever the player stands now.
        GameObject reset = World.Object("Reset", player.transform.position.x + 1.5f, 0f, "Untagged", door.transform);
        World.Box(reset, true);
        World.Set(reset.AddComponent<ResetBlastDoor>(), "normalFloor", floor);
        World.Press(KeyCode.RightArrow, 10);
        Assert.True(door.GetComponent<BoxCollider>().isTrigger);
        Assert.Equal(floor, door.GetComponent<SpriteRenderer>().sprite);

        // Leaving the setter makes the door a trigger again.
        door.GetComponent<BoxCollider>().isTrigger = false;
        World.Set(closer.AddComponent<SetBlastDoorTrigger>(), "blastDoor", door);
        World.Press(KeyCode.RightArrow, 30);
        Assert.True(door.GetComponent<BoxCollider>().isTrigger);
    }

    [Fact]
    public void J17_ADoorClosingOnEntryWalksThePlayerInFirst()
    {
        World.Camera();
        GameObject player = World.Player(0f, 0f);
        Sprite closed = new Sprite();
        // The door is a trigger at 0.9, almost under the player at 0.
        GameObject door = World.Object("BlastDoor", 0.9f, 0f);
        World.Box(door, true);
        door.AddComponent<SpriteRenderer>();
        CloseBlastDoorOnEntry close = door.AddComponent<CloseBlastDoorOnEntry>();
        World.Set(close, "direction", Vector3.right);
        World.Set(close, "blastDoorSprite", closed);

        // Three frames of input start the entry. Half a second later the player must have no
        // control and the door must still be a trigger.
        World.Press(KeyCode.RightArrow, 3);
        // start is the player's initial x.
        float start = 0f;
        World.Step(0.5f);
        Assert.False(player.GetComponent<ArrowKeyMovement>().playerCanMove);
        Assert.True(door.GetComponent<BoxCollider>().isTrigger);
        // After 0.6 seconds more the player must stand two units in, to two decimals. The door
        // must be solid with the closed sprite, and control and animation must be back.
        World.Step(0.6f);
        Assert.Equal(start + 2f, player.transform.position.x, 2);
        Assert.False(door.GetComponent<BoxCollider>().isTrigger);
        Assert.Equal(closed, door.GetComponent<SpriteRenderer>().sprite);
        Assert.True(player.GetComponent<ArrowKeyMovement>().playerCanMove);
        Assert.True(player.GetComponent<InputToAnimator>().enabled);
    }

    [Fact]
    public void J18_TheSafeZoneStopsAttacksUntilThePlayerLeaves()
    {
        GameObject player = World.Player(0f, 0f);
        GameObject zone = World.Object("SafeZone", 2f, 0f);
        World.Box(zone, true);
        // The DisablePlayerAttack trigger box lies two units to the right.
        zone.AddComponent<DisablePlayerAttack>();
        Inventory inventory = player.GetComponent<Inventory>();
        HasHealth health = player.GetComponent<HasHealth>();

        // Unhurt for longer than the 100 frames of invincibility, then into the zone.
        World.Step(2f);
        // Inside the zone the player must be unable to attack and must be invincible, so an enemy
        // on top costs no health and X makes no weapon.
        World.Press(KeyCode.RightArrow, 20);
        Assert.False(inventory.canAttack);
        Assert.True(health.IsInvincible());
        World.Box(World.Object("Stalfos", player.transform.position.x, 1f, "Enemy"));
        Engine.Step();
        Assert.Equal(6, health.GetHealth());
        World.Press(KeyCode.X);
        Assert.Equal(0, World.Count<WeaponCollision>());

        // Forty more frames take the player out of the zone, after which attacks must work again
        // and X must make one weapon.
        World.Press(KeyCode.RightArrow, 40);
        Assert.True(inventory.canAttack);
        World.Press(KeyCode.X);
        Assert.Equal(1, World.Count<WeaponCollision>());
    }

    [Fact]
    public void J19_MessagesAreWrittenInOrderAndErased()
    {
        World.Player(0f, 0f);
        Room room = World.Room(0);
        // The Message trigger belongs to the room, and its three lines are inactive children named
        // 1, 2 and 3.
        GameObject message = World.Object("Message", 1.5f, 0f, "Untagged", room.transform);
        World.Box(message, true);
        WriteMessage write = message.AddComponent<WriteMessage>();
        GameObject[] lines = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            lines[i] = World.Object((i + 1).ToString(), 2f, 4f, "Untagged", message.transform);
            lines[i].SetActive(false);
        }
        // The eraser trigger at 4.5 is given the message object.
        GameObject eraser = World.Object("Eraser", 4.5f, 0f);
        World.Box(eraser, true);
        World.Set(eraser.AddComponent<EraseMessage>(), "message", message);

        World.Press(KeyCode.RightArrow, 10);
        // The first line must appear between 0.45 and 0.55 seconds, before the second. By 0.8
        // seconds all three must show.
        World.Step(0.45f);
        Assert.False(lines[0].activeSelf);
        World.Step(0.1f);
        Assert.True(lines[0].activeSelf);
        Assert.False(lines[1].activeSelf);
        World.Step(0.25f);
        Assert.True(lines[1].activeSelf && lines[2].activeSelf);

        // Walking on into the eraser must hide all three lines and clear written.
        World.Press(KeyCode.RightArrow, 60);
        Assert.False(lines[0].activeSelf || lines[1].activeSelf || lines[2].activeSelf);
        Assert.False(write.written);
    }

    [Fact]
    public void Room_CountStopsAtZeroAndSpawnsWaitOutTheDelay()
    {
        Room room = World.Room(1);
        Engine.Step();
        // Room(1) with one visible enemy added: two deaths must leave both counts at 0, never at
        // -1.
        room.AddVisibleEnemy();
        room.EnemyDied();
        room.EnemyDied();
        Assert.Equal(0, room.GetAliveEnemies());
        Assert.Equal(0, room.GetVisibleEnemies());

        // A spawn waits about a second, so none is allowed at 0.95 seconds and one is at 1.05.
        // SetNewLastSpawn restarts the wait, so another 1.05 seconds are needed.
        World.Step(0.95f);
        Assert.False(room.CanSpawn());
        World.Step(0.1f);
        Assert.True(room.CanSpawn());
        room.SetNewLastSpawn();
        Assert.False(room.CanSpawn());
        World.Step(1.05f);
        Assert.True(room.CanSpawn());
    }

    [Fact]
    public void Grid_SnapsToTheNearestHalfUnit()
    {
        // The horizontal snap rounds y to the nearest half unit and keeps x, so 1.3 becomes 1.5
        // and 1.2 becomes 1.0. The vertical snap rounds x the same way, so 2.7 becomes 2.5 and 2.8
        // becomes 3.0.
        Assert.Equal(new Vector2(3f, 1.5f), GridMovement.SnapToHorizontalGridline(new Vector2(3f, 1.3f)));
        Assert.Equal(new Vector2(3f, 1f), GridMovement.SnapToHorizontalGridline(new Vector2(3f, 1.2f)));
        Assert.Equal(new Vector2(2.5f, 4.2f), GridMovement.SnapToVerticalGridline(new Vector2(2.7f, 4.2f)));
        Assert.Equal(new Vector2(3f, 4.2f), GridMovement.SnapToVerticalGridline(new Vector2(2.8f, 4.2f)));
    }

    [Fact]
    public void Health_HealingCapsAtSixAndIFramesLastAHundredFrames()
    {
        GameObject player = World.Player(0f, 0f);
        HasHealth health = player.GetComponent<HasHealth>();
        Engine.Step();
        // 6 minus 2 is 4, and adding 5 would make 9, but health must cap at 6.
        health.AlterHealth(-2);
        health.AlterHealth(5);
        Assert.Equal(6, health.GetHealth());
        // Invincibility must still hold after 100 more frames and must be over one frame later.
        Engine.Step(100);
        Assert.True(health.IsInvincible());
        Engine.Step();
        Assert.False(health.IsInvincible());
    }
}
