/*
 * Plays the player's controls over whole frames: walking and facing the mouse, the dash, the
 * CharacterController variant with gravity, the sword, bow and shield with their locks and
 * cooldowns, and arrows, the speech bubble and effects. Keys are passed to Frames for each frame,
 * so a key listed in one call and not the next counts as released.
 */
using UnityEngine;
using static UnityEngine.KeyCode;

public class PlayerTests : Play
{
    static Weapons Weapons => Player.GetComponent<Weapons>();
    static float Facing => Player.transform.rotation.eulerAngles.y;

    [Fact]
    public void WalksAtItsSpeedAndFacesTheMouseButNotWhilePaused()
    {
        Core();
        Input.mousePosition = new Vector3(5, 0, 0);
        Frames(11, D);
        Near(new Vector3(1, 1, 0), Player.transform.position);
        Near(90, Facing);
        Gm.pause = true;
        // While paused, the facing stays at 90 though the mouse has moved.
        Input.mousePosition = new Vector3(0, -5, 0);
        Frames(5);
        Near(90, Facing);
    }

    [Fact]
    public void DashPushesAlongTheMoveOrForwardOncePerCooldown()
    {
        Core();
        // Fifty frames let the dash cooldown run out; the second dash waits another 50.
        Frames(50);
        Frames(3, W, Space);
        Near(new Vector3(0, 1, 0.7f), Player.transform.position);
        Input.mousePosition = new Vector3(5, 0, 0);
        Frames(50);
        // With no move key held, the dash follows the facing the mouse turned toward +x.
        Frames(3, Space);
        Near(new Vector3(0.5f, 1, 0.8f), Player.transform.position);
    }

    [Fact]
    public void CharacterControllerPlayerMovesAlongItsFacingAndFallsUntilGrounded()
    {
        Layout.Ground();
        Layout.MainCamera();
        // A player built by hand without Core: GroundCheck sits 1 below, and only GroundLayer
        // counts as ground.
        var p = new GameObject("PlayerM");
        p.transform.position = new Vector3(0, 3, 0);
        p.AddComponent<CharacterController>();
        var check = new GameObject("GroundCheck").transform;
        check.parent = p.transform;
        check.localPosition = new Vector3(0, -1, 0);
        var m = p.AddComponent<PlayerM>();
        (m.velocidadMovimiento, m.checkRadius, m.whatIsGround) = (5, 0.3f, 1 << Layout.GroundLayer);
        Input.mousePosition = new Vector3(5, 0, 0);
        // W moves along the facing, turned to +x by the mouse, not along world z.
        Frames(10, W);
        Near(1, p.transform.position.x);
        Near(90, p.transform.rotation.eulerAngles.y);
        Assert.True(p.transform.position.y < 3);
        Frames(30, W);
        float y = p.transform.position.y;
        Frames(1, W);
        // Once grounded, each 0.02 s frame moves y by floater plus one frame of gravedad, times
        // the frame time.
        Near((m.floater + m.gravedad * 0.02f) * 0.02f, p.transform.position.y - y);
    }

    [Fact]
    public void SwordShowsWhileHeldAndHidesOnRelease()
    {
        Core();
        Frames(1, Mouse0);
        Assert.True(Weapons.sword.activeSelf);
        Frames(1);
        Assert.False(Weapons.sword.activeSelf);
        Assert.True(Weapons.canBow);
    }

    [Fact]
    public void SwordBowAndShieldLockEachOtherWhileHeld()
    {
        Core();
        // Sixty frames clear every cooldown; in each block the weapon pressed first holds, and the
        // two added on the next frame stay hidden.
        Frames(60);
        Frames(1, Mouse0);
        Frames(1, Mouse0, Mouse1, Q);
        Assert.False(Weapons.bow.activeSelf || Weapons.shield.activeSelf);
        Frames(1);
        Frames(1, Mouse1);
        Frames(1, Mouse1, Mouse0, Q);
        Assert.False(Weapons.sword.activeSelf || Weapons.shield.activeSelf);
        Frames(1);
        Frames(1, Q);
        Frames(1, Q, Mouse0, Mouse1);
        Assert.False(Weapons.sword.activeSelf || Weapons.bow.activeSelf);
        Assert.True(Weapons.shield.activeSelf);
    }

    [Fact]
    public void FullBowChargeSaysRedyAndReleaseFiresAnArrowFromTheSpawn()
    {
        Core();
        Frames(25, Mouse1);
        // Twenty-five frames of Mouse1 reach full charge, and walking slows to playerBowSpeed
        // meanwhile.
        Assert.Equal(("Redy!", 240), (Bubble.text, Bubble.fontSize));
        Assert.Equal(Gm.playerBowSpeed, Gm.currentPlayerSpeed);
        Frames(1);
        var arrow = Object.FindObjectOfType<Arrow>();
        Near(Weapons.spawn.position, arrow.transform.position);
        Frames(1);
        // The arrow moves 0.4 along the spawn's forward in its first frame.
        Near(Weapons.spawn.position + Weapons.spawn.forward * 0.4f, arrow.transform.position);
        Assert.Equal(Gm.playerSpeed, Gm.currentPlayerSpeed);
    }

    [Fact]
    public void EarlyBowReleaseSaysPatienceAndFiresNothing()
    {
        Core();
        // Twenty frames fall short of the 25 needed for full charge.
        Frames(20, Mouse1);
        Frames(1);
        Assert.Equal("Patience", Bubble.text);
        Assert.Null(Object.FindObjectOfType<Arrow>());
        Assert.Equal(Gm.playerSpeed, Gm.currentPlayerSpeed);
    }

    [Fact]
    public void ShieldWaitsItsCooldownAndAPerfectBlockRestartsIt()
    {
        Core();
        // Ten frames after Core the shield is still on cooldown; 40 more clear it.
        Frames(10, Q);
        Assert.False(Weapons.shield.activeSelf);
        Frames(40);
        Frames(15, Q);
        Assert.True(Weapons.shield.activeSelf);
        Assert.Equal(Gm.playerShieldSpeed, Gm.currentPlayerSpeed);
        var enemy = new GameObject { tag = "Enemy" };
        enemy.AddComponent<SphereCollider>().isTrigger = true;
        // An Enemy-tagged trigger on the player makes a perfect block, which drops the shield and
        // restarts its cooldown; 45 frames later it rises again.
        enemy.transform.position = Player.transform.position;
        Frames(1, Q);
        Frames(10, Q);
        Assert.False(Weapons.shield.activeSelf);
        Frames(45, Q);
        Assert.True(Weapons.shield.activeSelf);
        Frames(1);
        Assert.False(Weapons.shield.activeSelf);
        Assert.Equal(Gm.playerSpeed, Gm.currentPlayerSpeed);
    }

    [Fact]
    public void ArrowSpinsAndGoesAfterItsLifetimeOrOnGround()
    {
        Core();
        var arrow = Object.Instantiate(Layout.Arrow(), new Vector3(0, 5, 0), Quaternion.identity);
        Frames(1);
        Near(2, arrow.transform.rotation.eulerAngles.z);
        // The arrow lives more than 96 frames and fewer than 106; at the origin it meets ground in
        // its first frame.
        Frames(95);
        Assert.False(arrow == null);
        Frames(10);
        Assert.True(arrow == null);
        arrow = Object.Instantiate(Layout.Arrow(), Vector3.zero, Quaternion.identity);
        Frames(1);
        Assert.True(arrow == null);
    }

    [Fact]
    public void SayShowsTheBubbleWithItsTextAndSizeForItsTimeFacingTheCamera()
    {
        Core();
        var box = Player.GetComponent<TextBox>();
        Assert.True(box.textBox.activeSelf);
        Frames(50);
        Assert.False(box.textBox.activeSelf);
        box.Say("Hi", 99, 0.5f);
        Assert.Equal(("Hi", 99), (Bubble.text, Bubble.fontSize));
        // Say for 0.5 s keeps the bubble up through 24 frames and hides it by the 26th, about 25
        // frames of 0.02 s.
        Frames(24);
        Assert.True(box.textBox.activeSelf);
        Near(Object.FindObjectOfType<Camera>().transform.forward, box.textBox.transform.forward);
        Frames(2);
        Assert.False(box.textBox.activeSelf);
    }

    [Fact]
    public void EffectSpinsAndGoesAfterItsLifetime()
    {
        var effect = Object.Instantiate(Layout.Effect("Fur"), Vector3.zero, Quaternion.identity);
        // Without Core, the effect spins 10 degrees a frame and lives between 21 and 31 frames.
        Frames(1);
        Near(10, effect.transform.rotation.eulerAngles.y);
        Frames(20);
        Assert.False(effect == null);
        Frames(10);
        Assert.True(effect == null);
    }
}
