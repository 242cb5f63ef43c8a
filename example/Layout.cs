// Lays out the game's scenes as the Unity editor would: one method a piece, each setting the
// inspector values a scene would. Scene 0 is the menu; any other is the level.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Each builder makes its objects through Make, wires the new components' fields and returns the
/// main component or object, so a caller can keep the result or ignore it.
/// </summary>
public static class Layout
{
    /// <summary>
    /// Both are turned into masks by shifting: 1 &lt;&lt; GroundLayer is 256, the player's ground
    /// check, and 1 &lt;&lt; PlayerLayer is 512, an enemy's objective.
    /// </summary>
    public const int GroundLayer = 8, PlayerLayer = 9;

    public static void Scene(int index)
    {
        if (index == 0)
        {
            MainMenu();
            return;
        }
        // Core has to run first. Shadow adds FollowMe to the player prefab that the returned
        // manager holds, not to a scene object, so every player made from that prefab carries it.
        Shadow(Core().playerPrefab);
        Hud();
        PauseMenu();
        Coin(0, 4);
        Key(-4, 4);
        TutorialDoor(-2, 12);
        BossKey(6, 4);
        BossDoor(6, 12);
        MovingPlatform(0, -8);
        KillBox();
        ChangeScene(0, -14);
        Enemy(1, 16, 0);
        Turret(-16, 0);
    }

    // What every level needs: the player prefab, the GameManager, Spawn, ground and camera.
    public static GameManager Core()
    {
        // Player is built before Manager so that the manager gets the finished prefab. Spawn sits
        // at y 1, the same height as the player.
        var m = Manager(Player());
        Make("Spawn", 0, 1, 0, tag: "Spawn");
        Ground();
        MainCamera();
        return m;
    }

    /// <summary>
    /// The object is attached before localPosition is set, so x, y and z are relative to the parent
    /// when one is given and world coordinates otherwise.
    /// </summary>
    static GameObject Make(string name, float x, float y, float z, Transform parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Adds a box of size x by y by z that is a trigger unless trigger is false, then returns the
    /// same object so that Make, Box and Hidden can be nested.
    /// </summary>
    static GameObject Box(GameObject g, float x, float y, float z, bool trigger = true)
    {
        var box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return g;
    }

    static GameObject Sphere(GameObject g, float radius)
    {
        var sphere = g.AddComponent<SphereCollider>();
        sphere.radius = radius;
        sphere.isTrigger = true;
        return g;
    }

    static GameObject Hidden(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    public static Menu MainMenu() => Make("Menu", 0, 0, 0).AddComponent<Menu>();

    /// <summary>
    /// Fills in the manager's tuning values. Each tuple line sets HP, damage and speed for one of
    /// the three enemy sets, E01 to E03.
    /// </summary>
    public static GameManager Manager(GameObject playerPrefab)
    {
        var m = Make("GameManager", 0, 0, 0).AddComponent<GameManager>();
        m.playerPrefab = playerPrefab;
        m.maxHP = 100;
        m.playerSpeed = 5;
        m.dashForce = 25;
        m.dashCD = 1;
        m.swordDamage = 10;
        m.knonkbackForce = 10;
        m.bowDamage = 20;
        m.bowCD = 0.5f;
        m.playerBowSpeed = 2;
        m.shieldCD = 1;
        m.perfefctShieldTime = 0.2f;
        m.playerShieldSpeed = 1;
        m.ratKnockbackForce = 5;
        (m.hPE01, m.damageE01, m.speedE01) = (30, 10, 3);
        (m.hPE02, m.damageE02, m.speedE02) = (50, 15, 2);
        (m.hPE03, m.damageE03, m.speedE03) = (80, 20, 1.5f);
        m.turretHP = 40;
        m.bulletDamage = 5;
        m.turretFireTime = 1.8f;
        m.refresh = 4;
        m.turretFireRate = 0.5f;
        m.actionButton = KeyCode.E;
        return m;
    }

    // The player prefab: moves with W/A/S/D, dashes with Space, aims at the mouse; sword Mouse0,
    // bow Mouse1, shield Q.
    public static GameObject Player()
    {
        // Starts at y 1, standing on the ground, whose top face is at y 0.
        var p = Make("Player", 0, 1, 0, tag: "Player");
        p.layer = PlayerLayer;
        p.AddComponent<Rigidbody>();
        p.AddComponent<CapsuleCollider>();
        var c = p.AddComponent<PlayerController1>();
        c.dashBotton = KeyCode.Space;
        c.whatIsGround = 1 << GroundLayer;
        var w = p.AddComponent<Weapons>();
        w.bowForce = 20;
        (w.swordButton, w.bowButton, w.shieldButton) = (KeyCode.Mouse0, KeyCode.Mouse1, KeyCode.Q);
        // The nested calls run from the inside out: make a child 1 ahead on local z, give it a 0.4
        // by 0.4 by 1.2 trigger box, then hide it.
        w.sword = Hidden(Box(Make("Sword", 0, 0, 1, p.transform, "Sword"), 0.4f, 0.4f, 1.2f));
        w.bow = Hidden(Make("Bow", 0, 0, 0.6f, p.transform));
        // The spawn is parented to the bow, not the player, so it ends up 0.6 + 0.6 = 1.2 ahead of
        // the player's centre.
        w.spawn = Make("ArrowSpawn", 0, 0, 0.6f, w.bow.transform).transform;
        w.shield = Hidden(Box(Make("Shield", 0, 0, 0.8f, p.transform, "Shield"), 1, 1.5f, 0.3f));
        w.arrowObj = Arrow();
        w.canSword = w.canBow = w.canShield = true;
        var t = p.AddComponent<TextBox>();
        // The hidden bubble floats 2.5 above the player. Its Text is the one whose text Program's
        // status line reads.
        t.textBox = Hidden(Make("Bubble", 0, 2.5f, 0, p.transform));
        t.sofiDialoge = t.textBox.AddComponent<Text>();
        t.textLifeTime = 1;
        // The whole hierarchy is marked as a prefab, so the returned player is a template rather
        // than a scene object.
        return Engine.Prefab(p);
    }

    public static Rigidbody Arrow()
    {
        // The arrow is a 0.2 by 0.2 by 0.8 trigger box. The Rigidbody is added after the prefab is
        // marked and is what gets returned and stored as the weapon's arrowObj.
        var a = Box(Make("Arrow", 0, 0, 0, tag: "Arrow"), 0.2f, 0.2f, 0.8f);
        a.AddComponent<Arrow>().arrowLifeTime = 2;
        Engine.Prefab(a);
        return a.AddComponent<Rigidbody>();
    }

    /// <summary>
    /// Each call makes a new prefab, so the target and the turret each get their own Splinters
    /// prefab.
    /// </summary>
    public static GameObject Effect(string name)
    {
        var e = Make(name, 0, 0, 0);
        var p = e.AddComponent<Particles>();
        p.lifeTime = 0.5f;
        p.speedRotation = 10;
        return Engine.Prefab(e);
    }

    public static GameObject Ground()
    {
        // A solid 100 by 1 by 100 box centred at y -0.5: its top is at y 0, and it covers x and z
        // from -50 to 50.
        var g = Box(Make("Ground", 0, -0.5f, 0, tag: "Ground"), 100, 1, 100, false);
        g.layer = GroundLayer;
        return g;
    }

    // Looks straight down: the mouse at x,y points at the ground x right and y ahead of the camera.
    public static Camera MainCamera()
    {
        var c = Make("Camera", 0, 15, 0);
        c.transform.rotation = Quaternion.Euler(90, 0, 0);
        var f = c.AddComponent<CameraFollow>();
        f.offset = new Vector3(0, 14, 0);
        f.smoothSpeed = 0.125f;
        return c.AddComponent<Camera>();
    }

    public static HUD Hud()
    {
        var h = Make("HUD", 0, 0, 0).AddComponent<HUD>();
        h.health = Make("Health", 0, 0, 0, h.transform).AddComponent<Slider>();
        h.fillHP = Make("Fill", 0, 0, 0, h.health.transform).AddComponent<Image>();
        // Red at 0 blends to green at 1, so halfway gives (0.5, 0.5, 0).
        h.gradientHP = new Gradient { colorKeys = new[] { new GradientColorKey(new Color(1, 0, 0), 0), new GradientColorKey(new Color(0, 1, 0), 1) } };
        return h;
    }

    // The pause menu, with Menu's Exit as its exit button.
    public static Pause PauseMenu()
    {
        var g = Make("Pause", 0, 0, 0);
        g.AddComponent<Menu>();
        var p = g.AddComponent<Pause>();
        p.pauseButton = KeyCode.P;
        p.pauseMenuUI = Hidden(Make("PauseMenu", 0, 0, 0, p.transform));
        return p;
    }

    public static FollowMe Shadow(GameObject player)
    {
        // The shadow starts at y 0.01, just above the ground. The offset of -0.99 from a player at
        // y 1 gives the same 0.01.
        Make("Shadow", 0, 0.01f, 0, tag: "Shadow");
        var f = player.AddComponent<FollowMe>();
        f.tag = "Shadow";
        f.offset = new Vector3(0, -0.99f, 0);
        return f;
    }

    public static Coin Coin(float x, float z)
    {
        // A trigger sphere of radius 0.5 at height 1 with get set to 0.5. Key and BossKey below
        // are built the same way.
        var c = Sphere(Make("Coin", x, 1, z), 0.5f).AddComponent<Coin>();
        c.get = 0.5f;
        return c;
    }

    public static Key Key(float x, float z)
    {
        var k = Sphere(Make("Key", x, 1, z), 0.5f).AddComponent<Key>();
        k.get = 0.5f;
        return k;
    }

    public static BossKey BossKey(float x, float z)
    {
        var k = Sphere(Make("BossKey", x, 1, z), 0.5f).AddComponent<BossKey>();
        k.get = 0.5f;
        return k;
    }

    // The door, a dummy to hit twice with the sword and a target to hit once with an arrow.
    public static TutorialDoor TutorialDoor(float x, float z)
    {
        // The door is a 4 by 2 by 2 trigger, with its halves at local x -1 and 1.
        var d = Box(Make("TutorialDoor", x, 1, z), 4, 2, 2);
        var door = d.AddComponent<TutorialDoor>();
        door.doorR = Make("DoorR", 1, 0, 0, d.transform);
        door.doorL = Make("DoorL", -1, 0, 0, d.transform);
        (door.dummyGoalHits, door.dianaGoalHits) = (2, 1);
        // The dummy and the target are solid boxes placed in world space relative to the door. For
        // the level's (-2, 12), the dummy lands at (-5, 1, 8) and the target at (-10, 1, 12), and
        // both refer back to the door object.
        var dummy = Box(Make("Dummy", x - 3, 1, z - 4), 1, 2, 1, false).AddComponent<Dummy>();
        dummy.door = d;
        dummy.strawSpawn = Make("StrawSpawn", 0, 1, 0, dummy.transform).transform;
        dummy.straw = Effect("Straw");
        var target = Box(Make("Target", x - 8, 1, z), 1, 2, 1, false).AddComponent<Dianna>();
        target.door = d;
        target.splinters = Effect("Splinters");
        return door;
    }

    public static BoosDoor BossDoor(float x, float z)
    {
        var d = Box(Make("BossDoor", x, 1, z), 4, 2, 2);
        var door = d.AddComponent<BoosDoor>();
        door.doorR = Make("DoorR", 1, 0, 0, d.transform);
        door.doorL = Make("DoorL", -1, 0, 0, d.transform);
        door.ivy = Make("Ivy", 0, 0, -1, d.transform);
        door.sparks = Effect("Sparks");
        return door;
    }

    public static MovingPlatform MovingPlatform(float x, float z) => Box(Make("Platform", x, 0, z), 3, 1, 3).AddComponent<MovingPlatform>();

    public static KillBox KillBox()
    {
        // A 4 by 1 by 4 trigger at y -10, with killBoxPosition set to the same height.
        var k = Box(Make("KillBox", 0, -10, 0), 4, 1, 4).AddComponent<KillBox>();
        k.killBoxPosition = -10;
        return k;
    }

    public static ChangeScene ChangeScene(float x, float z)
    {
        var c = Box(Make("ChangeScene", x, 1, z), 2, 2, 2).AddComponent<ChangeScene>();
        // Scene treats any index other than 0, including 2, as the level.
        c.lvl = 2;
        return c;
    }

    // The enemy stands under its point01, since it removes point01's object when it dies.
    public static Enemy Enemy(int type, float x, float z)
    {
        // For Enemy(1, 16, 0), point01 is at (16, 1, 0) and point02 at (20, 1, 0), and the enemy's
        // zero local position puts it on point01.
        var p1 = Make("Point01", x, 1, z);
        var e = Make("Enemy", 0, 0, 0, p1.transform, "Enemy");
        e.AddComponent<NavMeshAgent>();
        e.AddComponent<Rigidbody>().isKinematic = true;
        e.AddComponent<CapsuleCollider>().isTrigger = true;
        var enemy = e.AddComponent<Enemy>();
        enemy.enemyType = type;
        enemy.point01 = p1.transform;
        enemy.point02 = Make("Point02", x + 4, 1, z).transform;
        enemy.objective = 1 << PlayerLayer;
        enemy.furr = Effect("Fur");
        enemy.cheese = Hidden(Make("Cheese", 0, 1.5f, 0, e.transform));
        return enemy;
    }

    // A range of radius 4; the head fires bullets from its spawn.
    public static Turret Turret(float x, float z)
    {
        var t = Sphere(Make("Turret", x, 1, z), 4);
        var turret = t.AddComponent<Turret>();
        // Refers back to the object that carries this component and the radius 4 sphere.
        turret.turret = t;
        turret.force = 10;
        turret.splinters = Effect("Splinters");
        turret.turretHead = Make("Head", 0, 0, 0, t.transform);
        // A child of the head, 0.8 along the head's local z, so it turns with the head.
        turret.spawn = Make("BulletSpawn", 0, 0, 0.8f, turret.turretHead.transform).transform;
        turret.bulletObj = Bullet();
        return turret;
    }

    public static Rigidbody Bullet()
    {
        // A trigger sphere of radius 0.1. As with Arrow, the Rigidbody is added after the prefab
        // is marked and is returned for bulletObj.
        var b = Sphere(Make("Bullet", 0, 0, 0, tag: "Bullet"), 0.1f);
        b.AddComponent<Bullet>().bulletLifeTime = 3;
        Engine.Prefab(b);
        return b.AddComponent<Rigidbody>();
    }
}
