/*
 * Checks that DialyCtrl allows one check-in a day: a fresh folder allows it, and SaveDialyDate
 * closes it with DialyIndex at 1.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DialyCtrlTests
{
    [Fact]
    public void CheckInIsAllowedOnceADayAndKeptInThePrefsFile()
    {
        string folder = Path.Combine(Path.GetTempPath(), "dialy-" + Guid.NewGuid().ToString("N"));
        Host.Reset(folder);
        Assert.True(DialyCtrl.Instance.canDialy);
        DialyCtrl.Instance.SaveDialyDate();
        Assert.False(DialyCtrl.Instance.canDialy);
        Assert.Equal(1, DialyCtrl.Instance.DialyIndex);

        // Resetting onto the same folder keeps today closed; a DialyDay one day back reopens it,
        // and the next save counts on to 2.
        Host.Reset(folder);
        Assert.False(DialyCtrl.Instance.canDialy);
        PlayerPrefs.SetString("DialyDay", DateTime.Today.AddDays(-1.0).ToString());
        Assert.True(DialyCtrl.Instance.canDialy);
        DialyCtrl.Instance.SaveDialyDate();
        Assert.Equal(2, DialyCtrl.Instance.DialyIndex);
    }
}
