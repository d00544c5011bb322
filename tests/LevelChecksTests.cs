/*
 * Checks the win conditions of levels 1 and 3 to 18 by building switch-and-lamp circuits with the
 * inherited helpers and asserting what each level's checker says. A test either asserts that one
 * solving circuit wins or, after a Fresh call, pairs it with a near miss that must lose. The
 * shared builders differ only in lamp count, which switches are movable, or where the fiz mark and
 * feed sit, so a failing case changes one thing from the passing one.
 */
using Xunit;

/// <summary>Levels 1 and 3–18: each checker passes a circuit that solves it and fails a wrong one in its
/// family. Rows of parts are fed from "faz" on the left; lamps hang from their row down to "nol".</summary>
public class LevelChecksTests : Circuit
{
    // Lamps only ---------------------------------------------------------------------------------

    [Fact]
    public void Level1WantsItsLampLit() => Assert.True(Won<Level1>("1", () => { Feed(1.5f, 0); Lamps(1.5f, 0); }));

    [Fact]
    public void Level3WantsFourLitLampsAndNotThree()
    {
        Assert.True(Won<Level3>("3", () => { Feed(1.5f, -2); Lamps(1.5f, -2, 0, 2, 4); }));
        Fresh();
        // One lamp fewer than the passing case: lamps at -2, 0 and 2 only.
        Assert.False(Won<Level3>("3", () => { Feed(1.5f, -2); Lamps(1.5f, -2, 0, 2); }));
    }

    // One switch -------------------------------------------------------------------------------

    static void SwitchedLamps(params float[] lamps)
    {
        // A switch at x = -3 is fed at -4, and its far side at -2 is wired to the first lamp's x;
        // every lamp given goes on row 1.5. At least one lamp x is required, since lamps[0] is
        // read.
        Switch(-3, 1.5f);
        Feed(1.5f, -4);
        Row(1.5f, -2, lamps[0]);
        Lamps(1.5f, lamps);
    }

    [Fact]
    public void Level4WantsTheSwitchToLightTheLamp() => Assert.True(Won<Level4>("4", () => SwitchedLamps(0)));

    [Fact]
    public void Level5WantsOneSwitchForThreeLampsAndNotTwo()
    {
        Assert.True(Won<Level5>("5", () => SwitchedLamps(0, 2, 4)));
        Fresh();
        // Two lamps instead of three under the same switch must lose level 5.
        Assert.False(Won<Level5>("5", () => SwitchedLamps(0, 2)));
    }

    // Several switches in series or parallel ---------------------------------------------------

    [Fact]
    public void Level6WantsThreeSwitchesInSeries() => Assert.True(Won<Level6>("6", () =>
    {
        // Three switches at -3, 0 and 3 in a row, with the row wiring bridging the gaps -2 to -1,
        // 1 to 2, and 4 on to the lamp at 5.5.
        Switch(-3, 1.5f); Switch(0, 1.5f); Switch(3, 1.5f);
        Feed(1.5f, -4);
        Row(1.5f, -2, -1, 1, 2, 4, 5.5f);
        Lamps(1.5f, 5.5f);
    }));

    [Fact]
    public void Level7WantsOneLampOnTheFirstSwitchAndTheOtherOnBoth() => Assert.True(Won<Level7>("7", () =>
    {
        Switch(-3, 1.5f); Switch(2, 1.5f);
        Feed(1.5f, -4);
        // The value 0 appears twice so that the first lamp, at x = 0, sits where the wiring after
        // the first switch continues to the second switch at 2; the lamp at 5 is past both.
        Row(1.5f, -2, 0, 0, 1, 3, 5);
        Lamps(1.5f, 0);
        Lamps(1.5f, 5);
    }));

    [Fact]
    public void Level8WantsASwitchThatLightsTheLamp() => Assert.True(Won<Level8>("8", () =>
    {
        SwitchedLamps(0);
        // A second switch at (-3, 3.5) is added but left unwired beside the one that lights the
        // lamp.
        Switch(-3, 3.5f);
    }));

    [Fact]
    public void Level9WantsTwoSwitchesInSeriesNotInParallel()
    {
        Assert.True(Won<Level9>("9", () =>
        {
            Switch(-3, 1.5f); Switch(0, 1.5f);
            Feed(1.5f, -4);
            // Two switches at -3 and 0 in series, the row bridging -2 to -1 and then 1 to the lamp
            // at 3.
            Row(1.5f, -2, -1, 1, 3);
            Lamps(1.5f, 3);
        }));
        Fresh();
        Assert.False(Won<Level9>("9", () =>
        {
            SwitchedLamps(0);
            Switch(-3, 3.5f);
            // The links join both sides of the two switches at x = -4 and -2 between rows 1.5 and
            // 3.5, putting them in parallel, which must lose.
            Link(null, -4, 1.5f, -4, 3.5f);
            Link(null, -2, 1.5f, -2, 3.5f);
        }));
    }

    [Fact]
    public void Level10WantsEachSwitchToLightItsOwnLamp() => Assert.True(Won<Level10>("10", () =>
    {
        SwitchedLamps(0);
        Switch(-3, 3.5f);
        Feed(3.5f, -4);
        // The second row has its own feed at -4 and its own switch, so each lamp answers to one
        // switch.
        Row(3.5f, -2, 3);
        Lamps(3.5f, 3);
    }));

    [Fact]
    public void Level12WantsEachSwitchToLightTwoLamps() => Assert.True(Won<Level12>("12", () =>
    {
        SwitchedLamps(0, 2);
        Switch(-3, 3.5f);
        Feed(3.5f, -4);
        Row(3.5f, -2, 4);
        // Each row holds two lamps: 0 and 2 on row 1.5, 4 and 6 on row 3.5.
        Lamps(3.5f, 4, 6);
    }));

    // Switch pairs told apart by Move parents -----------------------------------------------------

    [Fact]
    public void Level11WantsTheFixedSwitchAheadOfOneMovableSwitchPerLamp() => Assert.True(Won<Level11>("11", () =>
    {
        // The switch at -3 is built with false, the fixed one; the switches at (1, 1.5) and (1,
        // 3.5) each lead to one lamp.
        Switch(-3, 1.5f, false); Switch(1, 1.5f); Switch(1, 3.5f);
        Feed(1.5f, -4);
        Row(1.5f, -2, 0, 2, 4);
        Lamps(1.5f, 4);
        // The link carries power from after the fixed switch at (-2, 1.5) up to row 3.5 at x = 0,
        // beside the second movable switch.
        Link(null, -2, 1.5f, -2, 3.5f, 0, 3.5f);
        Row(3.5f, 2, 6);
        Lamps(3.5f, 6);
    }));

    /// <summary>Two rows of two switches in series, one lamp each; movable marks which switches are movable.</summary>
    static void TwoSwitchRows(bool[] movable)
    {
        // movable[0] and [1] are the row-1.5 switches at -3 and 0; [2] and [3] are those on row
        // 3.5.
        Switch(-3, 1.5f, movable[0]); Switch(0, 1.5f, movable[1]);
        Switch(-3, 3.5f, movable[2]); Switch(0, 3.5f, movable[3]);
        Feed(1.5f, -4); Feed(3.5f, -4);
        Row(1.5f, -2, -1, 1, 3);
        Lamps(1.5f, 3);
        Row(3.5f, -2, -1, 1, 5);
        Lamps(3.5f, 5);
    }

    [Fact]
    public void Level13WantsAMovableAndAFixedSwitchPerLampNotBothMovablesOnOne()
    {
        Assert.True(Won<Level13>("13", () => TwoSwitchRows(new[] { true, false, true, false })));
        Fresh();
        // Both movable switches sit on row 1.5 and both fixed ones on row 3.5, so the lamps no
        // longer get one of each.
        Assert.False(Won<Level13>("13", () => TwoSwitchRows(new[] { true, true, false, false })));
    }

    // Three and four switches -----------------------------------------------------------------

    /// <summary>Switches at (-3, y) in parallel, their A and B sides joined down the rows, feeding one lamp.</summary>
    static void ParallelSwitches(params float[] rows)
    {
        // Every row gets a switch at x = -3; only row 1.5 is fed.
        foreach (float y in rows) Switch(-3, y);
        Feed(1.5f, -4);
        foreach (float y in rows)
            if (y != 1.5f) { Link(null, -4, 1.5f, -4, y); Link(null, -2, 1.5f, -2, y); }
        Row(1.5f, -2, 0);
        Lamps(1.5f, 0);
    }

    [Fact]
    public void Level14WantsThreeSwitchesInParallelNotInSeries()
    {
        Assert.True(Won<Level14>("14", () => ParallelSwitches(1.5f, 3.5f, -0.5f)));
        Fresh();
        // Wrong circuit: the three switches of level 6 in series.
        Assert.False(Won<Level14>("14", () =>
        {
            Switch(-3, 1.5f); Switch(0, 1.5f); Switch(3, 1.5f);
            Feed(1.5f, -4);
            Row(1.5f, -2, -1, 1, 2, 4, 5.5f);
            Lamps(1.5f, 5.5f);
        }));
    }

    [Fact]
    public void Level15WantsFourSwitchesInParallel() => Assert.True(Won<Level15>("15", () => ParallelSwitches(1.5f, 3.5f, -0.5f, -2.5f)));

    [Fact]
    public void Level16WantsEverySwitchToDarkenSomeButNotAllLamps() => Assert.True(Won<Level16>("16", () =>
    {
        // Rows 3.5 and 1.5 each have one switch and one lamp; row -0.5 has two switches in series
        // before its lamp at 2.
        Switch(-3, 3.5f); Switch(-3, 1.5f); Switch(-3, -0.5f); Switch(0, -0.5f);
        Feed(3.5f, -4); Feed(1.5f, -4); Feed(-0.5f, -4);
        Row(3.5f, -2, 5);
        Lamps(3.5f, 5);
        Row(1.5f, -2, 3);
        Lamps(1.5f, 3);
        Row(-0.5f, -2, -1, 1, 2);
        Lamps(-0.5f, 2);
    }));

    // A main switch marked fiz -------------------------------------------------------------------

    /// <summary>Level 17's circuit; fiz marks the switch ahead of the pairs, else none is the fiz one.</summary>
    static void FizAheadOfPairs(bool fiz)
    {
        // The switch at -4.5 is built with false, and fiz is set on it from the argument.
        Switch(-4.5f, 2.5f, false).fiz = fiz;
        Feed(2.5f, -5.5f);
        Switch(-1, 1.5f); Switch(2, 1.5f, false);
        Switch(-1, 3.5f); Switch(2, 3.5f, false);
        // Both links leave (-3.5, 2.5), after the fiz switch, and reach x = -2 on rows 1.5 and
        // 3.5, ahead of each row's pair of switches.
        Link(null, -3.5f, 2.5f, -3.5f, 1.5f, -2, 1.5f);
        Link(null, -3.5f, 2.5f, -3.5f, 3.5f, -2, 3.5f);
        Row(1.5f, 0, 1, 3, 4.5f);
        Lamps(1.5f, 4.5f);
        Row(3.5f, 0, 1, 3, 6);
        Lamps(3.5f, 6);
    }

    [Fact]
    public void Level17WantsTheFizSwitchAheadOfTheSwitchPairs()
    {
        Assert.True(Won<Level17>("17", () => FizAheadOfPairs(true)));
        Fresh();
        Assert.False(Won<Level17>("17", () => FizAheadOfPairs(false)));
    }

    /// <summary>Level 18's circuit: two lamps behind the fiz switch, and one more behind each other switch.
    /// bypass feeds "faz" past the fiz switch too; without fiz none is the fiz one.</summary>
    static void FizAndBranches(bool bypass, bool fiz = true)
    {
        Switch(-4.5f, 2.5f, false).fiz = fiz;
        // Worked case: without bypass the feed meets the fiz switch at -5.5, and power reaches
        // -3.5 only through it; with bypass the feed lands at -3.5 itself, where the row and all
        // three links start, so every lamp is powered whatever the fiz switch does.
        Feed(2.5f, bypass ? -3.5f : -5.5f);
        Row(2.5f, -3.5f, -1.5f);
        Lamps(2.5f, -1.5f, 0);
        // Three more branches leave (-3.5, 2.5) for rows 4.2, -1 and -3, each through its own
        // switch at x = -1 to one lamp.
        Switch(-1, 4.2f);
        Link(null, -3.5f, 2.5f, -3.5f, 4.2f, -2, 4.2f);
        Row(4.2f, 0, 2);
        Lamps(4.2f, 2);
        Switch(-1, -1);
        Link(null, -3.5f, 2.5f, -3.5f, -1, -2, -1);
        Row(-1, 0, 3.5f);
        Lamps(-1, 3.5f);
        Switch(-1, -3, false);
        Link(null, -3.5f, 2.5f, -3.5f, -3, -2, -3);
        Row(-3, 0, 1.5f);
        Lamps(-3, 1.5f);
    }

    [Fact]
    public void Level18WantsEveryLampBehindTheFizSwitch()
    {
        Assert.True(Won<Level18>("18", () => FizAndBranches(false)));
        Fresh();
        // The bypass feed must lose even with fiz set.
        Assert.False(Won<Level18>("18", () => FizAndBranches(true)));
        Fresh();
        // Without the fiz mark the otherwise winning layout must lose.
        Assert.False(Won<Level18>("18", () => FizAndBranches(false, false)));
    }
}
