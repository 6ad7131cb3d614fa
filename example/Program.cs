/*
 * Builds a one-room dungeon scene in code when its load completes, then plays it from text
 * commands on standard input and prints a status line after each one. Main subscribes BuildDungeon
 * to sceneLoaded before requesting the load, then steps two frames so the scene exists and has
 * started. It then turns each command into key presses and frames. A direction key is held for the
 * requested number of frames, an action key for one frame, and "wait" only steps. The static
 * fields hold the player and HUD objects that BuildDungeon creates and Print reads, so
 * BuildDungeon must have run before the first Print.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: builds the dungeon scene in code, as the editor's scene file would, then plays
// it from key commands read on standard input, one frame at a time.
public static class Program
{
    static GameObject player;
    static Text health, rupees, keys, bombs;
    static Image bowImage, bombImage, boomerangImage;

    public static void Main()
    {
        // The handler must be attached before LoadScene is called, because it is what fills the
        // scene. The name check keeps any other scene from getting the dungeon built into it.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "DungeonScene")
            {
                BuildDungeon();
            }
        };
        // The load happens at the end of the first frame; the scene starts in the second.
        SceneManager.LoadScene("DungeonScene");
        Engine.Step(2);
        Print();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Commands are case- and spacing-insensitive. For example, "  Left 3 " becomes
            // ["left", "3"]. Any words after the second are ignored.
            string[] words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // The count defaults to one frame. A second word that is not an integer rejects the
            // whole line before any frames run.
            int frames = 1;
            if (words.Length > 1 && !int.TryParse(words[1], out frames))
            {
                Console.WriteLine("== not understood: " + line);
                continue;
            }
            switch (words[0])
            {
                case "up": Hold(KeyCode.UpArrow, frames); break;
                case "down": Hold(KeyCode.DownArrow, frames); break;
                case "left": Hold(KeyCode.LeftArrow, frames); break;
                case "right": Hold(KeyCode.RightArrow, frames); break;
                // Action keys ignore the count, so "x 5" still holds X for exactly one frame.
                case "x": Hold(KeyCode.X, 1); break;
                case "z": Hold(KeyCode.Z, 1); break;
                case "space": Hold(KeyCode.Space, 1); break;
                case "1": Hold(KeyCode.Alpha1, 1); break;
                case "wait": Engine.Step(frames); break;
                default:
                    Console.WriteLine("== not understood: " + line);
                    // This skips Print, so an unknown command produces no status line.
                    continue;
            }
            Print();
        }
    }

    /// <summary>
    /// The key goes down before the frames are stepped and up after them, so it is held for every
    /// one of those frames. With a count of 0 it is pressed and released without a frame in
    /// between.
    /// </summary>
    static void Hold(KeyCode key, int frames)
    {
        Input.Press(key);
        Engine.Step(frames);
        Input.Release(key);
    }

    static void Print()
    {
        // The weapon name comes from whichever HUD image is enabled, checked in the order Bow,
        // Bomb, Boomerang. HudImage creates all three disabled, so the name stays "none" until a
        // secondary weapon is shown.
        string weapon = bowImage.enabled ? "Bow" : bombImage.enabled ? "Bomb" : boomerangImage.enabled ? "Boomerang" : "none";
        // A destroyed player compares equal to null, which prints "gone" instead of throwing on
        // its transform.
        Console.WriteLine("== frame " + Time.frameCount + " | " + SceneManager.GetActiveScene().name
            + " | player " + (player == null ? "gone" : player.transform.position.ToString())
            + " | " + health.text + " | rupees " + rupees.text + " | keys " + keys.text + " | bombs " + bombs.text
            + " | weapon " + weapon);
    }

    /// <summary>
    /// The position is set after the parent, so x and y are world coordinates and z is always 0.
    /// </summary>
    static GameObject Make(string name, float x, float y, string tag = "Untagged", Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    /// <summary>
    /// The collider is 1 unit deep, and its width and height are in world units around the object's
    /// position.
    /// </summary>
    static BoxCollider Box(GameObject go, float width, float height, bool trigger, string layer = "Default")
    {
        go.layer = LayerMask.NameToLayer(layer);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 1f);
        box.isTrigger = trigger;
        return box;
    }

    static Image HudImage(string name)
    {
        Image image = new GameObject(name).AddComponent<Image>();
        image.enabled = false;
        return image;
    }

    // One room from (0, 0) to (15, 10): walls, a Stalfos guarding a key, a rupee, a locked door on
    // the left and a door to the next room on the right.
    static void BuildDungeon()
    {
        GameObject camera = Make("Main Camera", 7.5f, 5f, "MainCamera");
        // The camera is moved back to z = -10 after Make, because Make always places objects at z
        // = 0.
        camera.transform.position = new Vector3(7.5f, 5f, -10f);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();

        player = Make("Player", 4f, 5f, "Player");
        Box(player, 1f, 1f, false, "Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<ArrowKeyMovement>();
        player.AddComponent<InputToAnimator>();
        player.AddComponent<HasHealth>();
        player.AddComponent<PlayerCollider>();
        Inventory inventory = player.AddComponent<Inventory>();
        player.AddComponent<Cheats>();
        player.AddComponent<AttackInput>();
        player.AddComponent<Collector>();
        player.AddComponent<Sword>();
        player.AddComponent<Bow>();
        player.AddComponent<Bomb>();
        player.AddComponent<Boomerang>();

        GameObject hud = new GameObject("ScorePanel");
        hud.AddComponent<RectTransform>();
        health = new GameObject("HealthText").AddComponent<Text>();
        health.gameObject.AddComponent<HealthDisplayer>().hasHealth = player.GetComponent<HasHealth>();
        rupees = new GameObject("RupeeText").AddComponent<Text>();
        rupees.gameObject.AddComponent<RupeeDisplayer>().inventory = inventory;
        keys = new GameObject("KeyText").AddComponent<Text>();
        keys.gameObject.AddComponent<KeyDisplayer>().inventory = inventory;
        bombs = new GameObject("BombText").AddComponent<Text>();
        bombs.gameObject.AddComponent<BombDisplayer>().inventory = inventory;
        bowImage = HudImage("BowWeaponImage");
        bombImage = HudImage("BombWeaponImage");
        boomerangImage = HudImage("BoomerangWeaponImage");
        hud.AddComponent<SecondaryImage>();
        HudImage("FullFade");
        HudImage("HalfFade");
        HudImage("ExtendedBar");

        // max_enemies matches the single Stalfos built below.
        Room room = Make("Room", 0f, 0f).AddComponent<Room>();
        room.max_enemies = 1;
        room.keyRoom = true;
        // The top and bottom walls are 16 wide and centred at x = 7.5, so they span x from -0.5 to
        // 15.5. Each side is two 5-high walls centred at y = 2 and y = 8, covering -0.5 to 4.5 and
        // 5.5 to 10.5. That leaves a 1-unit gap at y = 5 on both sides for the doors.
        Box(Make("Wall", 7.5f, 0f, "Untagged", room.transform), 16f, 1f, false, "Wall");
        Box(Make("Wall", 7.5f, 10f, "Untagged", room.transform), 16f, 1f, false, "Wall");
        Box(Make("Wall", 0f, 2f, "Untagged", room.transform), 1f, 5f, false, "Wall");
        Box(Make("Wall", 0f, 8f, "Untagged", room.transform), 1f, 5f, false, "Wall");
        Box(Make("Wall", 15f, 2f, "Untagged", room.transform), 1f, 5f, false, "Wall");
        Box(Make("Wall", 15f, 8f, "Untagged", room.transform), 1f, 5f, false, "Wall");
        // This is a trigger filling the right-hand gap at y = 5, so the player passes into it
        // rather than being stopped.
        Box(Make("Right_Door", 15.5f, 5f, "Right_Door", room.transform), 1f, 1f, true);

        GameObject stalfos = Make("Stalfos", 11f, 5f, "Enemy", room.transform);
        Box(stalfos, 1f, 1f, false, "Enemy");
        stalfos.AddComponent<Rigidbody>();
        stalfos.AddComponent<Animator>();
        stalfos.AddComponent<SpriteRenderer>();
        stalfos.AddComponent<HasHealth>();
        stalfos.AddComponent<SpawnItemOnDeath>();
        stalfos.AddComponent<StalfosMovement>().movementSpeed = 1f;

        // The key starts inactive, so it is in the room but hidden and not collidable at the
        // start.
        GameObject key = Make("Key", 11f, 8f, "Key", room.transform);
        Box(key, 0.5f, 0.5f, true);
        key.AddComponent<SpriteRenderer>();
        key.SetActive(false);

        GameObject rupee = Make("rupee", 6f, 3f, "rupee", room.transform);
        Box(rupee, 0.5f, 0.5f, true);
        rupee.AddComponent<SpriteRenderer>();

        // The locked door sits in the left gap at y = 5. Its 2-wide trigger spans x from -1 to 1.
        // Its child Tile_WALL is the solid tile that actually blocks the gap. Tile_NONE and the
        // WeaponsDisabler under it start inactive.
        GameObject door = Make("LockedDoor", 0f, 5f, "Untagged", room.transform);
        Box(door, 2f, 1f, true);
        door.AddComponent<IsLocked>();
        Box(Make("Tile_WALL", 0f, 5f, "Untagged", door.transform), 1f, 1f, false, "Wall");
        GameObject floor = Make("Tile_NONE", 0f, 5f, "Untagged", door.transform);
        Make("WeaponsDisabler", 0f, 5f, "Untagged", floor.transform).SetActive(false);
        floor.SetActive(false);
    }
}
