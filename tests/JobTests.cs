/*
 * Plays the whole game through Program's typed commands and checks the printed screen and the
 * stored PlayerPrefs, one xUnit fact per player-facing job. Each test starts from a fresh run
 * built by the constructor. Play feeds commands in order and returns the screen after the last
 * one, Energy reads the stored total, WaitForPopUp polls second by second for a timed pop-up, and
 * PlayAgain ends a run with Escape and starts a new one on the same prefs file. Prefs are seeded
 * with SetString or SetInt before the commands, so costs and bonuses can be checked as exact
 * numbers.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using ScottGarland;
using UnityEngine;
using Xunit;

// The engine stand-in is static, as Unity's is: tests run one at a time, each on a fresh scene 0 and empty PlayerPrefs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/design.md, played from the example's commands as a player would.
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each fact gets its own run; a test that calls
    /// Begin again, as the analytics one does, simply replaces it.
    /// </summary>
    public JobTests() => Program.Begin(null);

    // Runs the commands and gives the screen after them.
    public static string Play(params string[] commands)
    {
        // Commands run strictly in order, each with its own frames, and only the screen after the
        // last one is returned.
        foreach (var command in commands) Program.Command(command);
        return Program.Screen();
    }

    /// <summary>
    /// TotalEnergy is stored as a decimal string, so it is read back through BigInteger; a check
    /// such as Energy() &gt; 0 goes through the implicit long conversion.
    /// </summary>
    public static BigInteger Energy() => new BigInteger(PlayerPrefs.GetString("TotalEnergy"));

    [Fact]
    public void RightKeySpinsTheSpinnerAndEarnsEnergy()
    {
        // Begin already ran 0.4 s. One arrow press and 2 s later, the spinner reports 1.8 RPM, 3.0
        // s left before it stops, and two counted tours.
        var screen = Play("right", "wait 2");

        Assert.Contains("RPMText: 1.8\n", screen);
        Assert.Contains("remainingSecondsForStop: 3.0\n", screen);
        Assert.True(Energy() > 0);
        Assert.Equal("2", PlayerPrefs.GetString("TourCounter"));
    }

    [Fact]
    public void SwipesSpinTheSpinnerEachWay()
    {
        // The transform is taken before any spin. The left swipe ends at x 200 from a start at
        // 500, and the right one at 800. Unity's eulerAngles.y lies in 0 to 360, so the left swipe
        // must raise the angle a little, and the right swipe must turn it back through zero into
        // 180 to 359.
        var spinner = GameManager.instance.currentSelectedSpinner.transform;

        Assert.Contains("RPMText: 3.0\n", Play("swipe left"));
        Play("wait 0.5");
        Assert.InRange(spinner.rotation.eulerAngles.y, 1f, 180f);
        Play("swipe right", "wait 1");
        Assert.InRange(spinner.rotation.eulerAngles.y, 180f, 359f);
        Assert.True(Energy() > 0);
    }

    [Fact]
    public void EnergyAndTheLifetimeEnergyAreShownWithTheirUnits()
    {
        // Both totals sit just under a unit step. Any energy the spin earns pushes 995 past 1000
        // (shown as 1k) and 999995 past 1000000 (shown as 1 zeptowatt).
        PlayerPrefs.SetString("TotalEnergy", "995");
        PlayerPrefs.SetString("TotalGainedEnergy", "999995");

        var screen = Play("right", "wait 2");

        Assert.Contains("totalEnergyText: Energy:1k\n", screen);
        Assert.Contains("energyText: 1 zeptowatt\n", screen);
    }

    [Fact]
    public void UpgradesCostEnergyAndRaiseTheLevelAndThePrice()
    {
        // From 1000, three level-1 upgrades leave 850, so together they cost 150. Force alone
        // costs 75 (100 leaves 25 in the saved-progress test), which leaves 75 for momentum and
        // resistance together.
        PlayerPrefs.SetString("TotalEnergy", "1000");

        var screen = Play("click upgradeForce", "click upgradeMomentum", "click upgradeResistance");

        Assert.Contains("forceLevelText: 2\n", screen);
        Assert.Contains("forceUpgradePriceText: 82\n", screen);
        // Force at level 2 is compared to three decimals, so float rounding of 2.2 still passes.
        Assert.Equal(2.2, GameManager.instance.currentSelectedSpinnerReferance.spinner_Force, 3);
        Assert.Contains("momentumLevelText: 2\n", screen);
        Assert.Contains("momentumUpgradePriceText: 53\n", screen);
        Assert.Contains("resistanceLevelText: 2\n", screen);
        Assert.Contains("resistanceUpgradePriceText: 26\n", screen);
        Assert.Equal("850", PlayerPrefs.GetString("TotalEnergy"));
    }

    [Fact]
    public void PlazmaMarketDoublesTheEnergy()
    {
        // Doubling takes all 50 plazma. 600 becomes 1200, which the screen shows rounded down to
        // 1k.
        PlayerPrefs.SetString("TotalEnergy", "600");
        PlayerPrefs.SetInt("TotalPlazma", 50);

        var screen = Play("click doubleEnergy", "click buy", "wait 0.4");

        Assert.Contains("totalEnergyText: Energy:1k\n", screen);
        Assert.Equal("1200", PlayerPrefs.GetString("TotalEnergy"));
        Assert.Contains("totalPlazmaTxt: 0\n", screen);
    }

    // Waits until a power-up or plazma shows (every 180 s) and gives its label.
    public static string WaitForPopUp(string name)
    {
        // The group (.*) stops at the line end, so it captures just the label line: for example,
        // "powerUpLabel: X5 FORCE" gives X5 FORCE.
        var label = new Regex(name + "Label: (.*)\n");
        // Polls once per game second, up to 181 times (just past the 180 s spacing), and stops
        // early once the label is on screen. If the label never shows, the failed match yields an
        // empty string.
        for (int second = 0; second < 181 && !label.IsMatch(Program.Screen()); second++) Program.Command("wait 1");
        return label.Match(Program.Screen()).Groups[1].Value;
    }

    [Fact]
    public void PowerUpShowsAndActsWhenClickedThenExpires()
    {
        var powerUps = RandomPowerUpGenerator.instance;
        // Any of the three power-up kinds may appear, so the label is only checked against the
        // set.
        Assert.Contains(WaitForPopUp("powerUp"), new[] { "X5 FORCE", "TITANIUM BEARINGS", "WD50" });

        Assert.DoesNotContain("powerUpLabel", Play("click powerUp"));
        Assert.True(powerUps.isX5ForceActive || powerUps.isTitaniumBearingsActive || powerUps.isWD50Active);
        // 16 s outlasts every power-up: RuleTests sees X5 FORCE end after 10 s and the other two
        // after 15 s.
        Play("wait 16");
        Assert.False(powerUps.isX5ForceActive || powerUps.isTitaniumBearingsActive || powerUps.isWD50Active);
    }

    [Fact]
    public void PlazmaShowsAndGivesOnePlazmaWhenClicked()
    {
        Assert.Equal("PLAZMA", WaitForPopUp("plazma"));

        var screen = Play("click plazma");

        Assert.Contains("totalPlazmaTxt: 1\n", screen);
        Assert.DoesNotContain("plazmaLabel", screen);
    }

    [Fact]
    public void RewardedAdGivesX2EnergyForAnHour()
    {
        var screen = Play("click x2Bonus", "wait 1.5");

        Assert.Contains("x2EnergyActiveText: x2 energy active\n", screen);
        Assert.Equal(2f, GameManager.instance.energyMultiplier);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalAdWatch"));

        // The saved start is backdated 61 minutes, written as the current culture's DateTime text.
        // That puts it one minute past the hour, and the next frames must end the bonus.
        PlayerPrefs.SetString("x2SavedTime", DateTime.Now.AddMinutes(-61).ToString());

        Assert.DoesNotContain("x2EnergyActiveText", Play("wait 1.5"));
        Assert.Equal(1f, GameManager.instance.energyMultiplier);
    }

    // Plays a first run on a prefs file and quits with Escape, then starts the next run on it and gives its first screen.
    public static string PlayAgain(Action firstRun)
    {
        // Each call gets its own temporary file, so the second run can see only what the first one
        // saved there.
        var prefsFile = Path.GetTempFileName();
        Program.Begin(prefsFile);
        firstRun();
        // The check on Host.stopped makes sure the second Begin follows a real end of the run by
        // Escape, not a mere reload.
        Play("quit");
        Assert.True(Host.stopped);
        Program.Begin(prefsFile);
        // The file is deleted once the second run has loaded it. The returned screen is the one
        // after that run's first 0.4 s.
        File.Delete(prefsFile);
        return Program.Screen();
    }

    [Fact]
    public void ComeBackBonusPaysForTheTimeTheSpinnerWasStillToTurnWithTheRestartBonus()
    {
        // A push followed at once by quitting earns 12 energy offline, and the next run adds it to
        // the stored total.
        Assert.Contains("comeBackBonusPanel: You got 12 energy from being offline!\n", PlayAgain(() => Play("right")));
        Assert.Equal("12", PlayerPrefs.GetString("TotalEnergy"));

        // With RestartBonus 200 set before the push, the same offline stretch pays 37 instead of
        // 12.
        var screen = PlayAgain(() =>
        {
            PlayerPrefs.SetString("RestartBonus", "200");
            Play("right");
        });

        Assert.Contains("comeBackBonusPanel: You got 37 energy from being offline!\n", screen);

        // With bonus 50, 2 s of spinning earn 10 in-game, and the time still left to turn then
        // pays 18 offline.
        screen = PlayAgain(() =>
        {
            PlayerPrefs.SetString("RestartBonus", "50");
            Play("right", "wait 2");
            Assert.Equal("10", PlayerPrefs.GetString("TotalEnergy"));
        });

        Assert.Contains("comeBackBonusPanel: You got 18 energy from being offline!\n", screen);
    }

    [Fact]
    public void RestartClearsTheLevelsAndKeepsThePlazmaAndTheBonusThatItApplies()
    {
        // With 20000 tours the restart offer reads 200%. RateUs -1, the value that refusing to
        // rate stores, is seeded to check that a restart keeps it.
        PlayerPrefs.SetString("TotalEnergy", "100");
        PlayerPrefs.SetString("TourCounter", "20000");
        PlayerPrefs.SetInt("TotalPlazma", 7);
        PlayerPrefs.SetInt("RateUs", -1);

        var screen = Play("click upgradeForce", "click restart");

        Assert.Contains("restartPanel: You will get %200 bonus if you choose to restart now. \n Current bonus: %0\n", screen);
        screen = Play("click restartNow", "wait 0.1");
        Assert.Contains("youRestartedGamePanel: You restarted the game with %200 bonus!\n", screen);
        // Restart empties energy and tours and puts force back to level 1, while LastForceLevel
        // keeps the 2 reached before.
        Assert.Equal(("0", "0", 1, 2), (PlayerPrefs.GetString("TotalEnergy"), PlayerPrefs.GetString("TourCounter"),
            PlayerPrefs.GetInt("ForceLevel"), PlayerPrefs.GetInt("LastForceLevel")));
        Assert.Equal((7, -1, "200"), (PlayerPrefs.GetInt("TotalPlazma"), PlayerPrefs.GetInt("RateUs"), PlayerPrefs.GetString("RestartBonus")));

        // From 0 energy, one push and 2 s earn 21 with bonus 200, against 10 with bonus 50 in the
        // come-back test.
        Play("close", "right", "wait 2");

        Assert.Equal("21", PlayerPrefs.GetString("TotalEnergy"));
    }

    [Fact]
    public void RateUsPopsUpEveryFiveMinutesUntilRated()
    {
        // Begin already ran 0.4 s, so the popup must appear between 299.4 and 300.4 s of play.
        Assert.DoesNotContain("rateusPanel", Play("wait 299"));
        Assert.Contains("rateusPanel: Do you like the game? Rate us!\n", Play("wait 1"));
        Assert.DoesNotContain("rateusPanel", Play("click rateLater"));
        Assert.Contains("rateusPanel", Play("wait 300"));
        // Opening the rating page shows up as one line on standard output. It is captured only
        // around the click, so no other output mixes in.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        Play("click rateNow");
        Console.SetOut(console);

        Assert.Equal("OpenURL www.google.com.tr\n", output.ToString());
        Assert.DoesNotContain("rateusPanel", Play("wait 300"));
    }

    [Fact]
    public void SoundTurnsOffAndOn()
    {
        // Each click toggles the sound, and off is stored as Sound 0.
        Assert.Contains("soundImageHolder: Sound OFF\n", Play("click sound"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Contains("soundImageHolder: Sound ON\n", Play("click sound"));
    }

    [Fact]
    public void ChangeSpinnerPutsTheSecondSpinnerInPlace()
    {
        var first = GameManager.instance.currentSelectedSpinner;

        var screen = Play("click changeSpinner", "right");

        // A destroyed Unity object converts to false, so this checks that the first spinner was
        // destroyed, not just hidden.
        Assert.False(first);
        Assert.Equal("spinner1", GameManager.instance.currentSelectedSpinner.name);
        Assert.Contains("remainingSecondsForStop: 10.0\n", screen);
    }

    [Fact]
    public void AnalyticsLogsTheSessionUpgradesAndWatchedAds()
    {
        // Debug.Log lines arrive on standard error. Standard error is redirected before a second
        // Begin, so that run's StartSession line is captured too.
        var log = new StringWriter();
        var console = Console.Error;
        Console.SetError(log);
        Program.Begin(null);
        PlayerPrefs.SetString("TotalEnergy", "100");
        Play("click upgradeForce", "click x2Bonus");
        Console.SetError(console);

        Assert.Contains("GoogleAnalyticsV4 StartSession\n", log.ToString());
        Assert.Contains("GoogleAnalyticsV4 LogEvent InGame | UPGRADE_COUNT | UPGRADED | 4\n", log.ToString());
        Assert.Contains("GoogleAnalyticsV4 LogEvent InGame | Watched Ad | Ad finished | 1\n", log.ToString());
    }

    [Fact]
    public void ProgressIsSavedBetweenRunsAndEscapeQuits()
    {
        var screen = PlayAgain(() =>
        {
            // 100 minus the 75 of the first force upgrade leaves 25. The next price, the sound
            // setting and the energy all come back from the file in the next run.
            PlayerPrefs.SetString("TotalEnergy", "100");
            Play("click upgradeForce", "click sound");
        });

        Assert.Contains("forceUpgradePriceText: 82\n", screen);
        Assert.Contains("soundImageHolder: Sound OFF\n", screen);
        Assert.Equal("25", PlayerPrefs.GetString("TotalEnergy"));
    }
}
