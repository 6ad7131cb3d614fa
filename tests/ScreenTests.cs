using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
    public ScreenTests()
    {
        World.Empty();
    }

    // The two-player level: a main camera with DoubleCameraController, a second camera made before
    // it, two players, and a JointRoom two levels above the plates and doors.
    static GameObject[] players;
    static GameObject[] cameras;

    static JointRoom TwoPlayerLevel()
    {
        GameObject second = World.Object("Camera2", 0f, 20f);
        cameras = new[] { World.Object("Main Camera", 0f, 0f, "MainCamera"), second };
        cameras[0].AddComponent<Camera>();
        cameras[0].AddComponent<DoubleCameraController>();
        cameras[1].AddComponent<Camera>();
        players = new[] { World.Player(0f, 0f), World.Player(0f, 5f) };
        GameObject joint = World.Object("JointRoom", 0f, 0f);
        return joint.AddComponent<JointRoom>();
    }

    static GameObject[] Plates<T>(JointRoom joint) where T : Component
    {
        GameObject parent = World.Object("Plates", 0f, 0f, "Untagged", joint.transform);
        GameObject[] plates = { World.Object("Plate", 1.5f, 0f, "Untagged", parent.transform), World.Object("Plate", 1.5f, 5f, "Untagged", parent.transform) };
        for (int i = 0; i < 2; i++)
        {
            World.Box(plates[i], true);
            plates[i].AddComponent<SpriteRenderer>();
            T plate = plates[i].AddComponent<T>();
            World.Set(plate, "player1", players[i]);
            World.Set(plate, "player2", players[1 - i]);
            World.Set(plate, "otherPlate", plates[1 - i]);
        }
        return plates;
    }

    [Fact]
    public void J28_BothPlatesOpenTheBlastDoorAndScrollBothPlayersRight()
    {
        JointRoom joint = TwoPlayerLevel();
        GameObject[] plates = Plates<PressurePlate>(joint);
        GameObject door = World.Object("BlastDoor", 9f, 2f);
        World.Box(door);
        door.AddComponent<SpriteRenderer>();
        World.Set(plates[0].GetComponent<PressurePlate>(), "blastDoor", door);

        World.Press(KeyCode.RightArrow, 12);
        Assert.False(door.GetComponent<BoxCollider>().enabled);
        Assert.Equal(Color.green, plates[0].GetComponent<SpriteRenderer>().color);
        Assert.True(joint.transitioning);
        World.Step(3.6f);
        Assert.Equal(new Vector3(16f, 0f, 0f), cameras[0].transform.position);
        Assert.Equal(new Vector3(16f, 20f, 0f), cameras[1].transform.position);
        Assert.Equal(new Vector3(1.5f + 3.98f, 0f, 0f), players[0].transform.position);
        Assert.Equal(new Vector3(1.5f + 3.98f, 5f, 0f), players[1].transform.position);
        Assert.False(joint.transitioning);
        Assert.True(players[1].GetComponent<ArrowKeyMovement>().playerCanMove);
    }

    [Fact]
    public void J28_J29_BothPlayersOnOnePlateHoldItOnce()
    {
        foreach (bool special in new[] { false, true })
        {
            World.Empty();
            JointRoom joint = TwoPlayerLevel();
            if (special) Plates<SpecialPressurePlate>(joint); else Plates<PressurePlate>(joint);
            players[1].transform.position = players[0].transform.position;
            World.Press(KeyCode.RightArrow, 12);
            Assert.Equal(1, joint.platesSteppedOn);
            Assert.True(players[0].GetComponent<ArrowKeyMovement>().playerCanMove);
            players[1].transform.position = new Vector3(0f, 5f, 0f);
            Engine.Step();
            Assert.Equal(1, joint.platesSteppedOn);
        }
    }

    [Fact]
    public void J28_ThePairedDoorScrollsBothPlayersOnce()
    {
        JointRoom joint = TwoPlayerLevel();
        players[0].AddComponent<DoubleDoorCollider>();
        players[1].AddComponent<DoubleDoorCollider>();
        GameObject doors = World.Object("Doors", 0f, 0f, "Untagged", joint.transform);
        World.Box(World.Object("PairedDoorRight", 2f, 0f, "PairedDoorRight", doors.transform), true);
        World.Box(World.Object("PairedDoorRight", 2f, 5f, "PairedDoorRight", doors.transform), true);

        World.Press(KeyCode.RightArrow, 20);
        Assert.True(joint.transitioning);
        World.Step(3.6f);
        Assert.Equal(new Vector3(16f, 0f, 0f), cameras[0].transform.position);
        Assert.Equal(players[0].transform.position.x, players[1].transform.position.x);
        Assert.InRange(players[0].transform.position.x, 4.9f, 5.1f);
    }

    [Fact]
    public void J29_TheSpecialPlatesPlayTheClosingScene()
    {
        JointRoom joint = TwoPlayerLevel();
        GameObject score = new GameObject("ScorePanel");
        FinalCutScene scene = joint.gameObject.AddComponent<FinalCutScene>();
        GameObject[] shown = new GameObject[9];
        for (int i = 0; i < shown.Length; i++)
        {
            shown[i] = new GameObject("Shown" + i);
            shown[i].SetActive(false);
        }
        scene.link = World.Object("Link", 20f, 10f);
        scene.ghostLink = World.Object("Ghost", 30f, 4f);
        scene.halfFadeWhite = shown[0];
        scene.fullFadeWhite = shown[1];
        scene.halfFadeBlack = shown[2];
        scene.fullFadeBlack = shown[3];
        scene.endMessage = shown[4];
        GameObject door = World.Object("Door", 9f, 9f);
        foreach (GameObject plate in Plates<SpecialPressurePlate>(joint))
        {
            SpecialPressurePlate special = plate.GetComponent<SpecialPressurePlate>();
            special.doors = new[] { door };
            special.halfFade = shown[5];
            special.fullFade = shown[6];
            special.finalCamera = shown[7];
            special.finalFrame = shown[8];
        }

        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        World.Press(KeyCode.RightArrow, 12);
        System.Console.SetOut(console);
        // One plate starts the closing scene; the other does not start it again.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(log.ToString(), "Both plates stepped"));
        Assert.False(door.activeSelf);
        Assert.False(players[0].GetComponent<ArrowKeyMovement>().playerCanMove);
        World.Step(1.3f);
        Assert.True(shown[5].activeSelf && shown[6].activeSelf && shown[7].activeSelf && shown[8].activeSelf);
        Assert.False(score.activeSelf);
        World.Step(0.8f);
        Assert.False(shown[5].activeSelf || shown[6].activeSelf);
        World.Step(3.6f);
        Assert.Equal(new Vector3(20f, 7f, 0f), scene.link.transform.position);
        Assert.Equal(new Vector3(30f, 7f, 0f), scene.ghostLink.transform.position);
        Assert.False(shown[4].activeSelf);
        World.Step(3f);
        Assert.True(shown[0].activeSelf && shown[1].activeSelf && shown[2].activeSelf && shown[3].activeSelf && shown[4].activeSelf);
    }

    [Fact]
    public void J30_FadeOutAndInTakeTheAlphaAcrossTheDuration()
    {
        Image image = World.Image("Fade");
        FadeOutIn fade = image.gameObject.AddComponent<FadeOutIn>();
        fade.duration = 1f;
        Engine.Step();
        fade.fadeOut();
        World.Step(0.5f);
        Assert.Equal(0.5f, image.color.a, 1);
        World.Step(0.6f);
        Assert.InRange(image.color.a, 0.98f, 1f);
        fade.fadeIn();
        World.Step(0.5f);
        Assert.Equal(0.5f, image.color.a, 1);
        World.Step(0.6f);
        Assert.InRange(image.color.a, 0f, 0.02f);
    }

    [Fact]
    public void J31_ShakeMovesWithinTheRadiusThenBackToZero()
    {
        GameObject rig = World.Object("Rig", 3f, 4f);
        GameObject shaker = World.Object("Shaker", 3f, 4f, "Untagged", rig.transform);
        shaker.AddComponent<ScreenShakeEffect>();
        Engine.Step();
        ScreenShakeEffect.Shake(0.5f, 0.3f);
        Vector3 first = shaker.transform.localPosition;
        Engine.Step();
        Assert.Equal(0.3f, first.magnitude, 3);
        Assert.Equal(0.3f, shaker.transform.localPosition.magnitude, 3);
        Assert.NotEqual(first, shaker.transform.localPosition);
        World.Step(0.5f);
        Assert.Equal(Vector3.zero, shaker.transform.localPosition);
        Assert.Equal(new Vector3(3f, 4f, 0f), rig.transform.position);
    }

    [Fact]
    public void J32_MenusLoadTheirScenesAndTheWindowIsSet()
    {
        ZeldaTransition menu = new GameObject("Menu").AddComponent<ZeldaTransition>();
        menu.gameObject.AddComponent<SetResolution>();
        Engine.Step();
        Assert.Equal(1024, Screen.width);
        Assert.Equal(960, Screen.height);
        Assert.False(Screen.fullScreen);

        string[] expected = { "DungeonScene", "Gold", "Opening_Menu" };
        System.Action[] calls = { menu.StartGame, menu.StartGold, menu.MainMenu };
        for (int i = 0; i < 3; i++)
        {
            calls[i]();
            Engine.Step();
            Assert.Equal(expected[i], SceneManager.GetActiveScene().name);
            Assert.True(menu == null);
            menu = new GameObject("Menu").AddComponent<ZeldaTransition>();
        }
    }

    [Fact]
    public void J33_TheBallAcceleratesAndRunsEveryCallbackOnACollision()
    {
        GameObject ball = World.Object("Ball", 0f, 0f);
        Rigidbody rb = ball.AddComponent<Rigidbody>();
        World.Box(ball);
        ZALVATOFunBallController controller = ball.AddComponent<ZALVATOFunBallController>();
        int calls = 0;
        GameObject hit = null;
        controller.collision_callbacks.Add(c => calls++);
        controller.collision_callbacks.Add(c => hit = c.gameObject);
        GameObject wall = World.Wall(3f, 0f, 1f, 5f);
        rb.velocity = new Vector3(0f, 0f, 2f);

        World.Press(KeyCode.RightArrow, 60);
        Assert.Equal(1f, rb.velocity.x, 2);
        Assert.Equal(0f, ball.transform.position.z);
        World.Step(2f);
        Assert.Equal(1, calls);
        Assert.Equal(wall, hit);
    }
}
