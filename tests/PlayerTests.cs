/*
 * Checks arrow-key movement, the secondary-weapon cycle and its HUD, the god-mode cheat and the
 * counter texts. Each test builds a player and named UI images, presses keys through Input and
 * World.Press, steps frames and reads the components back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    public PlayerTests()
    {
        World.Empty();
    }

    [Fact]
    public void J1_ArrowKeysMoveAlongOneAxisSnappedToTheGrid()
    {
        // y starts at 5.2, off the grid, so the snap to 5 shows.
        GameObject player = World.Player(10f, 5.2f);
        Animator animator = player.GetComponent<Animator>();

        // Up stays held through the whole right press, so both axes are pressed at once.
        Input.Press(KeyCode.UpArrow);
        World.Press(KeyCode.RightArrow, 31);
        Input.Release(KeyCode.UpArrow);

        // Horizontal wins; y snapped to 5.0; 30 physics steps at 4 units/s.
        Assert.Equal(12f, player.transform.position.x, 3);
        Assert.Equal(5f, player.transform.position.y, 3);
        Assert.Equal("Right", player.GetComponent<ArrowKeyMovement>().GetLastDirection());
        Assert.Equal(1f, animator.GetFloat("horizontal_input"));
        Assert.Equal(0f, animator.GetFloat("vertical_input"));

        // Ten idle frames must stop the animator at speed 0 and keep the last direction Right. x
        // must show exactly one more step of 4/60 past the 12 reached by 10 + 30 × 4/60.
        Engine.Step(10);
        Assert.Equal(0f, animator.speed);
        Assert.Equal("Right", player.GetComponent<ArrowKeyMovement>().GetLastDirection());
        Assert.Equal(12f + 4f / 60f, player.transform.position.x, 3);
    }

    [Fact]
    public void J6_SpaceCyclesTheOwnedWeaponsAndTheHudFollows()
    {
        GameObject player = World.Player(0f, 0f);
        Image bow = World.Image("BowWeaponImage");
        Image bomb = World.Image("BombWeaponImage");
        Image boomerang = World.Image("BoomerangWeaponImage");
        GameObject panel = new GameObject("ScorePanel");
        panel.AddComponent<RectTransform>();
        panel.AddComponent<SecondaryImage>();
        panel.AddComponent<LerpToDesiredUIPosition>();
        RectTransform rect = panel.GetComponent<RectTransform>();
        Engine.Step();
        Inventory inventory = player.GetComponent<Inventory>();
        // Boomerang is added first and again after Bomb, and its image must be the one shown.
        inventory.AddSecondaryWeapon("Boomerang");
        inventory.AddSecondaryWeapon("Bomb");
        inventory.AddSecondaryWeapon("Boomerang");
        Assert.True(boomerang.enabled);

        // One Space press must switch to Bomb, hide the other images and settle the panel at x
        // -272 to the nearest unit.
        World.Press(KeyCode.Space, 60);
        Assert.True(bomb.enabled);
        Assert.False(boomerang.enabled || bow.enabled);
        Assert.Equal(-272f, rect.anchoredPosition.x, 0);

        // A second press must wrap back to Boomerang with the panel at 0. The bow image stays off
        // because no bow was added.
        World.Press(KeyCode.Space, 60);
        Assert.True(boomerang.enabled);
        Assert.False(bomb.enabled);
        Assert.Equal(0f, rect.anchoredPosition.x, 0);
    }

    [Fact]
    public void J7_Key1TogglesGodMode()
    {
        GameObject player = World.Player(0f, 0f);
        Image bow = World.Image("BowWeaponImage");
        World.Image("BombWeaponImage");
        World.Image("BoomerangWeaponImage");
        new GameObject("HUD").AddComponent<SecondaryImage>();
        Inventory inventory = player.GetComponent<Inventory>();
        HasHealth health = player.GetComponent<HasHealth>();
        Engine.Step();

        // Key 1 must turn god mode on, fill rupees, bombs and keys to 999 and show the bow image.
        World.Press(KeyCode.Alpha1);
        Assert.True(Cheats.god_mode);
        Assert.Equal(999, inventory.GetRupees());
        Assert.Equal(999, inventory.GetBombs());
        Assert.Equal(999, inventory.GetKeys());
        Assert.True(bow.enabled);
        // An enemy box half a unit away overlaps the player.
        World.Box(World.Object("Stalfos", 0.5f, 0f, "Enemy"));
        Engine.Step();
        // Contacts are ignored and hits refill health.
        Assert.Equal(6, health.GetHealth());
        health.AlterHealth(-3);
        Assert.Equal(6, health.GetHealth());

        // Pressing 1 again must turn the mode off, while the keys stay at 999.
        World.Press(KeyCode.Alpha1);
        Assert.False(Cheats.god_mode);
        Assert.Equal(999, inventory.GetKeys());
    }

    [Fact]
    public void J9_HudShowsHealthAndCounters()
    {
        GameObject player = World.Player(0f, 0f);
        Inventory inventory = player.GetComponent<Inventory>();
        Text rupees = World.Hud<RupeeDisplayer>(inventory);
        Text keys = World.Hud<KeyDisplayer>(inventory);
        Text bombs = World.Hud<BombDisplayer>(inventory);
        GameObject healthText = new GameObject("Health");
        Text health = healthText.AddComponent<Text>();
        healthText.AddComponent<HealthDisplayer>().hasHealth = player.GetComponent<HasHealth>();
        // One frame runs before the changes and one after, so the displayers pick up the new
        // values.
        Engine.Step();
        inventory.AddRupees(5);
        inventory.AddKeys(2);
        inventory.AddBombs(3);
        player.GetComponent<HasHealth>().AlterHealth(-2);
        Engine.Step();

        // The health text shows 4, which is 6 minus the 2 removed, and each counter shows X
        // followed by its amount.
        Assert.Equal("Health: 4", health.text);
        Assert.Equal("X5", rupees.text);
        Assert.Equal("X2", keys.text);
        Assert.Equal("X3", bombs.text);
    }
}
