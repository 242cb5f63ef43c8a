/*
 * Plays enemies and turrets through whole frames against the player that Core lays out. It checks
 * type stats, patrol and chase, touch damage with knockback and stun, sword, arrow and shield
 * hits, turret fire and bullets. Each test reads its outcome from the GameManager's HP, the speech
 * bubble, the agent's speed and whether objects are destroyed.
 */
using UnityEngine;
using UnityEngine.AI;
using static UnityEngine.KeyCode;

public class EnemyTests : Play
{
    [Fact]
    public void EnemiesTakeTheirTypeStatsAndPatrolBetweenTheirPoints()
    {
        Core();
        var e = new[] { Layout.Enemy(1, 20, 0), Layout.Enemy(2, 20, 10), Layout.Enemy(3, 20, 20) };
        // Only this enemy gets a stopping distance, and the stub agent stands once within it, so
        // it halts short of each patrol point.
        e[0].GetComponent<NavMeshAgent>().stoppingDistance = 0.5f;
        Frames(10);
        // Type 1's damage of 10 is what the touch test takes from the player's 100 HP.
        Assert.Equal((30f, 10f, 3f), (e[0].currentHp, e[0].currentDamage, e[0].defSpeed));
        Assert.Equal((50f, 15f, 2f), (e[1].currentHp, e[1].currentDamage, e[1].defSpeed));
        Assert.Equal((80f, 20f, 1.5f), (e[2].currentHp, e[2].currentDamage, e[2].defSpeed));
        Assert.Same(e[0].point02, e[0].target);
        Frames(70);
        Assert.Same(e[0].point01, e[0].target);
        Assert.InRange(e[0].transform.position.x, 21.5f, 23.5f);
    }

    [Fact]
    public void EnemyChasesThePlayerWithinVisionOnly()
    {
        Core();
        var e = Layout.Enemy(1, 9, 0);
        Frames(1);
        Assert.False(e.canAtk);
        // At x 2 the player is 7 units from the enemy at x 9, near enough to be chased.
        Player.transform.position = new Vector3(2, 1, 0);
        Frames(2);
        Assert.Same(Player.transform, e.target);
        Assert.True(e.transform.position.x < 9);
    }

    [Fact]
    public void TouchHurtsPushesAndStunsTheEnemyFor1Point5Seconds()
    {
        Core();
        var e = Layout.Enemy(1, 0.8f, 0);
        var agent = e.GetComponent<NavMeshAgent>();
        Frames(1);
        Assert.Equal(90, Gm.currentHP);
        Assert.Equal("Ouch!", Bubble.text);
        Assert.Equal(0, agent.speed);
        Assert.False(e.GetComponent<CapsuleCollider>().isTrigger);
        Frames(1);
        Near(-0.2f, Player.transform.position.x);
        // The stun outlasts 74 frames but not 76, which brackets 1.5 s at the 0.02 s frame the
        // PlayerM test reckons with; speed then returns to type 1's defSpeed of 3.
        Frames(72);
        Assert.Equal(0, agent.speed);
        Frames(2);
        Assert.Equal(3, agent.speed);
        Assert.True(e.GetComponent<CapsuleCollider>().isTrigger);
    }

    [Fact]
    public void SwordAndArrowsCostHpType3CatchesArrowsAndDeathTakesPoint01()
    {
        Core();
        var (rat, tank) = (Layout.Enemy(1, 0, 1.5f), Layout.Enemy(3, 30, 0));
        var point01 = rat.point01;
        Frames(1, Mouse0);
        Frames(1);
        // One swing, Mouse0 held for a frame and released the next, takes 10 of the rat's 30 HP.
        Assert.Equal(20, rat.currentHp);
        Assert.NotNull(Object.FindObjectOfType<Particles>());
        var a = Object.Instantiate(Layout.Arrow(), rat.transform.position, Quaternion.identity);
        var caught = Object.Instantiate(Layout.Arrow(), tank.transform.position, Quaternion.identity);
        Frames(1);
        Assert.Equal(0, rat.currentHp);
        // Destroyed objects compare equal to null, so this checks that the arrow, the dead rat and
        // its first patrol point are all gone.
        Assert.True(a == null && rat == null && point01 == null);
        Assert.Equal(80, tank.currentHp);
        // The type 3 enemy loses no HP; the arrow instead sticks to it as a kinematic child.
        Assert.Same(tank.transform, caught.transform.parent);
        Assert.True(caught.isKinematic);
    }

    [Fact]
    public void ShieldKnocksTheEnemyBackAndStunsIt()
    {
        Core();
        // Fifty frames let the shield's cooldown run out before Q is held.
        Frames(50);
        var e = Layout.Enemy(1, 0, 1.3f);
        Frames(6, Q);
        Assert.True(e.stunt && e.cheese.activeSelf);
        Assert.Equal(0, e.GetComponent<NavMeshAgent>().speed);
        Assert.True(e.transform.position.z > 1.3f);
    }

    [Fact]
    public void TurretFiresEveryFireRateWithinFireTimeAgainAfterRefreshAndOnlyInRange()
    {
        Core();
        var t = Layout.Turret(3, 0);
        Frames(100);
        // Three 5 HP bullets land within the first 100 frames while the head turns to yaw 270,
        // toward the player at lower x.
        Assert.Equal(85, Gm.currentHP);
        Near(270, t.turretHead.transform.rotation.eulerAngles.y);
        Frames(100);
        Assert.Equal(85, Gm.currentHP);
        Frames(40);
        Assert.Equal(80, Gm.currentHP);
        // At x -9 the player is 12 units from the turret, out of its range.
        Player.transform.position = new Vector3(-9, 1, 0);
        Frames(100);
        Assert.Equal(80, Gm.currentHP);
    }

    [Fact]
    public void BulletHurtsAndPushesThePlayerStopsOnGroundAndShieldAndExpires()
    {
        Core();
        var shield = new GameObject { tag = "Shield" };
        shield.AddComponent<BoxCollider>().transform.position = new Vector3(5, 5, 5);
        var bullets = new[] { new Vector3(0.5f, 1, 0), new Vector3(5, 0, 0), new Vector3(5, 5, 5), new Vector3(9, 5, 9) };
        var b = System.Array.ConvertAll(bullets, p => Object.Instantiate(Layout.Bullet(), p, Quaternion.identity));
        Frames(2);
        Assert.Equal(95, Gm.currentHP);
        Assert.Equal("Ouch!", Bubble.text);
        Near(-0.2f, Player.transform.position.x);
        // The bullets at the player, at ground height and inside the shield box are gone after two
        // frames; the one touching nothing lasts until it expires.
        Assert.True(b[0] == null && b[1] == null && b[2] == null && b[3] != null);
        Frames(150);
        Assert.True(b[3] == null);
    }

    [Fact]
    public void SwordAndArrowsCostTurretHpAndAtZeroItsHeadGoesAndItStops()
    {
        Core();
        var t = Layout.Turret(3, 0);
        Frames(1, Mouse0);
        Frames(1);
        Assert.Equal(30, t.currentHP);
        Assert.NotNull(Object.FindObjectOfType<Particles>());
        for (int i = 0; i < 2; i++) Object.Instantiate(Layout.Arrow(), new Vector3(3, 1, 0), Quaternion.identity);
        Frames(3);
        Assert.True(t.turretHead == null && !t.enabled && !t.GetComponent<SphereCollider>().enabled);
        // With the turret stopped, 100 frames cost no HP, where a live turret took 15.
        Frames(100);
        Assert.Equal(100, Gm.currentHP);
    }
}
