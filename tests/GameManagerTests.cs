/*
 * Checks that the first frame keeps only the first GameManager and puts a copy of its player
 * prefab at the Spawn object with full stats, and that death respawns the player there.
 */
using UnityEngine;

public class GameManagerTests : Play
{
    [Fact]
    public void FirstFramePutsACopyOfThePlayerAtSpawnWithFullStats()
    {
        var gm = Layout.Core();
        var second = Layout.Manager(Layout.Player());
        GameObject.FindGameObjectWithTag("Spawn").transform.position = new Vector3(3, 1, -2);
        Engine.Frame();
        Assert.Same(gm, GameManager.Instance);
        Assert.True(second == null);
        Assert.Same(GameObject.FindGameObjectWithTag("Player"), gm.player);
        Assert.NotSame(gm.playerPrefab, gm.player);
        Near(new Vector3(3, 1, -2), gm.player.transform.position);
        Assert.Equal(gm.maxHP, gm.currentHP);
        Assert.Equal(gm.playerSpeed, gm.currentPlayerSpeed);
    }

    [Fact]
    public void DeathRemovesThePlayerAndRespawnsItAtSpawnWithFullHp()
    {
        Core();
        var dead = Player;
        dead.transform.position = new Vector3(5, 1, 5);
        // HP below zero counts as death as well as zero does.
        Gm.currentHP = -3;
        Frames(2);
        Assert.True(dead == null);
        Assert.Equal(100, Gm.currentHP);
        Near(new Vector3(0, 1, 0), Player.transform.position);
    }
}
