/*
 * Checks the pause menu, the HP bar, the main menu, the following camera and FollowMe, each played
 * through whole frames with the player from Core or a loaded scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using static UnityEngine.KeyCode;

public class UiTests : Play
{
    [Fact]
    public void PauseStopsMovementAndTheBowUntilPressedAgainOrResumed()
    {
        Core();
        var pause = Layout.PauseMenu();
        Frames(1, W, P);
        Assert.True(pause.pauseMenuUI.activeSelf && Gm.pause);
        // With the time scale at 0, thirty frames of W and Mouse1 neither move the player nor
        // charge the bow.
        Assert.Equal(0, Time.timeScale);
        var at = Player.transform.position;
        Frames(30, W, Mouse1);
        Near(at, Player.transform.position);
        Assert.Equal(0, Player.GetComponent<Weapons>()._cDBowRate);
        Frames(1, W, P);
        Frames(5, W);
        Assert.False(pause.pauseMenuUI.activeSelf || Gm.pause);
        Assert.True(Player.transform.position.z > at.z);
        Frames(1, P);
        // After P pauses again, Resume restores the time scale to 1 and clears the pause flag.
        pause.Resume();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Gm.pause);
    }

    [Fact]
    public void HudFollowsHpInTheGradientColour()
    {
        Core();
        var hud = Layout.Hud();
        Frames(1);
        Assert.Equal((100f, 100f), (hud.health.maxValue, hud.health.value));
        Assert.Equal(new Color(0, 1, 0).ToString(), hud.fillHP.color.ToString());
        Gm.currentHP = 50;
        Frames(1);
        Assert.Equal(50, hud.health.value);
        // At half HP the fill is halfway, (0.5, 0.5, 0), against pure green at full.
        Assert.Equal(new Color(0.5f, 0.5f, 0).ToString(), hud.fillHP.color.ToString());
    }

    [Fact]
    public void MenuPlayLoadsTheLevelAndExitQuits()
    {
        Layout.Scene(0);
        Frames(1);
        bool quit = false;
        System.Action quits = () => quit = true;
        // Exit is observed through Application.quitting, with the handler removed before the
        // assertion.
        Application.quitting += quits;
        Object.FindObjectOfType<Menu>().Exit();
        Application.quitting -= quits;
        Assert.True(quit);
        Object.FindObjectOfType<Menu>().Play();
        Frames(3);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Player);
    }

    [Fact]
    public void CameraFindsThePlayerAndMovesTowardItPlusOffset()
    {
        Core();
        var cam = Object.FindObjectOfType<CameraFollow>();
        Player.transform.position = new Vector3(8, 1, 0);
        Frames(2);
        // Two frames after the player jumps to x 8, the camera has covered only part of the way,
        // at height 15.
        Near(new Vector3(1.875f, 15, 0), cam.transform.position);
        Gm.currentHP = 0;
        Frames(3);
        // After death the camera targets the respawned player.
        Assert.Same(Player.transform, cam.target);
    }

    [Fact]
    public void FollowMeKeepsItsTaggedObjectAtThePlayerOrWarns()
    {
        Layout.Shadow(Layout.Core().playerPrefab);
        Frames(3);
        Player.transform.position = new Vector3(3, 1, 4);
        Frames(1);
        Near(new Vector3(3, 0.01f, 4), GameObject.FindGameObjectWithTag("Shadow").transform.position);
        new GameObject().AddComponent<FollowMe>().tag = "None";
        var (log, console) = (new System.IO.StringWriter(), System.Console.Out);
        System.Console.SetOut(log);
        Frames(2);
        System.Console.SetOut(console);
        // A FollowMe whose tag matches no object writes this warning to the console.
        Assert.Contains("Plane with tag: None doesn't exists.", log.ToString());
    }
}
