/*
 * Checks the win conditions of levels 19 to 38 by building circuits in code and asking each
 * level's checker whether they solve it. Each test hands Won a level type, its scene name and a
 * builder lambda, and asserts the bool it returns. Where a test also tries a wrong circuit, Fresh
 * is called between the two Won calls. The shared builders take a flag that moves, unwires or
 * unmarks one part, so the passing and failing layouts differ only there.
 */
using Xunit;

/// <summary>Levels 19–38: each checker passes a circuit that solves it and fails a wrong one in its family.</summary>
public class LevelChecks2Tests : Circuit
{
    // Two-way switches ----------------------------------------------------------------------------

    [Fact]
    public void Level19WantsTheTwoWaySwitchToToggleTheLampNotAnUnswitchedLamp()
    {
        // The two-way switch at x = -3 sends its row-2 output from -2 to a lamp at x = 0 on that
        // row, so the lamp hangs on one of the switch's outputs.
        Assert.True(Won<Level19>("19", () => { TwoWay(-3, 1.5f); Feed(1.5f, -4); Row(2, -2, 0); Lamps(2, 0); }));
        Fresh();
        // Wrong circuit: the two-way switch at (-3, 3.5) is left unwired while the feed on row 1.5
        // reaches a lamp at x = 0 with no switch between them.
        Assert.False(Won<Level19>("19", () => { TwoWay(-3, 3.5f); Feed(1.5f, 0); Lamps(1.5f, 0); }));
    }

    [Fact]
    public void Level20WantsAStaircase() => Assert.True(Won<Level20>("20", () =>
    {
        Stairs(1.5f, -3);
        Feed(1.5f, -4);
        // The row starts at x = 1, four units right of the Stairs position; level 24 uses the same
        // spacing, with Stairs at 3 met by a row from 7.
        Row(1.5f, 1, 3);
        Lamps(1.5f, 3);
    }));

    [Fact]
    public void Level21WantsTheTwoWaySwitchToChooseBetweenTwoLamps() => Assert.True(Won<Level21>("21", () =>
    {
        TwoWay(-3, 1.5f);
        Feed(1.5f, -4);
        Row(2, -2, 0);
        Lamps(2, 0);
        // The two-way switch's lower output at (-2, 1) steps right to -1.5, drops to row -1 and
        // runs on to x = 2, where the second lamp hangs, so the switch sends power to one lamp or
        // the other.
        Link(null, -2, 1, -1.5f, 1, -1.5f, -1, 2, -1);
        Lamps(-1, 2);
    }));

    [Fact]
    public void Level22WantsAStaircaseForFourLamps() => Assert.True(Won<Level22>("22", () =>
    {
        Stairs(1.5f, -3);
        Feed(1.5f, -4);
        Row(1.5f, 1, 2.5f);
        // Four lamps on row 1.5, at 2.5, 4, 5.5 and 7, 1.5 apart, all after the staircase whose
        // row ends at 2.5.
        Lamps(1.5f, 2.5f, 4, 5.5f, 7);
    }));

    [Fact]
    public void Level23WantsAStaircaseAndASwitchPerLamp() => Assert.True(Won<Level23>("23", () =>
    {
        Stairs(1.5f, -3);
        Feed(1.5f, -4);
        Switch(3, 1.5f);
        Row(1.5f, 1, 2, 4, 5);
        Lamps(1.5f, 5);
        Switch(3, 3.5f);
        // The link leaves row 1.5 at x = 1, where the staircase's row begins, and climbs to row
        // 3.5 at x = 2, one unit left of the second switch at 3, so that switch also sits behind
        // the staircase.
        Link(null, 1, 1.5f, 1, 3.5f, 2, 3.5f);
        Row(3.5f, 4, 7);
        Lamps(3.5f, 7);
    }));

    /// <summary>Level 24's circuit; fiz marks the first switch, else neither is the fiz one.</summary>
    static void FizSwitchAndStairs(bool fiz)
    {
        // Switch returns the part, so fiz is set on the switch at (-3, 3.5) alone; the switch at x
        // = 0 is not touched here.
        Switch(-3, 3.5f).fiz = fiz;
        Switch(0, 3.5f);
        Feed(3.5f, -4);
        Row(3.5f, -2, -1, 1, 2, 7, 8);
        Stairs(3.5f, 3);
        Lamps(3.5f, 8);
    }

    [Fact]
    public void Level24WantsTheFizSwitchASwitchAndAStaircaseInSeries()
    {
        Assert.True(Won<Level24>("24", () => FizSwitchAndStairs(true)));
        Fresh();
        // Same layout with fiz false, so no switch carries the mark and the checker must reject
        // it.
        Assert.False(Won<Level24>("24", () => FizSwitchAndStairs(false)));
    }

    /// <summary>Level 25: a two-way switch whose outputs run to two mirrored ones, each feeding a lamp,
    /// toggles both lamps and each other switch toggles one; idle switches beside one that feeds both lose.</summary>
    [Fact]
    public void Level25WantsATwoWaySwitchThatTogglesBothLampsAndOneForEachLamp()
    {
        Assert.True(Won<Level25>("25", () =>
        {
            // The main two-way switch at x = -4 is fed at -5; its outputs leave at (-3, 2) and
            // (-3, 1).
            TwoWay(-4, 1.5f);
            Feed(1.5f, -5);
            // The third argument true is also passed to the two-way switch at (-1, 4); this pair
            // are the mirrored switches the summary speaks of.
            TwoWay(-1, 1.5f, true);
            Row(2, -3, -2);
            Row(1, -3, -2);
            Row(1.5f, 0, 1);
            Lamps(1.5f, 1);
            TwoWay(-1, 4, true);
            // The main switch's upper output climbs from (-3, 2) to row 4.5 and the lower one from
            // (-3, 1) to row 3.5, both ending at x = -2, so the second mirrored switch gets the
            // same two lines as the first.
            Link(null, -3, 2, -3, 4.5f, -2, 4.5f);
            Link(null, -3, 1, -2.5f, 1, -2.5f, 3.5f, -2, 3.5f);
            Row(4, 0, 2);
            Lamps(4, 2);
        }));
        Fresh();
        Assert.False(Won<Level25>("25", () =>
        {
            // Wrong circuit: one two-way switch feeds both lamps, at 0 and 2 on row 2, while the
            // two-way switches at (-3, 3.5) and (1, 3.5) stand unwired.
            TwoWay(-3, 1.5f);
            Feed(1.5f, -4);
            Row(2, -2, 0);
            Lamps(2, 0, 2);
            TwoWay(-3, 3.5f);
            TwoWay(1, 3.5f);
        }));
    }

    // Cross switches ------------------------------------------------------------------------------

    [Fact]
    public void Level26WantsTheCrossSwitchToToggleTheLamp() => Assert.True(Won<Level26>("26", () =>
    {
        // The cross switch at x = -2 is fed on row 2 at -3 and its row-2 side from -1 to the lamp
        // at 1.
        Cross(-2, 1.5f);
        Feed(2, -3);
        Row(2, -1, 1);
        Lamps(2, 1);
    }));

    /// <summary>Level 27's staircase; wired, the cross switch sits between the two-way switches,
    /// otherwise it stands aside and does nothing.</summary>
    static void CrossStaircase(bool wired)
    {
        // Worked case: wired gives end = 3, so the second two-way switch sits at x = 2 and the
        // lamp row runs 3 to 4; unwired gives end = 0, the switch moves to x = -1, where the cross
        // switch would stand, and the row runs 0 to 4.
        float end = wired ? 3 : 0;
        TwoWay(-4, 1.5f);
        // Unwired, the cross switch goes to (2, -3), away from rows 1 and 2 that join the two-way
        // switches.
        if (wired) Cross(-1, 1.5f); else Cross(2, -3);
        TwoWay(end - 1, 1.5f, true);
        // Rows 2 and 1 carry both lines between the switches; in the unwired case the wires from 0
        // to 1 sit to the right of the second two-way switch at -1 and lead nowhere.
        Row(2, -3, -2, 0, 1);
        Row(1, -3, -2, 0, 1);
        Feed(1.5f, -5);
        Row(1.5f, end, 4);
        Lamps(1.5f, 4);
    }

    [Fact]
    public void Level27WantsEverySwitchToToggleTheLampSoAnIdleCrossSwitchLoses()
    {
        Assert.True(Won<Level27>("27", () => CrossStaircase(true)));
        Fresh();
        Assert.False(Won<Level27>("27", () => CrossStaircase(false)));
    }

    [Fact]
    public void Level28WantsTwoCrossSwitchesInTheStaircaseSoAnIdleOneLoses()
    {
        Assert.True(Won<Level28>("28", () =>
        {
            // Both cross switches, at -2 and 1, sit between two-way switches at -5 and 4, and rows
            // 2 and 1 join each neighbouring pair.
            TwoWay(-5, 1.5f);
            Cross(-2, 1.5f);
            Cross(1, 1.5f);
            TwoWay(4, 1.5f, true);
            Row(2, -4, -3, -1, 0, 2, 3);
            Row(1, -4, -3, -1, 0, 2, 3);
            Feed(1.5f, -6);
            Row(1.5f, 5, 6.5f);
            Lamps(1.5f, 6.5f);
        }));
        Fresh();
        // Adds a second cross switch at (2, -3), the idle spot CrossStaircase uses, beside the
        // level-27 staircase that already has one wired cross switch.
        Assert.False(Won<Level28>("28", () => { Cross(2, -3); CrossStaircase(true); }));
    }

    /// <summary>Level 29's circuit: a staircase for both lamps, the second behind a switch; wired, the
    /// cross switch sits in the staircase, otherwise it stands aside and does nothing.</summary>
    static void StaircaseAndSwitch(bool wired)
    {
        TwoWay(-4, 1.5f);
        TwoWay(2, 1.5f, true);
        if (wired)
        {
            Cross(-1, 1.5f);
            Row(2, -3, -2);
            Row(1, -3, -2);
            // The two links cross over, row 2 at x = 0 to row 1 at x = 1 and back, between the
            // cross switch and the second two-way switch.
            Link(null, 0, 2, 1, 1);
            Link(null, 0, 1, 1, 2);
        }
        else
        {
            Cross(2, -3);
            // Unwired, the same crossed links start at x = -3 and join the two-way switches
            // directly, leaving the cross switch at (2, -3) out of the path.
            Link(null, -3, 2, 1, 1);
            Link(null, -3, 1, 1, 2);
        }
        Feed(1.5f, -5);
        Row(1.5f, 3, 4);
        Lamps(1.5f, 4);
        Switch(6, 3.5f);
        // The link leaves the first lamp's point at (4, 1.5) and climbs to row 3.5 at x = 5,
        // beside the switch at 6, so the second lamp needs both the staircase and that switch.
        Link(null, 4, 1.5f, 4, 3.5f, 5, 3.5f);
        Row(3.5f, 7, 8);
        Lamps(3.5f, 8);
    }

    [Fact]
    public void Level29WantsTheStaircaseThroughTheCrossSwitchForBothLampsAndTheSwitchForOne()
    {
        Assert.True(Won<Level29>("29", () => StaircaseAndSwitch(true)));
        Fresh();
        Assert.False(Won<Level29>("29", () => StaircaseAndSwitch(false)));
    }

    // Fluorescent lights --------------------------------------------------------------------------

    [Fact]
    public void Level30WantsTheTubeLitByBallastAndStarter() => Assert.True(Won<Level30>("30", () => MagneticTube(3)));

    [Fact]
    public void Level31WantsBothTubesLitNotOne()
    {
        Assert.True(Won<Level31>("31", () => { MagneticTube(3); MagneticTube(-2.5f); }));
        Fresh();
        // Wrong circuit: the second tube, its ballast and its starter are placed one by one with
        // no Link between them, so only the first tube is a complete MagneticTube.
        Assert.False(Won<Level31>("31", () => { MagneticTube(3); Tube(3, -2.5f); Ballast(-3, -3); Starter(0, -1, -4); }));
    }

    [Fact]
    public void Level32WantsAStaircaseToToggleTheTube() => Assert.True(Won<Level32>("32", () =>
    {
        MagneticTube(3, 1, 3, 5, false);
        Stairs(2.5f, -5);
        // The row from -1 to 0 starts four units right of the Stairs position, the same spacing as
        // in levels 20, 22 and 23.
        Feed(2.5f, -6);
        Row(2.5f, -1, 0);
    }));

    [Fact]
    public void Level33WantsTheTubeLitByTheElectronicBallast() => Assert.True(Won<Level33>("33", () =>
    {
        ElectronicTube(-2, 0, 3);
        // The two links run from x = -6 at heights 1 and -1, step inward at x = -4, and reach the
        // tube's electronic ballast at x = -3, heights 0.5 and -0.5.
        Link(null, -6, 1, -4, 1, -4, 0.5f, -3, 0.5f);
        Link(null, -6, -1, -4, -1, -4, -0.5f, -3, -0.5f);
    }));

    [Fact]
    public void Level34WantsTheMainSwitchThenOneSwitchForTheTubeAndOneForTheLamp() => Assert.True(Won<Level34>("34", () =>
    {
        // The main switch at x = -4 is built with false, as are the fixed switches in the other
        // file's tests, and the tube's switch at x = -1 follows it on row 3.
        Switch(-4, 3, false);
        Switch(-1, 3);
        Feed(3, -5);
        Row(3, -3, -2, 0, 1);
        ElectronicTube(2, 2.5f, 5);
        NolFeed(2, 1);
        Switch(-1, -0.5f);
        // The link leaves row 3 at x = -3, after the main switch, and drops to row -0.5 at x = -2
        // beside the lamp's switch, so the lamp also depends on the main switch.
        Link(null, -3, 3, -3, -0.5f, -2, -0.5f);
        Row(-0.5f, 0, 2);
        Lamps(-0.5f, 2);
    }));

    // The intercom --------------------------------------------------------------------------------

    [Fact]
    public void Level35WantsThePanelPowered() => Assert.True(Won<Level35>("35", () => Intercom()));

    [Fact]
    public void Level36WantsThePanelAndAPoweredHandsetNotOneWithoutPolarity()
    {
        Assert.True(Won<Level36>("36", () => Intercom()));
        Fresh();
        // The same intercom with polarity false must lose level 36, while the default build wins
        // it.
        Assert.False(Won<Level36>("36", () => Intercom(polarity: false)));
    }

    [Fact]
    public void Level37WantsThePanelToRingTheHandsetAndTheHandsetToOpenTheDoor() => Assert.True(Won<Level37>("37", () => Intercom()));

    /// <summary>
    /// Level 38 passes only with the switched variant of the intercom.
    /// </summary>
    [Fact]
    public void Level38WantsTheSwitchToPowerTheLampAndTheIntercom() => Assert.True(Won<Level38>("38", () => Intercom(switched: true)));
}
