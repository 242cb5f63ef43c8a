// Lays out the example's pieces and plays frames through the engine stand-in.
global using Xunit;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected Play()
    {
        Engine.Clear();
        Engine.SceneLoaded = Layout.Scene;
    }

    protected static GameManager Gm => GameManager.Instance;
    protected static GameObject Player => GameManager.Instance.player;
    protected static UnityEngine.UI.Text Bubble => Player.GetComponent<TextBox>().sofiDialoge;

    protected static void Frames(int n, params KeyCode[] held)
    {
        for (int i = 0; i < n; i++) Engine.Frame(held);
    }

    // Presses the key on a frame of 0.005 s, which has no physics step, and plays on to the next step.
    protected static void PressBetweenSteps(KeyCode key)
    {
        Time.captureDeltaTime = 0.005f;
        Frames(1, key);
        Frames(3);
        Time.captureDeltaTime = 0;
    }

    // The core of the level, played until the player stands and its scripts have started.
    protected static GameManager Core()
    {
        var m = Layout.Core();
        Frames(2);
        return m;
    }

    protected static void Near(float expected, float actual) => Assert.Equal(expected, actual, 0.01f);
    protected static void Near(Vector3 expected, Vector3 actual) => Assert.Equal(expected.ToString(), actual.ToString());
}
