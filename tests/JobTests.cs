using ScottGarland;
using UnityEngine;
using Xunit;

// The engine stand-in is static, as Unity's is: tests run one at a time, each on a fresh scene 0 and empty PlayerPrefs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    public JobTests() => Program.Begin(null);

    static string Energy() => PlayerPrefs.GetString("TotalEnergy");

    [Fact]
    public void RightKeySpinsTheSpinnerAndEarnsEnergy()
    {
        Program.Command("right");
        Program.Command("wait 2");

        var screen = Program.Screen();
        Assert.Contains("RPMText: 1.8\n", screen);
        Assert.Contains("remainingSecondsForStop: 3.0\n", screen);
        Assert.True(new BigInteger(Energy()) > 0);
    }
}
