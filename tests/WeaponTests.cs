using UnityEngine;
using Xunit;

public class WeaponTests
{
    public WeaponTests()
    {
        World.Empty();
    }

    static int Health(Component c)
    {
        return c.GetComponent<HasHealth>().GetHealth();
    }

    [Fact]
    public void J2_SwordBladeHurtsAndKnocksBackThenTheBeamBursts()
    {
        GameObject player = World.Player(0f, 0f);
        Room room = World.Room(1);
        // Walls either side keep the Stalfos on the vertical axis.
        World.Wall(-1f, -5f, 1f, 20f);
        World.Wall(1f, -5f, 1f, 20f);
        StalfosMovement stalfos = World.Enemy<StalfosMovement>(room, 0f, -1.2f);
        Engine.Step();

        World.Press(KeyCode.X);
        Engine.Step();
        Assert.Equal(5, Health(stalfos));
        World.Step(0.5f);
        Assert.True(stalfos.transform.position.y < -3.5f);

        // The beam flies down at full health and bursts on the Stalfos into four shards.
        World.Step(0.4f);
        Assert.Equal(0, World.Count<SwordCollision>());
        Assert.Equal(4, World.Count<MoveTopLeft>() + World.Count<MoveTopRight>() + World.Count<MoveBottomLeft>() + World.Count<MoveBottomRight>());
        World.Step(0.5f);
        Assert.Equal(0, World.Count<MoveTopLeft>() + World.Count<MoveTopRight>() + World.Count<MoveBottomLeft>() + World.Count<MoveBottomRight>());
        Assert.Equal(Vector3.zero, player.transform.position);
    }

    [Fact]
    public void J2_BeamHurtsOnlyAtFullHealthAndNoAttackWhileDisallowed()
    {
        GameObject player = World.Player(0f, 0f);
        Room room = World.Room(1);
        StalfosMovement stalfos = World.Enemy<StalfosMovement>(room, 0f, -5f, 0f);
        Engine.Step();
        World.Press(KeyCode.X);
        World.Step(1f);
        Assert.Equal(5, Health(stalfos));

        player.GetComponent<Inventory>().canAttack = false;
        World.Press(KeyCode.X);
        Assert.Equal(0, World.Count<WeaponCollision>());

        player.GetComponent<Inventory>().canAttack = true;
        player.GetComponent<HasHealth>().AlterHealth(-1);
        World.Step(2f);
        World.Press(KeyCode.X);
        Assert.Equal(1, World.Count<WeaponCollision>());
        World.Step(0.5f);
        Assert.Equal(0, World.Count<SwordCollision>());
        Assert.Equal(5, Health(stalfos));
    }

    [Fact]
    public void J3_BowSpendsARupeeAndTheArrowHurtsAndKnocksBack()
    {
        GameObject player = World.Player(0f, 0f);
        World.Press(KeyCode.RightArrow);
        Engine.Step();
        Room room = World.Room(1);
        World.Wall(5f, 1f, 6f, 1f);
        World.Wall(5f, -1f, 6f, 1f);
        StalfosMovement stalfos = World.Enemy<StalfosMovement>(room, 4f, 0f);
        Inventory inventory = player.GetComponent<Inventory>();
        inventory.AddSecondaryWeapon("Bow");
        inventory.AddRupees(1);
        Engine.Step();
        float before = stalfos.transform.position.x;

        World.Press(KeyCode.Z);
        Assert.Equal(0, inventory.GetRupees());
        Assert.Equal(1, World.Count<ArrowCollision>());
        World.Step(0.4f);
        Assert.Equal(4, Health(stalfos));
        Assert.Equal(0, World.Count<ArrowCollision>());
        World.Step(0.5f);
        Assert.True(stalfos.transform.position.x > before + 1.5f);

        // No rupees, no arrow.
        World.Press(KeyCode.Z);
        Assert.Equal(0, World.Count<ArrowCollision>());
    }

    [Fact]
    public void J4_BoomerangFreezesAStalfosAndComesBack()
    {
        GameObject player = World.Player(0f, 0f);
        Room room = World.Room(1);
        StalfosMovement stalfos = World.Enemy<StalfosMovement>(room, 0f, -3f, 0f);
        Boomerang boomerang = player.GetComponent<Boomerang>();
        player.GetComponent<Inventory>().AddSecondaryWeapon("Boomerang");
        Engine.Step();

        World.Press(KeyCode.Z);
        Assert.True(boomerang.boomerangActive);
        World.Step(0.5f);
        Assert.False(stalfos.enabled);
        Assert.Equal(6, Health(stalfos));
        World.Step(1f);
        Assert.False(boomerang.boomerangActive);
        Assert.Equal(0, World.Count<BoomerangProjectile>());
        World.Step(2f);
        Assert.True(stalfos.enabled);

        World.Press(KeyCode.Z);
        Assert.Equal(1, World.Count<BoomerangProjectile>());
    }

    [Fact]
    public void J4_BoomerangHurtsGelAndAWallUnderThePlayerAbortsTheThrow()
    {
        GameObject player = World.Player(0f, 0f);
        Room room = World.Room(1);
        World.Wall(-1f, -5f, 1f, 20f);
        World.Wall(1f, -5f, 1f, 20f);
        GelMovement gel = World.Enemy<GelMovement>(room, 0f, -3f);
        Boomerang boomerang = player.GetComponent<Boomerang>();
        player.GetComponent<Inventory>().AddSecondaryWeapon("Boomerang");
        Engine.Step();
        World.Press(KeyCode.Z);
        World.Step(3f);
        Assert.Equal(5, Health(gel));
        Assert.True(gel.enabled);

        World.Wall(0f, -0.6f, 1f, 0.5f, "Default").name = "Tile_WALL";
        World.Step(3f);
        World.Press(KeyCode.Z);
        Assert.False(boomerang.boomerangActive);
        Assert.Equal(0, World.Count<BoomerangProjectile>());
    }

    [Fact]
    public void J5_BombExplodesOnNearbyEnemiesOnly()
    {
        GameObject player = World.Player(0f, 0f);
        Room room = World.Room(2);
        StalfosMovement near = World.Enemy<StalfosMovement>(room, 0f, -2.5f, 0f);
        StalfosMovement far = World.Enemy<StalfosMovement>(room, 0f, -3f, 0f);
        Inventory inventory = player.GetComponent<Inventory>();
        inventory.AddSecondaryWeapon("Bomb");
        inventory.AddBombs(1);
        Engine.Step();

        World.Press(KeyCode.Z);
        GameObject bomb = GameObject.Find("Bomb");
        Assert.Equal(new Vector3(0f, -1f, 0f), bomb.transform.position);
        Assert.Equal(0, inventory.GetBombs());
        // A second quick press finds no bomb left.
        World.Step(0.1f);
        World.Press(KeyCode.Z);
        World.Step(0.3f);
        Assert.Equal(1, World.Count<ActiveBomb>());
        Assert.Equal(0, inventory.GetBombs());
        World.Step(1f);
        Assert.Equal(5, Health(near));
        Assert.Equal(6, Health(far));
        Assert.Equal(6, Health(player.transform));
        Assert.NotNull(GameObject.Find("Dust"));
        World.Step(0.5f);
        Assert.Null(GameObject.Find("Dust"));
        Assert.True(bomb == null);

        // No bombs, nothing.
        World.Press(KeyCode.Z);
        World.Step(0.5f);
        Assert.Null(GameObject.Find("Bomb"));
    }

    [Fact]
    public void J11_EnemyDeathCountsDropsLetsTheKeyGoAndDestroys()
    {
        World.Player(0f, 0f);
        Room room = World.Room(1);
        StalfosMovement stalfos = World.Enemy<StalfosMovement>(room, 0f, -1.2f, 0f);
        stalfos.gameObject.AddComponent<SpawnItemOnDeath>();
        GameObject key = World.Object("Key", 0f, -1.2f, "Key", stalfos.transform);
        World.Set(stalfos.GetComponent<HasHealth>(), "health", 1);
        Engine.Step();

        World.Press(KeyCode.X);
        Engine.Step();
        Assert.True(stalfos == null);
        Assert.Equal(0, room.GetAliveEnemies());
        Assert.True(key != null);
        Assert.Null(key.transform.parent);
    }

    [Fact]
    public void J11_DropTableIsHalfNothingThenRupeeFiveRupeesHeart()
    {
        World.Camera();
        SpawnItemOnDeath spawner = World.Object("Dropper", 0f, 0f).AddComponent<SpawnItemOnDeath>();
        Engine.Step();
        for (int i = 0; i < 1000; i++)
        {
            spawner.SpawnPickup();
        }
        Assert.InRange(GameObject.FindGameObjectsWithTag("rupee").Length, 250, 350);
        Assert.InRange(GameObject.FindGameObjectsWithTag("five_rupees").Length, 60, 140);
        Assert.InRange(GameObject.FindGameObjectsWithTag("Heart").Length, 60, 140);
    }

    [Fact]
    public void J27_SwordOnAFireSwapsThePairAtMostOnceASecond()
    {
        World.Player(0f, 0f);
        GameObject fire = World.Object("Fire", 0f, -1f, "Fire");
        World.Box(fire, true);
        GameObject other = World.Object("Fire", 0f, -1f, "Fire");
        World.Box(other, true);
        other.SetActive(false);
        BoxCollider grate = World.Box(World.Object("Grate", 5f, 5f));
        BoxCollider otherGrate = World.Box(World.Object("Grate", 8f, 5f));
        otherGrate.enabled = false;
        FireSwap swap = fire.AddComponent<FireSwap>();
        swap.pairedFire = other;
        swap.grate = grate.gameObject;
        FireSwap otherSwap = other.AddComponent<FireSwap>();
        otherSwap.pairedFire = fire;
        otherSwap.grate = otherGrate.gameObject;
        World.Step(1.2f);

        World.Press(KeyCode.X);
        World.Step(0.5f);
        Assert.False(fire.activeSelf);
        Assert.True(other.activeSelf);
        Assert.False(grate.enabled);
        Assert.True(otherGrate.enabled);

        World.Press(KeyCode.X);
        World.Step(0.5f);
        Assert.True(other.activeSelf);
        World.Step(0.5f);
        World.Press(KeyCode.X);
        World.Step(0.5f);
        Assert.True(fire.activeSelf);
        Assert.False(other.activeSelf);
    }
}
