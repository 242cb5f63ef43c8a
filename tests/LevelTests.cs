/*
 * Plays the level's pieces around the player from Core: a scene change by walking, a coin, the
 * tutorial door with its key and training goals, the boss door with its key and ivy, a moving
 * platform and the kill box. Interactions are E presses and sword swings, and results are read
 * from GameManager flags, the speech bubble and door colliders.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using static UnityEngine.KeyCode;

public class LevelTests : Play
{
    [Fact]
    public void SceneChangeLoadsTheLevelKeepingGameManagerAndHp()
    {
        Layout.Scene(1);
        Frames(2);
        var (gm, old, coin) = (Gm, Player, Object.FindObjectOfType<Coin>());
        Gm.currentHP = 70;
        // Walking to z -14 in scene 1 leads to build index 2; the manager and its HP of 70 survive
        // while the old player and the coin are destroyed.
        Player.transform.position = new Vector3(0, 1, -14);
        Frames(3);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.True(old == null && coin == null);
        Assert.Same(gm, GameManager.Instance);
        Assert.Equal(70, Gm.currentHP);
        Near(new Vector3(0, 1, 0), Player.transform.position);
    }

    [Fact]
    public void CoinCountsOnceThenRisesSpinsShrinksAndGoes()
    {
        Core();
        var coin = Layout.Coin(0, 0.5f);
        Frames(2);
        Assert.Equal(1, Gm.coins);
        Assert.Same(Player.transform, coin.transform.parent);
        Assert.True(coin.transform.localPosition.y > 0.7f && coin.transform.localScale.x < 1);
        Assert.True(coin.transform.localRotation.eulerAngles.y > 0);
        // The coin's animation ends within thirty frames without counting it again.
        Frames(30);
        Assert.True(coin == null);
        Assert.Equal(1, Gm.coins);
    }

    [Fact]
    public void KeyDummyAndTargetOpenTheTutorialDoor()
    {
        Core();
        var key = Layout.Key(0, 0.5f);
        var door = Layout.TutorialDoor(3, 4);
        Frames(1);
        PressBetweenSteps(E);
        Assert.True(Gm.key);
        // Two swings clear the dummy goal, as two Hit("Dummy") calls do in the next test.
        for (int i = 0; i < 2; i++)
        {
            Frames(1, Mouse0);
            Frames(1);
        }
        Assert.Equal(0, door.dummyGoalHits);
        Assert.NotNull(Object.FindObjectOfType<Particles>());
        // The arrow strikes the target at (-5, 1, 4), sticks as kinematic and clears the target
        // goal's last hit.
        var arrow = Object.Instantiate(Layout.Arrow(), new Vector3(-5, 1, 4), Quaternion.identity);
        Frames(1);
        Assert.True(arrow.isKinematic);
        Assert.Equal(0, door.dianaGoalHits);
        Player.transform.position = new Vector3(3, 1, 4);
        Frames(1);
        PressBetweenSteps(E);
        Assert.True(door.open && !Gm.key && !door.GetComponent<BoxCollider>().enabled);
        Frames(40);
        Assert.InRange(door.doorL.transform.rotation.eulerAngles.y, 85, 95);
    }

    [Fact]
    public void TutorialDoorAsksForTheKeyThenForTraining()
    {
        Core();
        var door = Layout.TutorialDoor(0, 0);
        Frames(1);
        // Without the key, E held at the door makes the player ask for it.
        Frames(2, E);
        Assert.Equal("Where's\nmy\nkey?", Bubble.text);
        Gm.key = true;
        door.Hit("Dummy");
        door.Hit("Dummy");
        Frames(1);
        Frames(2, E);
        // Two dummy hits clear that goal but the target's hit is still owed, so the door stays
        // shut.
        Assert.Equal((0, 1), (door.dummyGoalHits, door.dianaGoalHits));
        Assert.Equal("I need\nto train\nmore", Bubble.text);
        Assert.False(door.open);
    }

    [Fact]
    public void BossKeyOpensTheBossDoorAndItsColliderGoesOnceTheIvyIsCut()
    {
        Core();
        var door = Layout.BossDoor(0, 1.4f);
        var key = Layout.BossKey(5, 0);
        Frames(1);
        Frames(2, E);
        Assert.Equal("I need \n the \n key", Bubble.text);
        Frames(1, Mouse0);
        // The swing cuts the ivy, but the door holds: the bubble complains and the player is
        // pushed back 0.2 along z.
        Frames(2);
        Assert.False(door.ivy.activeSelf);
        Assert.Equal("Can't \n Breake \n this!", Bubble.text);
        Near(new Vector3(0, 1, -0.2f), Player.transform.position);
        Assert.NotNull(Object.FindObjectOfType<Particles>());
        Assert.True(door.GetComponent<BoxCollider>().enabled);
        Player.transform.position = new Vector3(5, 1, 0);
        Frames(1);
        PressBetweenSteps(E);
        Assert.True(Gm.bossKey);
        Assert.Same(Player.transform, key.transform.parent);
        Player.transform.position = Vector3.zero;
        Frames(1);
        PressBetweenSteps(E);
        Frames(1);
        // With the ivy cut, using the boss key also turns off the door's collider; with the ivy
        // standing it stays on, as the next test shows.
        Assert.False(Gm.bossKey || door.GetComponent<BoxCollider>().enabled);
        Frames(90);
        Assert.InRange(door.doorL.transform.rotation.eulerAngles.y, 80, 90);
    }

    [Fact]
    public void BossDoorOpenedWithItsIvyStandingKeepsItsCollider()
    {
        Core();
        var door = Layout.BossDoor(0, 1.4f);
        Gm.bossKey = true;
        Frames(1);
        Frames(3, E);
        Assert.False(Gm.bossKey);
        Assert.True(door.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void PlatformSpinsAndCarriesThePlayerUntilItLeaves()
    {
        Core();
        var platform = Layout.MovingPlatform(1.5f, 0);
        Frames(90);
        Assert.Same(platform.transform, Player.transform.parent);
        // A quarter turn about the vertical axis carries the player's offset of -1.5 along x from
        // the platform to +1.5 along z, giving (1.5, 1, 1.5).
        Near(new Vector3(1.5f, 1, 1.5f), Player.transform.position);
        Player.transform.position = new Vector3(9, 1, 9);
        Frames(1);
        Assert.Null(Player.transform.parent);
    }

    [Fact]
    public void KillBoxStaysUnderThePlayerAndItsTouchRespawnsIt()
    {
        Core();
        var box = Layout.KillBox();
        var old = Player;
        Player.transform.position = new Vector3(4, 1, 3);
        Frames(1);
        // The box keeps the player's x and z but stays at y -10.
        Near(new Vector3(4, -10, 3), box.transform.position);
        Player.transform.position = new Vector3(4, -9.5f, 3);
        // Touching the box at y -9.5 kills the player, who respawns at (0, 1, 0) with full HP.
        Frames(2);
        Assert.True(old == null);
        Assert.Equal(100, Gm.currentHP);
        Near(new Vector3(0, 1, 0), Player.transform.position);
    }
}
