/*
 * Fires at the range's targets and checks impacts, part wear, jamming and the range's other
 * scripted objects. Velocity reads a target's Rigidbody, which a hit pushes along +z. Shots counts
 * every FMOD one-shot line, whatever the gun. Several tests set part health by hand before firing,
 * so that a single trigger pull shows the effect.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RangeTests : PlayTest
{
    Vector3 Velocity(int target) => Scene.Targets[target].GetComponent<Rigidbody>().velocity;
    int Shots => Log.Split('\n').Count(l => l.StartsWith("[FMOD]"));

    [Fact]
    public void BulletsHitTargetsAndApRoundsFlyOn()
    {
        // A standard round hits target 0 only: one spark, target 0 pushed down range and target 1
        // still. The bullet object is gone within 0.4 seconds.
        Run("press z", "press f", "press leftButton", "wait 0.4");
        Assert.Equal(1, Live("Sparks(Clone)"));
        Assert.True(Velocity(0).z > 0);
        Assert.Equal(Vector3.zero, Velocity(1));
        Assert.Equal(0, Live("Bullet(Clone)"));

        // An AP round adds two sparks and moves target 1 too, so it passes through the first
        // target into the second.
        Run("press c", "press f", "press leftButton", "wait 0.4");
        Assert.Equal(3, Live("Sparks(Clone)"));
        Assert.True(Velocity(1).z > 0);

        // The sparks are all gone two seconds later.
        Run("wait 2");
        Assert.Equal(0, Live("Sparks(Clone)"));
    }

    [Fact]
    public void ShotsWearThePartsUntilTheGunJams()
    {
        var wear = Scene.AKM.GetComponent<PartDegManager>();
        // Thirty AP rounds at 2 barrel health each take the AKM barrel from 60 to exactly 0 on the
        // last shot.
        for (int i = 0; i < 30; i++) Run("press c");
        // Thirty shots at four a second need about 7.5 seconds, so eight seconds of holding fires
        // them all.
        Run("press f", "hold leftButton", "wait 8", "release leftButton");
        Assert.Equal(30, Shots);
        Assert.True(wear.Jammed);
        Assert.Equal(0, wear.AvgDurability);

        // Once the gun is jammed, a freshly loaded and cocked round gives no further shot.
        Run("press z", "press f", "press leftButton");
        Assert.Equal(30, Shots);
    }

    [Fact]
    public void ApWearsTwiceAsMuchAsStandardAndHpHalf()
    {
        // Loaded as AP, HP, standard, the rounds fire in reverse. Standard costs 1, HP 0.5 and AP
        // 2, so the barrel drops from 60 to 56.5.
        Run("press c", "press x", "press z", "press f", "hold leftButton", "wait 0.6", "release leftButton");
        Assert.Equal(3, Shots);
        Assert.Equal(60 - 1 - 0.5f - 2, Health(Scene.AKM));
    }

    [Fact]
    public void AnyWornPartJamsTheGun()
    {
        // Zeroing one part other than the barrel jams the gun on the next trigger pull, before any
        // shot is logged.
        Scene.AKM.GetComponent<PartDegManager>().ReciverDeg.ReciverHealth = 0;
        Run("press z", "press f", "press leftButton");
        Assert.True(Scene.AKM.GetComponent<PartDegManager>().Jammed);
        Assert.Equal(0, Shots);

        Run("press 3", "wait 0.5");
        Scene.Makarov.GetComponent<PartDegManager>().MagDeg.MagHealth = 0;
        Run("press v", "press z", "press f", "press leftButton");
        Assert.True(Scene.Makarov.GetComponent<PartDegManager>().Jammed);
        Assert.Equal(0, Shots);
    }

    [Fact]
    public void AverageDurabilityCountsTheStockOnlyWhereThereIsOne()
    {
        Scene.AKM.GetComponent<PartDegManager>().BarrelDeg.BarrelHealth = 30;
        Scene.Makarov.GetComponent<PartDegManager>().BarrelDeg.BarrelHealth = 8;
        Run("wait 0.1");
        // Health 30 reads as 50 for the AKM barrel and 8 reads as 50 for the Makarov's, so each
        // barrel counts against its own full health. The expected values use integer division:
        // 350/4 gives 87 with the stock, and 250/3 gives 83 for the stockless Makarov.
        Assert.Equal((50 + 100 + 100 + 100) / 4, Scene.AKM.GetComponent<PartDegManager>().AvgDurability);
        Assert.Equal((50 + 100 + 100) / 3, Scene.Makarov.GetComponent<PartDegManager>().AvgDurability);
    }

    [Fact]
    public void RifleTracerTravelsAlongTheShotWithCasingAndFlash()
    {
        // Half a second after a standard shot, the tracer has reached z 24.9 at x -5 and the flash
        // has emitted at least 300 particles.
        Run("click Rifle FireStandard", "wait 0.5");
        Vector3 tracer = GameObject.Find("Tracer(Clone)").transform.position;
        Assert.Equal(24.9f, tracer.z, 2);
        Assert.Equal(-5f, tracer.x, 2);
        Assert.Equal(1, Live("Casing(Clone)"));
        Assert.True(Get<ParticleSystem>("MuzzleFlash(Clone)").particleCount >= 300);

        Run("click Rifle FireHP", "click Rifle FireAP");
        // Each button logs its own FIRED line, in the order clicked.
        Assert.Equal(new[] { "FIRED STANDARD", "FIRED HP", "FIRED AP" }, Log.Split('\n').Where(l => l.StartsWith("FIRED")));
        Assert.Equal(1, Live("Casing (AP)(Clone)"));
    }

    [Fact]
    public void PoiKeysSwitchATracersMaterial()
    {
        Run("click Rifle FireStandard");
        var trail = Get<TrailRenderer>("Tracer(Clone)");
        // Keys o, i and p switch the live tracer's material to the AP, HP and standard trail in
        // turn.
        Run("press o");
        Assert.Equal("Trail AP", trail.material.name);
        Run("press i");
        Assert.Equal("Trail HP", trail.material.name);
        Run("press p");
        Assert.Equal("Trail Standard", trail.material.name);
    }

    [Fact]
    public void GRollsAndWinsUnderThirtyWhileTheSunTurnsAndTheFlagSways()
    {
        Vector3 sun = GameObject.Find("Sun").transform.forward, flag = GameObject.Find("Flag").transform.forward;
        // Each press of g logs a roll, and the loop below pairs every roll with the line after it.
        for (int i = 0; i < 10; i++) Run("press g");
        string[] lines = Log.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
        int rolls = 0;
        for (int i = 0; i < lines.Length; i++)
        {
            Match roll = Regex.Match(lines[i], @"^Number is (\d+)$");
            if (!roll.Success) continue;
            rolls++;
            // A roll under 30 must be followed at once by YOU WIN, and any other roll must not.
            // The ten rolls must include at least one win.
            Assert.Equal(int.Parse(roll.Groups[1].Value) < 30, i + 1 < lines.Length && lines[i + 1] == "YOU WIN");
        }
        Assert.Equal(10, rolls);
        Assert.Contains("YOU WIN", lines);
        // Sun and flag directions were sampled before the presses, so these checks need both to
        // have moved during them.
        Assert.NotEqual(sun.x, GameObject.Find("Sun").transform.forward.x);
        Assert.NotEqual(flag.x, GameObject.Find("Flag").transform.forward.x);
    }

    [Fact]
    public void DropdownSampleShowsTheErrorUntilASelection()
    {
        var label = Get<TMPro.TextMeshProUGUI>("Label");
        // With no selection the label shows the error; after option 2 is chosen, it lists the
        // selection.
        Run("click DropdownSample OnButtonClick");
        Assert.Equal("Error: Please make a selection", label.text);
        Run("select DropdownWithPlaceholder 2", "click DropdownSample OnButtonClick");
        Assert.Equal("Selected values:\n0 - 2", label.text);
    }
}
