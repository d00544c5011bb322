/*
 * Builds small circuits inside real level scenes and checks each part through the tags on its
 * connection points and its public on/off flags. OpenLevel takes a builder that runs while the
 * level is set up. Parts are placed at x,y positions, and Link is given a run of x,y pairs for
 * each wire. Parts are caught in locals inside the builder because they exist only after it runs.
 * Clearing GameManeger.turnOnTest cuts the test power, and the lamp timings are checked against
 * simulated waits.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Each part in a small level, its points joined to the power source (faz (-6, 1), nol (-6, -1)) by wire objects.</summary>
public class PartsTests : Circuit
{
    /// <summary>
    /// The sprite name on a part's Image is used as its visible state.
    /// </summary>
    static string Sprite(Component c) => c.GetComponent<Image>().sprite.name;

    [Fact]
    public void ThePowerSourceIsLiveOnlyWhileTheTestPowerIsOn()
    {
        // The builder is empty, so only the level's own power source is checked.
        OpenLevel("3", () => { });
        PowerSource power = Find("PowerSource").GetComponent<PowerSource>();
        // While test power is on, p2 carries faz and p1 carries nol; one frame after it is turned
        // off, both are Untagged.
        Assert.Equal(("faz", "nol"), (power.p2.tag, power.p1.tag));
        GameManeger.turnOnTest = false;
        Player.Frame();
        Assert.Equal(("Untagged", "Untagged"), (power.p2.tag, power.p1.tag));
    }

    [Fact]
    public void ALampLightsEitherWayRoundAndGoesOffOnlyAfterALongerBreak()
    {
        LampScript a = null, b = null;
        GameObject feed = null;
        OpenLevel("3", () =>
        {
            a = Lamp(0, 0);
            b = Lamp(3, 0);
            // Lamp a is fed directly from faz at (-6, 1) and nol at (-6, -1). Lamp b at (3, 0) has
            // two longer routes of its own, so destroying feed later cuts only a.
            feed = Link(null, -6, 1, 0, 1);
            Link(null, -6, -1, 0, -1);
            Link(null, -6, 1, -6, 3, 4, 3, 4, -1, 3, -1);
            Link(null, -6, -1, -6, -3, 5, -3, 5, 1, 3, 1);
        });
        Player.Wait(0.5f);
        Assert.True(a.lampOn && b.lampOn);
        Assert.Equal("lampOn2", Sprite(a));
        Assert.True(SoundManeger.instanse.sookhtMusic.isPlaying);

        // A 0.3 s power cut is shorter than a lamp's off delay, so both lamps are still on a
        // second after power returns.
        GameManeger.turnOnTest = false;
        Player.Wait(0.3f);
        GameManeger.turnOnTest = true;
        Player.Wait(1);
        Assert.True(a.lampOn && b.lampOn);

        Object.Destroy(feed);
        // After feed is destroyed, a is still lit at 0.5 s and off by 0.8 s, so its off delay lies
        // between the two; b keeps its own supply.
        Player.Wait(0.5f);
        Assert.True(a.lampOn);
        Player.Wait(0.3f);
        Assert.False(a.lampOn);
        Assert.Equal("lampOff", Sprite(a));
        Assert.True(b.lampOn);
    }

    [Fact]
    public void ASwitchCutsAndRestoresItsLamp()
    {
        LampScript lamp = null;
        Switch1 sw = null;
        OpenLevel("3", () =>
        {
            lamp = Lamp(2, 0);
            // The wires end at (-3, 1) and (-1, 1), either side of the switch at (-2, 1), so the
            // lamp's faz path runs through it.
            sw = Switch(-2, 1);
            Link(null, -6, 1, -3, 1);
            Link(null, -1, 1, 2, 1);
            Link(null, -6, -1, 2, -1);
        });
        Player.Wait(0.3f);
        Assert.True(lamp.lampOn);

        // Switching off hides sim and sets its tag to empety at once; the lamp is checked only
        // after 1.5 s to allow for its delay.
        sw.click();
        Assert.Equal("off", Sprite(sw));
        Assert.False(sw.sim.activeSelf);
        Assert.Equal("empety", sw.sim.tag);
        Player.Wait(1.5f);
        Assert.False(lamp.lampOn);

        sw.click();
        Assert.Equal("on", Sprite(sw));
        Player.Wait(0.5f);
        Assert.True(lamp.lampOn);
    }

    [Fact]
    public void AFuseIsHandedToTouchingPointsAndClearedFromLooseOnes()
    {
        Switch1 fuse = null;
        Empety loose = null, far = null;
        OpenLevel("3", () =>
        {
            // The extra arguments make this switch a Fiuz. Every point in its parent without a
            // Sims component is marked as a fuse point referring to it.
            fuse = Switch(-2, 1, false, "Fiuz");
            foreach (Empety p in fuse.transform.parent.GetComponentsInChildren<Empety>())
                if (!p.GetComponent<Sims>()) { p.isFiuz = true; p.Fiuz = fuse.gameObject; }
            // Far is wired to the switch side at (-1, 1) and should receive the fuse reference;
            // Loose has no wire.
            far = Scenes.Point("Far", null, 3, 1);
            loose = Scenes.Point("Loose", null, 3, -3);
            Link(null, -1, 1, 3, 1);
        });
        // explore is expected to be false right after the level opens.
        Assert.False(ConnectPointsWithCubeMesh.explore);
        Player.Wait(0.1f);
        Assert.Equal(fuse.gameObject, far.Fiuz);

        // A fuse reference planted on the unwired point is removed within a second, while the
        // wired point keeps its reference.
        loose.Fiuz = fuse.gameObject;
        Player.Wait(1);
        Assert.Null(loose.Fiuz);
        Assert.Equal(fuse.gameObject, far.Fiuz);
        // Every point in the fuse's parent either has a Sims component or still refers to the
        // fuse.
        Assert.All(fuse.transform.parent.GetComponentsInChildren<Empety>(), p => Assert.True(p.GetComponent<Sims>() || p.Fiuz == fuse.gameObject));
    }

    [Fact]
    public void ATwoWaySwitchMovesTheConnectionToItsOtherWire()
    {
        LampScript lamp = null;
        SwitchTabdil sw = null;
        OpenLevel("3", () =>
        {
            lamp = Lamp(2, -0.5f);
            sw = TwoWay(-2, 0);
            // The lamp's wire starts at (-1, 0.5), the output in use at first, so one click cuts
            // the lamp and a second click restores it.
            Link(null, -6, 1, -4, 1, -4, 0, -3, 0);
            Link(null, -1, 0.5f, 2, 0.5f);
            Link(null, -6, -1, -5, -1, -5, -1.5f, 2, -1.5f);
        });
        Player.Wait(0.3f);
        Assert.True(lamp.lampOn);

        sw.click();
        Assert.False(sw.sim1.activeSelf);
        Assert.True(sw.sim2.activeSelf);
        Assert.Equal("empety", sw.sim1.tag);
        Player.Wait(1.5f);
        Assert.False(lamp.lampOn);

        sw.click();
        Assert.Equal("empety", sw.sim2.tag);
        Player.Wait(0.5f);
        Assert.True(lamp.lampOn);
    }

    [Fact]
    public void ACrossSwitchSwapsItsPairsAndWithAWireMissingStaysOff()
    {
        LampScript lamp = null;
        Salibi sw = null;
        OpenLevel("3", () =>
        {
            lamp = Lamp(2, 0);
            sw = Cross(-2, 0);
            // Faz and nol enter at (-3, 0.5) and (-3, -0.5) and leave for the lamp from (-1, 0.5)
            // and (-1, -0.5). Swapping the pairs therefore reverses polarity: lamp.point1 goes
            // from faz to nol while the lamp stays lit.
            Link(null, -6, 1, -4, 1, -4, 0.5f, -3, 0.5f);
            Link(null, -6, -1, -4, -1, -4, -0.5f, -3, -0.5f);
            Link(null, -1, 0.5f, 1, 0.5f, 1, 1, 2, 1);
            Link(null, -1, -0.5f, 1, -0.5f, 1, -1, 2, -1);
        });
        Player.Wait(0.3f);
        Assert.True(lamp.lampOn);
        Assert.Equal("faz", lamp.point1.tag);

        sw.click();
        Assert.False(sw.sim1.activeSelf || sw.sim2.activeSelf);
        Assert.True(sw.sim3.activeSelf && sw.sim4.activeSelf);
        Assert.Equal(("empety", "empety"), (sw.sim1.tag, sw.sim2.tag));
        Player.Wait(1.5f);
        Assert.True(lamp.lampOn);
        Assert.Equal("nol", lamp.point1.tag);

        sw.click();
        Assert.Equal(("empety", "empety"), (sw.sim3.tag, sw.sim4.tag));
        // With sim4 removed, the swap does not happen: two more clicks leave the sprite off, sim1
        // active and sim3 inactive.
        sw.sim4 = null;
        sw.click();
        Assert.Equal("off", Sprite(sw));
        sw.click();
        Assert.Equal("off", Sprite(sw));
        Assert.True(sw.sim1.activeSelf && !sw.sim3.activeSelf);
    }

    [Fact]
    public void ATubeWithABallastAndStarterLightsAndGoesOffAfterABreak()
    {
        LampMahtabi tube = null;
        // The tube lights within 0.2 s with point3 tagged fazPal, and its sprite moves from
        // tubeOn1 to tubeOn2 0.3 s later.
        OpenLevel("30", () => tube = MagneticTube(3));
        Player.Wait(0.2f);
        Assert.True(tube.lampOn);
        Assert.Equal("fazPal", tube.point3.tag);
        Assert.Equal("tubeOn1", Sprite(tube));
        Player.Wait(0.3f);
        Assert.Equal("tubeOn2", Sprite(tube));

        // After power is cut, the tube is still lit at 0.4 s and off by 0.9 s, and the tubeOff
        // sprite is checked at 1.9 s.
        GameManeger.turnOnTest = false;
        Player.Wait(0.4f);
        Assert.True(tube.lampOn);
        Player.Wait(0.5f);
        Assert.False(tube.lampOn);
        Player.Wait(1);
        Assert.Equal("tubeOff", Sprite(tube));
    }

    [Fact]
    public void ATubeOnAnElectronicBallastLightsOnlyWhileTheBallastIsPowered()
    {
        GameObject faz = null;
        OpenLevel("34", () =>
        {
            ElectronicTube(-2, 0, 3);
            // The faz wire is kept so it can be destroyed later. The ballast's p3 then falls to
            // empety and the tube goes off within 1.5 s.
            faz = Link(null, -6, 1, -4, 1, -4, 0.5f, -3, 0.5f);
            Link(null, -6, -1, -4, -1, -4, -0.5f, -3, -0.5f);
        });
        LampMahtabi tube = Object.FindObjectsOfType<LampMahtabi>()[0];
        ElectPallast ballast = Object.FindObjectsOfType<ElectPallast>()[0];
        Player.Wait(0.5f);
        // While powered, the ballast's p3 to p6 carry start, nol, fazPal and start1.
        Assert.Equal(("start", "nol", "fazPal", "start1"), (ballast.p3.tag, ballast.p4.tag, ballast.p5.tag, ballast.p6.tag));
        Assert.True(tube.lampOn);

        Object.Destroy(faz);
        Player.Wait(1.5f);
        Assert.Equal("empety", ballast.p3.tag);
        Assert.False(tube.lampOn);
    }

    [Fact]
    public void TheIntercomPowersThePanelHandsetRingAndDoorLockInTurn()
    {
        GameObject mains = null;
        // Intercom returns the mains wire, and destroying it at the end must take down the unit,
        // the panel and the handset within 3 s.
        OpenLevel("37", () => mains = Intercom());
        IphonePower unit = Object.FindObjectsOfType<IphonePower>()[0];
        Panel panel = Object.FindObjectsOfType<Panel>()[0];
        Gooshi handset = Object.FindObjectsOfType<Gooshi>()[0];
        Ghofl doorLock = Object.FindObjectsOfType<Ghofl>()[0];
        GooshiZang ring = handset.transform.parent.GetComponentInChildren<GooshiZang>();
        Player.Wait(0.2f);
        // At startup the unit's points carry + and -, and the panel's points carry A to D. The
        // handset is on, bolandgoIphone plays, the key shows keyOn and the ring is active.
        Assert.Equal(("+", "-"), (unit.pointF.tag, unit.pointN.tag));
        Assert.True(panel.panelOn);
        Assert.Equal(("A", "B", "C", "D"), (panel.pa.tag, panel.pb.tag, panel.pc.tag, panel.pd.tag));
        Assert.True(handset.gooshiOn);
        Assert.True(SoundManeger.instanse.bolandgoIphone.isPlaying);
        Assert.Equal("keyOn", Sprite(handset.transform.parent.GetComponentInChildren<PhoneKey>()));
        Assert.True(ring.zang);

        // After 3 s the startup ring and its sound have ended, the door lock is off and the
        // handset stays on.
        Player.Wait(3);
        Assert.False(ring.zang || doorLock.ghoflOn);
        Assert.False(SoundManeger.instanse.bolandgoIphone.isPlaying);
        Assert.True(handset.gooshiOn);

        PanelButton button = panel.transform.parent.GetComponentInChildren<PanelButton>();
        // The panel button activates simP and rings within 0.4 s with zangIphone. simP is inactive
        // with tag empety by 1.4 s, and the ring has stopped by 2.9 s.
        button.ClickP();
        Assert.True(button.simP.activeSelf);
        Player.Wait(0.4f);
        Assert.True(ring.zang);
        Assert.True(SoundManeger.instanse.zangIphone.isPlaying);
        Player.Wait(1);
        Assert.False(button.simP.activeSelf);
        Assert.Equal("empety", button.simP.tag);
        Player.Wait(1.5f);
        Assert.False(ring.zang);

        // The handset button turns the door lock on within 0.4 s with the darbazcon sound, and the
        // lock is off again by 2.9 s.
        handset.transform.parent.GetComponentInChildren<PhoneButton>().Click();
        Player.Wait(0.4f);
        Assert.True(doorLock.ghoflOn);
        Assert.True(SoundManeger.instanse.darbazcon.isPlaying);
        Player.Wait(2.5f);
        Assert.False(doorLock.ghoflOn);

        Object.Destroy(mains);
        Player.Wait(3);
        Assert.Equal("unitOff", Sprite(unit));
        Assert.False(panel.panelOn);
        Assert.False(handset.gooshiOn);
    }
}
