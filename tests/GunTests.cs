/*
 * Drives the three guns through key commands and checks the rounds, chamber, shots and casings
 * that result. Rounds reads the magazine seated in a gun, and Shots counts the FMOD one-shot log
 * lines for one gun's event path. Keys z, x and c load standard, hollow and AP rounds; v unloads,
 * f cocks, r reloads and the left button fires. Keys 2 and 3 switch to the KS and the Makarov, and
 * each switch is followed by half a second of waiting before any key for the new gun.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class GunTests : PlayTest
{
    /// <summary>
    /// The seated magazine is the first child of the gun's fifth child. Each magazine type is tried
    /// in turn, and the last lookup has no null check, so a slot holding none of the three fails
    /// here.
    /// </summary>
    List<GameObject> Rounds(GameObject gun) => gun.transform.GetChild(4).GetChild(0).GetComponent<MagAKM>()?.BulletList
        ?? gun.transform.GetChild(4).GetChild(0).GetComponent<MagMak>()?.BulletList
        ?? gun.transform.GetChild(4).GetChild(0).GetComponent<MagKS>().BulletList;

    int Shots(string gun) => Log.Split('\n').Count(l => l.StartsWith("[FMOD] event:/Guns/" + gun + " "));

    [Fact]
    public void LoadsRoundsAndUnloadsTheLast()
    {
        Run("press z", "press x", "press c");
        // Rounds are listed in loading order, so after z, x and c the AP round loaded last sits at
        // the end.
        Assert.Equal(new[] { "AKM (7.62×39mm)", "AKM (7.62×39mm) (Hollow)", "AKM (7.62×39mm) (AP)" }, Rounds(Scene.AKM).Select(r => r.name));
        // Unloading takes one round off, leaving two of the three.
        Run("press v");
        Assert.Equal(2, Rounds(Scene.AKM).Count);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void CockingChambersTheLastRoundLoaded()
    {
        // A standard round and then an AP round are loaded. Cocking takes in the last one, AP, and
        // leaves the standard round as the only one in the magazine.
        Run("press z", "press c", "press f");
        var fire = Scene.AKM.GetComponent<FireNEWakm>();
        Assert.Equal("AKM (7.62×39mm) (AP)", fire.ChamberShell.name);
        Assert.True(fire.Primed);
        Assert.Equal("AKM (7.62×39mm)", Rounds(Scene.AKM).Single().name);
    }

    [Fact]
    public void AkmFiresFourTimesASecondUntilEmptyThenNoAmmo()
    {
        // Three rounds are loaded and one is chambered. At four shots a second, half a second of
        // holding gives two shots.
        Run("press z", "press x", "press c", "press f", "hold leftButton", "wait 0.5");
        Assert.Equal(2, Shots("AKM"));
        // The third and last round fires within the next half second. The held trigger then finds
        // nothing chambered, which logs No Ammo at least once.
        Run("wait 0.5", "release leftButton");
        Assert.Equal(3, Shots("AKM"));
        string[] materials = Log.Split('\n').Where(l => l.StartsWith("Material")).ToArray();
        // Rounds fire last in, first out: AP, loaded last, fires first, and standard, loaded
        // first, fires last.
        Assert.Equal(new[] { "Material AP", "Material HP", "Material Standard" }, materials);
        Assert.Equal(1, Live("Casing (AP)(Clone)"));
        Assert.Equal(1, Live("Casing (HP)(Clone)"));
        Assert.Equal(1, Live("Casing(Clone)"));
        Assert.Equal(2, Live("MuzzleFlash(Clone)"));
        Assert.True(Logged("No Ammo") >= 1);
    }

    [Fact]
    public void PressingAgainWithinAQuarterSecondKeepsOneFireLoop()
    {
        // Six rounds are more than 0.7 seconds of holding can use, so ammunition does not limit
        // the count. Four shots pins that the quick re-press did not start a second loop beside
        // the first.
        for (int i = 0; i < 6; i++) Run("press z");
        Run("press f", "hold leftButton", "wait 0.1", "release leftButton", "hold leftButton", "wait 0.6");
        Assert.Equal(4, Shots("AKM"));
    }

    [Fact]
    public void MakarovFiresOnceAPress()
    {
        // z then x make the HP round the one chambered, and half a second of holding the Makarov's
        // trigger fires it once only.
        Run("press 3", "wait 0.5", "press z", "press x", "press f", "hold leftButton", "wait 0.5", "release leftButton");
        Assert.Equal(1, Shots("Makarov"));
        // A fresh press fires the standard round left in the magazine, after which nothing is
        // chambered.
        Run("press leftButton");
        Assert.Equal(2, Shots("Makarov"));
        Assert.Equal(new[] { "Material HP", "Material Standard" }, Log.Split('\n').Where(l => l.StartsWith("Material")));
        Assert.Null(Scene.Makarov.GetComponent<FireNEWmak>().ChamberShell);
        Assert.Equal(1, Live("Casing (HP)(Clone)"));
    }

    [Fact]
    public void KsFiresEightPelletsDownRangeAndPumpsTheNextShell()
    {
        // Two shells are loaded and one is pumped in. One trigger press spawns eight pellets, all
        // within about 26 degrees of +z.
        Run("press 2", "wait 0.5", "press z", "press z", "press f", "press leftButton");
        var pellets = EngineHost.Live<BulletScript>().ToList();
        Assert.Equal(8, pellets.Count);
        Assert.All(pellets, p => Assert.True(p.transform.forward.z > 0.9f));
        var fire = Scene.KS.GetComponent<FireNEWks>();
        // Firing leaves the shotgun unprimed, so the next press gives no shot until f pumps again.
        Assert.False(fire.Primed);

        Run("press leftButton");
        Assert.Equal(1, Shots("KS"));
        Run("press f", "press leftButton");
        // After the second pump and shot, both loaded shells are spent and the tube is empty.
        Assert.Equal(1, Live("Casing(Clone)"));
        Assert.Equal(2, Shots("KS"));
        Assert.Empty(Rounds(Scene.KS));
    }

    [Fact]
    public void ReloadTakesTheNextMagazineOrOneShell()
    {
        // Reloading the AKM seats Mags[1] in the magazine slot. On the KS, reloading adds a single
        // shell instead of swapping.
        Run("press r");
        Assert.Same(Scene.AKM.GetComponent<MagSwap>().Mags[1].transform, Scene.AKM.transform.GetChild(4).GetChild(0));
        Run("press 2", "wait 0.5", "press r");
        Assert.Single(Rounds(Scene.KS));
    }

    [Fact]
    public void MagazinesCycleInMagSwapsOrder()
    {
        GameObject[] mags = Scene.AKM.GetComponent<MagSwap>().Mags;
        // Starting from Mags[0], the seated index runs 1, 2, then wraps to 0 and on to 1.
        foreach (int next in new[] { 1, 2, 0, 1 })
        {
            Run("press r");
            Assert.Same(mags[next].transform, Scene.AKM.transform.GetChild(4).GetChild(0));
        }
    }

    [Fact]
    public void KsReloadStopsWhenTheTubeIsFull()
    {
        // Five reloads stop at four shells.
        Run("press 2", "wait 0.5", "press r", "press r", "press r", "press r", "press r");
        Assert.Equal(4, Rounds(Scene.KS).Count);
    }

    [Fact]
    public void LoadingStopsAtTheMagazineSizeAndKeysSkipMagazinesAwayFromTheGun()
    {
        Run("press 3", "wait 0.5");
        // Ten presses stop at eight, and the spare magazine stays empty because only the seated
        // one is loaded.
        for (int i = 0; i < 10; i++) Run("press z");
        Assert.Equal(8, Rounds(Scene.Makarov).Count);
        Assert.Empty(Scene.Makarov.GetComponent<MagSwap>().Mags[1].GetComponent<MagMak>().BulletList);

        // Holding r seats the empty spare before v is pressed, so the unload reaches only the
        // spare. The magazine that left the gun keeps its eight rounds.
        Run("hold r", "press v", "release r");
        Assert.Equal(8, Scene.Makarov.GetComponent<MagSwap>().Mags[0].GetComponent<MagMak>().BulletList.Count);
    }

    [Fact]
    public void FiringWithNothingChamberedSaysNoAmmoAndUnprimes()
    {
        // Primed is set by hand with an empty chamber. The trigger then logs No Ammo and clears
        // Primed.
        Scene.AKM.GetComponent<FireNEWakm>().Primed = true;
        Run("press leftButton");
        Assert.Equal(1, Logged("No Ammo"));
        Assert.False(Scene.AKM.GetComponent<FireNEWakm>().Primed);

        Run("press 3", "wait 0.5");
        Scene.Makarov.GetComponent<FireNEWmak>().Primed = true;
        Run("press leftButton");
        // The log is not cleared between guns, so the Makarov's line makes the count two.
        Assert.Equal(2, Logged("No Ammo"));
        Assert.False(Scene.Makarov.GetComponent<FireNEWmak>().Primed);
    }

    [Fact]
    public void ARoundWhoseNameMatchesNoTypeFiresNothing()
    {
        // Renaming the magazine's Bullet1 makes the rounds it loads carry that name, as the
        // chamber check below shows.
        Scene.AKM.GetComponent<MagSwap>().Mags[0].GetComponent<MagAKM>().Bullet1.name = "Blank";
        Run("press z", "press f", "press leftButton");
        Assert.Equal("Blank", Scene.AKM.GetComponent<FireNEWakm>().ChamberShell.name);

        Run("press 3", "wait 0.5");
        Scene.Makarov.GetComponent<MagSwap>().Mags[0].GetComponent<MagMak>().Bullet1.name = "Blank";
        Run("press v", "press z", "press f", "press leftButton");
        Assert.Equal("Blank", Scene.Makarov.GetComponent<FireNEWmak>().ChamberShell.name);

        Run("press 2", "wait 0.5");
        Scene.KS.GetComponent<FireNEWks>().MagKs.Bullet1.name = "Blank";
        Run("press v", "press z", "press f", "press leftButton");
        // The unmatched shell leaves the KS primed, unlike a real shot.
        Assert.True(Scene.KS.GetComponent<FireNEWks>().Primed);

        // None of the three attempts produced a one-shot sound line.
        Assert.DoesNotContain(Log.Split('\n'), l => l.StartsWith("[FMOD]"));
    }
}
