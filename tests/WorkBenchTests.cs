/*
 * Drives the player into the work bench and through its cameras, gun browsing and part stripping.
 * Enter walks right into the bench's trigger and presses e, and most tests start from there. Bench
 * and Select reach the bench and browsing scripts.
 */
using UnityEngine;
using Xunit;

public class WorkBenchTests : PlayTest
{
    WorkBenchInteract Bench => Scene.WorkBench.GetComponent<WorkBenchInteract>();
    WeaponSelect Select => Scene.WeaponSelectRig.GetComponent<WeaponSelect>();

    /// <summary>
    /// Six tenths of a second walking right reaches the bench trigger; pressing e before that is
    /// ignored, as the last test shows.
    /// </summary>
    void Enter() => Run("hold d", "wait 0.6", "release d", "press e");

    [Fact]
    public void StripRepairAndReassembleAtTheBench()
    {
        // One AP shot costs the AKM barrel 2, taking it from 60 to 58.
        Run("press c", "press f", "press leftButton");
        Assert.Equal(58, Health(Scene.AKM));
        Enter();
        Assert.Equal("WorkBenchCam", Scene.LiveCamera.name);
        Assert.False(Scene.Player.GetComponent<PlayerMotor>().enabled);
        Run("press enter");
        Assert.Equal("AKM Bench Cam", Scene.LiveCamera.name);
        // With the AKM stripped, d and half a second of waiting restore barrel health to 60 and
        // move the bench barrel off the bench gun's height.
        Run("press d", "wait 0.5");
        Assert.Equal(60, Health(Scene.AKM));
        Assert.NotEqual(GameObject.Find("Bench AKM").transform.position.y, GameObject.Find("Bench AKM Barrel").transform.position.y);

        // Backspace and BackFunct put the barrel back level with the gun and return to the bench
        // camera. Pressing e then leaves, giving back FaceCam and movement and removing the bench
        // copy.
        Run("press backspace", "click WeaponSelect BackFunct");
        Assert.Equal(GameObject.Find("Bench AKM").transform.position.y, GameObject.Find("Bench AKM Barrel").transform.position.y);
        Assert.Equal("WorkBenchCam", Scene.LiveCamera.name);
        Run("press e");
        Assert.Equal("FaceCam", Scene.LiveCamera.name);
        Assert.True(Scene.Player.GetComponent<PlayerMotor>().enabled);
        Assert.Null(GameObject.Find("Bench AKM"));
    }

    [Fact]
    public void TheViewGlidesToTheBrowsedGun()
    {
        Enter();
        Run("press a", "wait 1.5");
        // After 1.5 seconds the rig's x has settled, to one decimal, at the browsed gun.
        Assert.Equal(3f, Scene.WeaponSelectRig.transform.position.x, 1);
        Run("press d", "press d", "wait 1.5");
        Assert.Equal(5f, Scene.WeaponSelectRig.transform.position.x, 1);
    }

    [Fact]
    public void BrowsingStaysInRangeAndStopsWhileAGunIsStripped()
    {
        Enter();
        // Gun browsing clamps at 1 and 3.
        Run("press a", "press a", "press a");
        Assert.Equal(1, Select.WeapNo);
        Run("press d", "press d", "press d", "press d");
        Assert.Equal(3, Select.WeapNo);
        // Once a gun is stripped, a no longer browses guns. Parts clamp at 3 on the Makarov and
        // between 1 and 4 on the AKM.
        Run("press enter", "press a");
        Assert.Equal(3, Select.WeapNo);
        for (int i = 0; i < 5; i++) Run("press d");
        Assert.Equal(3, Select.MakPartSelect.PartNo);
        Run("press backspace", "click WeaponSelect BackFunct", "press a", "press enter");
        for (int i = 0; i < 5; i++) Run("press d");
        Assert.Equal(4, Select.AKMPartSelect.PartNo);
        for (int i = 0; i < 5; i++) Run("press a");
        Assert.Equal(1, Select.AKMPartSelect.PartNo);
    }

    [Fact]
    public void EnteringNeedsTheTriggerButLeavingWorksFromAnywhere()
    {
        // Outside the trigger, e does nothing; once inside, leaving ignores InTrigger.
        Run("press e");
        Assert.False(Bench.InWorkBench);
        Enter();
        Assert.True(Bench.InWorkBench);
        Bench.InTrigger = false;
        Run("press e");
        Assert.False(Bench.InWorkBench);
    }
}
