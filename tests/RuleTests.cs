/*
 * Pins the numeric rules the jobs rest on: the unit thresholds of both energy displays, how
 * lifetime energy relates to spending, multi-level upgrades that stop at a shortfall, market items
 * and their durations, each power-up's effect and expiry, unclicked pop-ups, and refusing to rate.
 * It reuses JobTests' Play, WaitForPopUp and Energy through the static import. It starts from a
 * fresh run per test and seeds PlayerPrefs directly to reach edge values quickly.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static JobTests;

// The rules, branches and error paths that the jobs rest on, related cases grouped.
public class RuleTests
{
    public RuleTests() => Program.Begin(null);

    [Fact]
    public void EnergyUnitsChangeAtEachThousand()
    {
        // Each step up is one more group of three digits: 999 stays plain, 1000 shows 1k, 1000000
        // shows 1m, and digits below the leading group are dropped.
        foreach (var (energy, shown) in new[] { ("999", "Energy:999"), ("1000", "Energy:1k"), ("1000000", "Energy:1m") })
        {
            PlayerPrefs.SetString("TotalEnergy", energy);
            Assert.Contains("totalEnergyText: " + shown + "\n", Play("wait 0.4"));
        }
        // The lifetime display moves one SI prefix per group of three digits, starting from yocto.
        // 999999 is 999 yoctowatt and 1000000 is 1 zeptowatt. 5 followed by 18 zeros passes atto,
        // femto and pico to reach 5 nanowatt.
        foreach (var (energy, shown) in new[] { ("999999", "999 yoctowatt"), ("1000000", "1 zeptowatt"), ("5000000000000000000", "5 nanowatt") })
        {
            PlayerPrefs.SetString("TotalGainedEnergy", energy);
            Assert.Contains("energyText: " + shown + "\n", Play("wait 0.1"));
        }
    }

    [Fact]
    public void LifetimeEnergyCountsEachGainOnceAndNeverFallsAfterAnUpgrade()
    {
        PlayerPrefs.SetString("TotalEnergy", "1000");
        PlayerPrefs.SetString("TotalGainedEnergy", "1000");

        Play("click upgradeForce", "right", "wait 3");

        // Both totals start at 1000, and the upgrade takes 75, leaving 925. Whatever is earned
        // afterwards must raise TotalEnergy above 925 by exactly what it adds to the lifetime
        // total. So spending never lowers the lifetime count, and no gain is counted twice.
        var gained = long.Parse(PlayerPrefs.GetString("TotalGainedEnergy")) - 1000;
        Assert.True(gained > 0);
        Assert.Equal(gained, long.Parse(PlayerPrefs.GetString("TotalEnergy")) - 925);
    }

    [Fact]
    public void TenLevelsAtOnceWithThreePlazmaAndTheTierPanelOnlyTheFirstTimeTheTenthIsReached()
    {
        PlayerPrefs.SetString("TotalEnergy", "5000");

        // With x10 one click buys ten force levels. 5000 falls to 3833, so levels 1 to 10 cost
        // 1167 in all, and the next price is 187.
        var screen = Play("click x10", "click upgradeForce");

        Assert.Contains("forceLevelText: 11\n", screen);
        Assert.Contains("forceUpgradePriceText: 187\n", screen);
        Assert.Contains("youEarnedNewTierLevelPanel: You earned a new tier level! +3 plazma\n", screen);
        Assert.Contains("totalPlazmaTxt: 3\n", screen);
        Assert.Equal("3833", PlayerPrefs.GetString("TotalEnergy"));

        // After a restart, force is back at level 1, so the same purchase reaches level 11 again.
        // Plazma stays at 3, so the tier reward is not paid a second time.
        Play("click restart", "click restartNow", "wait 0.1", "close");
        PlayerPrefs.SetString("TotalEnergy", "5000");
        screen = Play("click x10", "click upgradeForce");

        Assert.Contains("forceLevelText: 11\n", screen);
        Assert.DoesNotContain("youEarnedNewTierLevelPanel", screen);
        Assert.Contains("totalPlazmaTxt: 3\n", screen);
    }

    [Fact]
    public void TenLevelsAtOnceStopWhereTheEnergyRunsOutWithTheShortfallPanel()
    {
        // 160 pays for level 1 (75) and level 2 (82), 157 in all, leaving 3. Level 3 costs 90, so
        // the panel asks for 87 more, and buying stops there.
        PlayerPrefs.SetString("TotalEnergy", "160");

        var screen = Play("click x10", "click upgradeForce");

        Assert.Contains("forceLevelText: 3\n", screen);
        Assert.Contains("youDontHaveEnoughEnergy: You dont have enough energy! \n You need 87 more energies to upgrade force!\n", screen);
        Assert.Equal("3", PlayerPrefs.GetString("TotalEnergy"));
    }

    [Fact]
    public void MarketItemsCostPlazmaAndActForTheirTime()
    {
        var market = PlazmaMarketManager.instance;
        PlayerPrefs.SetString("TotalEnergy", "100");
        PlayerPrefs.SetString("TourCounter", "300");
        PlayerPrefs.SetInt("TotalPlazma", 865);

        // The four items together use up all 865 plazma, and multiplyBy10 turns 100 energy into
        // 1000.
        Play("click multiplyBy10", "click buy", "click earn4x", "click buy", "click earn50x", "click buy", "click doubleRestartBonus", "click buy");

        Assert.Equal("1000", PlayerPrefs.GetString("TotalEnergy"));
        Assert.Equal("6", PlayerPrefs.GetString("RestartBonus"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalPlazma"));
        Assert.Equal((4, 50), (market.earn4XMultiplier, market.earn50XMultiplier));
        // earn50x lasts 15 s and earn4x 300 s; each multiplier falls back to 1 when its time is
        // up.
        Play("wait 15");
        Assert.Equal((4, 1), (market.earn4XMultiplier, market.earn50XMultiplier));
        Play("wait 285");
        Assert.Equal(1, market.earn4XMultiplier);

        // close hides the open panels first. With no plazma left the purchase fails, and energy
        // stays at 1000.
        var screen = Play("close", "click doubleEnergy", "click buy");

        Assert.Contains("notEnoughPlazmaPanel: You dont have enough plazma!\n", screen);
        Assert.Equal("1000", PlayerPrefs.GetString("TotalEnergy"));
    }

    [Fact]
    public void EachPowerUpActsOnTheSpinThenExpires()
    {
        var powerUps = RandomPowerUpGenerator.instance;
        var seen = "";
        // Pop-ups come at random, so up to 40 rounds are tried until each kind's first letter (X,
        // T, W) has been seen once.
        for (int round = 0; round < 40 && seen.Length < 3; round++)
        {
            var label = WaitForPopUp("powerUp");
            if (seen.Contains(label[0]))
            {
                // A repeat is left unclicked. 5 s is enough for it to vanish, as the next test
                // shows, before waiting for the next one.
                Play("wait 5");
                continue;
            }
            seen += label[0];
            // The power-up is clicked, then the spinner is pushed and one short wait is run, so
            // its effect is on the screen.
            var screen = Play("click powerUp", "right", "wait 0.02");
            if (label == "X5 FORCE")
            {
                // X5 FORCE sets the multiplier to 5, and both the flag and the multiplier are
                // reset within 10 s.
                Assert.Equal(5f, powerUps.x5ForceMultiplier);
                Play("wait 10");
                Assert.Equal((false, 1f), (powerUps.isX5ForceActive, powerUps.x5ForceMultiplier));
            }
            else if (label == "TITANIUM BEARINGS")
            {
                // Titanium bearings show 9.0 RPM right after the push.
                Assert.Contains("RPMText: 9.0\n", screen);
                Play("wait 15");
                Assert.Equal((false, 1f), (powerUps.isTitaniumBearingsActive, powerUps.titaniumBearingsMultiplier));
            }
            else
            {
                // WD50 shows 15.0 s left to stop right after the push.
                Assert.Contains("remainingSecondsForStop: 15.0\n", screen);
                Play("wait 15");
                Assert.Equal((false, 1f), (powerUps.isWD50Active, powerUps.wd50Multiplier));
            }
        }
        Assert.Equal(3, seen.Length);
    }

    [Fact]
    public void PowerUpAndPlazmaVanishUnclickedAfterTheirLifeTime()
    {
        // The first power-up appears together with a plazma pop-up, so both labels are on screen
        // at once.
        WaitForPopUp("powerUp");
        Assert.Contains("plazmaLabel: PLAZMA\n", Program.Screen());

        // Left alone for 5 s, both pop-ups vanish, and no plazma is credited.
        var screen = Play("wait 5");

        Assert.DoesNotContain("Label", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("TotalPlazma"));
    }

    [Fact]
    public void RefusingToRateStopsThePopup()
    {
        // Refusing stores RateUs -1, and another 300 s bring no popup.
        Play("wait 300", "click rateNo");

        Assert.Equal(-1, PlayerPrefs.GetInt("RateUs"));
        Assert.DoesNotContain("rateusPanel", Play("wait 300"));
    }
}
