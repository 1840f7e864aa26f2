/*
 * Checks the main menu and the player's movement, look, aiming and gun swapping by sending input
 * commands and reading cameras, positions and component states. MenuTests starts on the menu.
 * PlayerTests starts already in play, because PlayTest's constructor clicks through the menu by
 * default.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class MenuTests : PlayTest
{
    /// <summary>
    /// Passing play as false leaves the menu camera live, so the test can click into play itself.
    /// </summary>
    public MenuTests() : base(play: false) { }

    [Fact]
    public void PlayThenEscapeBackToTheMenuThenQuit()
    {
        Assert.Equal("MenuCam", Scene.LiveCamera.name);
        Run("click MainMenu SwitchToMain");
        Assert.Equal("FaceCam", Scene.LiveCamera.name);
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.True(Scene.Player.GetComponent<InputManager>().enabled);

        Run("press escape");
        Assert.Equal("MenuCam", Scene.LiveCamera.name);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.False(Scene.Player.GetComponent<InputManager>().enabled);
        // Leaving play also deactivates the AKM.
        Assert.False(Scene.AKM.activeSelf);

        Run("click MainMenu QuitGame");
        Assert.True(EngineHost.QuitRequested);
    }
}

public class PlayerTests : PlayTest
{
    Vector3 Position => Scene.Player.transform.position;

    [Fact]
    public void WalksAndJumpsFromTheGround()
    {
        // Half a second of holding w carries the player about 2.6 units along +z, roughly five
        // units a second. Holding a moves the player the same distance along -x.
        Run("hold w", "wait 0.5", "release w");
        Assert.InRange(Position.z, 2.4f, 2.8f);
        Run("hold a", "wait 0.5", "release a");
        Assert.InRange(Position.x, -2.8f, -2.4f);

        // The jump rises above 2, and two more seconds bring the player back to rest at a height
        // of 1.
        Run("press space", "wait 0.3");
        Assert.True(Position.y > 2);
        Run("wait 2");
        Assert.Equal(1f, Position.y, 3);
    }

    [Fact]
    public void NoJumpInTheAir()
    {
        Run("press space", "wait 0.5");
        float before = Position.y;
        Run("press space");
        // Still rising at about 4 units a second, not thrown up again at 9.
        Assert.InRange(Position.y - before, 0.1f, 0.25f);
    }

    [Fact]
    public void MouseTurnsTheHeadingAndPitchStopsAt80()
    {
        // A horizontal look of 100 turns the heading 20 degrees, read as atan2 of the forward
        // vector's x over z.
        Run("look 100 0");
        Vector3 heading = Scene.Player.transform.forward;
        Assert.Equal(20, System.Math.Atan2(heading.x, heading.z) * 180 / System.Math.PI, 1);
        // A huge vertical look clamps the face camera's pitch at 80 degrees, so its forward vector
        // points down by sin 80.
        Run("look 0 -10000");
        Assert.Equal(-Mathf.Sin(80 * System.MathF.PI / 180), Scene.FaceCam.transform.forward.y, 3);
    }

    [Fact]
    public void AimingMakesTheGunCameraLiveAndSlowsTheLook()
    {
        var look = Scene.Player.GetComponent<PlayerLook>();
        Run("hold rightButton");
        Assert.Equal("AKM ADS Cam", Scene.LiveCamera.name);
        // Aiming drops the x sensitivity to 2, and after release the y sensitivity reads 10.
        Assert.Equal(2, look.xSensitivity);
        Run("release rightButton");
        Assert.Equal("FaceCam", Scene.LiveCamera.name);
        Assert.Equal(10, look.ySensitivity);
    }

    [Fact]
    public void SwapsHolsterTheGunInHandAndDrawTheChosenOne()
    {
        Run("press 2", "wait 0.5");
        // The drawn gun becomes GunAnch's first child, and the holstered one is reparented under
        // BackHolder with its fire script off. Holstering the KS also turns its Animator off.
        Assert.Same(Scene.KS.transform, Scene.GunAnch.transform.GetChild(0));
        Assert.Equal("BackHolder", Scene.AKM.transform.parent.name);
        Assert.False(Scene.AKM.GetComponent<FireNEWakm>().enabled);
        Assert.True(Scene.KS.GetComponent<FireNEWks>().enabled);

        Run("press 3", "wait 0.5");
        Assert.Same(Scene.Makarov.transform, Scene.GunAnch.transform.GetChild(0));
        Assert.Equal("BackHolder", Scene.KS.transform.parent.name);
        Assert.False(Scene.KS.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void AimingDuringASwapKeepsTheFaceCameraLive()
    {
        // Holding aim while a swap runs sets ADSBuffer and keeps FaceCam live instead of the gun's
        // aim camera.
        Run("hold rightButton", "press 2", "wait 0.1");
        Assert.True(Scene.Player.GetComponent<Camswap>().ADSBuffer);
        Assert.Equal("FaceCam", Scene.LiveCamera.name);
    }
}
