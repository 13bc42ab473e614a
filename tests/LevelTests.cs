using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void L1_LevelManagerReadsItsLevelFileAndShowsTheLevel()
    {
        UIManager.level = 1;
        Load("Level");
        var data = Find<LevelManager>();
        Assert.Equal("level 1", data.txt.text);
        Assert.Equal((2, 5, 3, 1, 3, 1, 4, 2), (data.minZombieInt, data.maxZombieInt, data.timesWaveInt, data.minSpeedInt,
            data.maxSpeedInt, data.minDirectionInt, data.maxDirectionInt, data.limitRandomBossInt));

        // With no data file, reading the missing asset's text throws and the label stays unset.
        UIManager.level = 99;
        Load("Level");
        Assert.IsType<NullReferenceException>(UnityHost.Errors.Last());
        Assert.Equal("", Find<LevelManager>().txt.text);
    }
}
