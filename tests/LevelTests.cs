/*
 * Checks how level data is read and how level play runs: waves and their layout, tap scoring and
 * chain combos, heart loss, game over, level clear, and the stars and brains that get saved.
 * LevelManager is loaded with UIManager.level set beforehand. Play tests start from PlayLevel and
 * use the fields of the spawner it returns. Enemies() gives the current wave, whose order the
 * layout test treats as a chain of neighbours.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelManagerReadsItsLevelFileAndShowsTheLevel()
    {
        // UIManager.level must be set before Load, because LevelManager reads it when the scene
        // loads.
        UIManager.level = 1;
        Load("Level");
        var data = Find<LevelManager>();
        Assert.Equal("level 1", data.txt.text);
        Assert.Equal((2, 5, 3, 1, 3, 1, 4, 2), (data.minZombieInt, data.maxZombieInt, data.timesWaveInt, data.minSpeedInt,
            data.maxSpeedInt, data.minDirectionInt, data.maxDirectionInt, data.limitRandomBossInt));

        // With no data file, reading the missing asset's text throws and the label stays unset.
        UIManager.level = 99;
        Load("Level");
        // Errors.Last throws if nothing was recorded, so this also fails when loading raised no
        // error.
        Assert.IsType<NullReferenceException>(UnityHost.Errors.Last());
        Assert.Equal("", Find<LevelManager>().txt.text);
    }
}

public class LevelPlayTests : GameTest
{
    static Vector3 At(GameObject g) => g.transform.position;

    [Fact]
    public void EachClearFieldStartsTheNextWaveAndTheLastOneIsMarkedFinal()
    {
        // Level 4 has three waves. The slider starts at 1 of 3, the first enemy is at y 6, and
        // each NextWave advances the slider by one. Only the third wave raises finalWave and
        // finalWaved.
        var spawner = PlayLevel(4);
        var slider = spawner.waveSlider.GetComponent<UnityEngine.UI.Slider>();
        Assert.Equal((1f, 3f), (slider.value, slider.maxValue));
        var first = Enemies();
        Assert.NotEmpty(first);
        Assert.Equal(6f, At(first[0]).y);
        Assert.False(spawner.finalWaved);
        NextWave();
        Assert.Equal(2f, slider.value);
        Assert.False(spawner.finalWave.activeSelf);
        NextWave();
        Assert.Equal(3f, slider.value);
        Assert.True(spawner.finalWave.activeSelf && spawner.finalWaved);
        Assert.Equal((5, 8), (spawner.levelM.GetComponent<LevelManager>().minZombieInt, spawner.levelM.GetComponent<LevelManager>().maxZombieInt));
    }

    [Fact]
    public void AWaveIsOneChainOfNeighboursThatNeverWrapsAcrossTheGridsEdges()
    {
        // Replays level 4 with 25 seeds and checks the first wave each time. It must start inside
        // x -2.5..2.5 at y 6, each enemy must be within one grid step of the one before it (1.01
        // absorbs float error), every y must stay in 6..10, and no two positions may be shared.
        for (int seed = 1; seed <= 25; seed++)
        {
            UnityEngine.Random.InitState(seed);
            PlayLevel(4);
            var wave = Enemies();
            Assert.InRange(At(wave[0]).x, -2.5f, 2.5f);
            Assert.Equal(6f, At(wave[0]).y);
            for (int i = 1; i < wave.Length; i++)
            {
                Vector3 a = At(wave[i - 1]), b = At(wave[i]);
                // A wrap from one edge to the other would be a jump such as -2.5 to 2.5, which is
                // 5 apart and fails this range.
                Assert.InRange(Math.Abs(a.x - b.x), 0f, 1.01f);
                Assert.InRange(Math.Abs(a.y - b.y), 0f, 1.01f);
                Assert.InRange(b.y, 6f, 10f);
            }
            Assert.Equal(wave.Length, wave.Select(At).Distinct().Count());
        }
    }

    [Fact]
    public void AHugeWaveFillsTheHalfItLeavesOpen()
    {
        // Seed 664 draws a Huge wave whose first follow-up lands on the front slot drawn for it.
        PlayLevel(20);
        // Dialogs are dismissed and a frame stepped so the seeded wave starts in a running level.
        Player.DismissDialogs();
        UnityHost.Step(Player.Frame);
        SeededWave(664);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Huge"));
        Assert.True(Enemies().Length > 1);
        // The follow-up that lands on the Huge's slot must not raise an error.
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TapsKillScoreAndChainCombos()
    {
        var spawner = PlayLevel(4);
        ClearField();
        var zombie = spawner.allZombie[0];
        // Two zombies and a dog share one row, 2 apart.
        GameObject a = Spawn(zombie, -2, 0), b = Spawn(zombie, 0, 0), dog = Spawn(spawner.dogObject, 2, 0);
        // The first kill of a chain scores 11, that is 10 plus a chain length of 1, and leaves one
        // DestroyObject and one DestroyBasic effect.
        Player.Tap(At(a));
        Assert.True(a == null);
        Assert.Equal(11, Score.score);
        Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(DestroyObject)));
        Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(DestroyBasic)));
        // The second kill scores 12 (10 + 2). combo[2] shows "2" and Object0 has counted both
        // kills.
        Player.Tap(At(b));
        Assert.Equal(11 + 12, Score.score);
        var combo = Find<CheckMultiTouch>().combo[2];
        Assert.True(combo.gameObject.activeSelf);
        Assert.Equal("2", combo.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(2, PlayerPrefs.GetInt("Object0"));

        // A tap on empty ground at (0, -2) resets comboInt to 0.
        Player.Tap(new Vector3(0, -2, 0));
        Assert.Equal(0, CheckHeart.comboInt);
        // The dog starts a new chain at length 1 and adds nothing to the score, but Object1 counts
        // it.
        Player.Tap(At(dog));
        Assert.True(dog == null);
        Assert.Equal(23, Score.score);
        Assert.Equal(1, PlayerPrefs.GetInt("Object1"));

        // A mother counts twice in the chain and leaves a child zombie, which scores flat.
        var mother = Spawn(spawner.allBoss[2], 0, 1);
        var showChild = mother.GetComponent<MotherChildBOSS>().tranformShowChild.position;
        Player.Tap(At(mother));
        // The dog plus a mother counted twice makes comboInt 3, and the mother adds 20 plus that
        // 3.
        Assert.Equal(3, CheckHeart.comboInt);
        Assert.Equal(23 + 20 + 3, Score.score);
        // The child appears at the mother's tranformShowChild x and needs one frame before it can
        // be tapped. It adds a flat 5 and leaves comboInt at 3.
        var child = GameObject.FindGameObjectWithTag("ChildZombie");
        Assert.Equal(showChild.x, At(child).x, 3);
        UnityHost.Step(Player.Frame);
        Player.Tap(At(child));
        Assert.Equal((46 + 5, 3), (Score.score, CheckHeart.comboInt));

        // Ghosts and caps score from the second kill of a chain on.
        Player.Tap(new Vector3(0, -2, 0));
        var ghost = Spawn(spawner.allBoss[0], -1.5f, 1);
        Player.Tap(At(ghost));
        Assert.True(ghost == null);
        // The ghost is the first kill of a new chain and adds nothing. The cap, as the second
        // kill, adds 15 plus a chain bonus of 2.
        Assert.Equal(51, Score.score);
        var cap = Spawn(spawner.allBoss[1], 1.5f, 1);
        Player.Tap(At(cap));
        Assert.Equal(51 + 15 + 2, Score.score);
    }

    [Fact]
    public void TappingAChildEndsTheGame()
    {
        var spawner = PlayLevel(4);
        // A tapped child sets myheart straight to 3 and deactivates the spawner, and the game-over
        // dialog is up 0.6 s later.
        var child = Spawn(spawner.child, 0, 0);
        Player.Tap(At(child));
        UnityHost.Step(Player.Frame);
        Assert.Equal(3, CheckHeart.myheart);
        Assert.False(spawner.gameObject.activeSelf);
        Wait(0.6f);
        Assert.True(CheckHeart.instanceCheckHeart.gameOverLevelDialog.activeSelf);
        Assert.True(CheckHeart.instanceCheckHeart.checkcgameover);
    }

    [Fact]
    public void EnemiesReachingTheHeartLineCostHeartsAndTheThirdEndsTheGame()
    {
        var spawner = PlayLevel(4);
        var hearts = CheckHeart.instanceCheckHeart;
        // A child passes the line for free.
        Spawn(spawner.child, 0, -4);
        Wait(1f);
        Assert.Equal(0, CheckHeart.myheart);
        // A zombie at the same spot costs one heart, one vibration, and shows spawmm.
        Spawn(spawner.allZombie[0], 0, -4);
        Wait(1f);
        Assert.Equal((1, 1), (CheckHeart.myheart, UnityHost.Vibrations));
        Assert.True(hearts.spawmm.activeSelf);
        // Over 30 s more enemies reach the line until the third heart ends the game.
        Wait(30);
        Assert.Equal(3, CheckHeart.myheart);
        Assert.False(spawner.gameObject.activeSelf);
        Assert.True(hearts.gameOverLevelDialog.activeSelf);
        Assert.False(hearts.levelClearDialog.activeSelf);
        // Three hearts and the game-over buzz.
        Assert.Equal(4, UnityHost.Vibrations);
    }

    [Fact]
    public void ClearingTheNewestLevelSavesStarsUnlocksTheNextAndGivesBrains()
    {
        // Playing level 1 through without losing a heart saves 3 stars as Level1, sets
        // CurrentLevel to 2 and gives 2 brains. The bonus dialog appears after 0.7 s showing "2".
        PlayLevel(1);
        Player.DismissDialogs();
        Player.PlayRound(300);
        var hearts = CheckHeart.instanceCheckHeart;
        Assert.True(hearts.levelClearDialog.activeSelf);
        Assert.Equal(0, CheckHeart.myheart);
        Assert.Equal((3, 2, 2), (PlayerPrefs.GetInt("Level1"), PlayerPrefs.GetInt("CurrentLevel"), PlayerPrefs.GetInt("countBrainHit")));
        Assert.Equal(Score.score.ToString(), hearts.scoreDead.text);
        Assert.False(hearts.dialogBONUS.activeSelf);
        Wait(0.7f);
        Assert.True(hearts.dialogBONUS.activeSelf);
        Assert.Equal("2", hearts.bonusTXT.text);
    }

    [Fact]
    public void AReplayKeepsTheBetterStarsAndGivesBrainsOnlyForAnImprovement()
    {
        // first = 1 and CurrentLevel = 9 make level 4 a replay. Each pass loses one heart before
        // PlayRound, so its clear is worth 2 stars.
        PlayerPrefs.SetInt("first", 1);
        PlayerPrefs.SetInt("CurrentLevel", 9);
        PlayerPrefs.SetInt("Level4", 1);
        foreach (int saved in new[] { 1, 3 })
        {
            PlayerPrefs.SetInt("Level4", saved);
            var spawner = PlayLevel(4);
            Spawn(spawner.allZombie[0], 0, -4);
            Wait(1f);
            // countBrainHit is zeroed after the heart loss, so afterwards it holds only what the
            // clear gave.
            ShopBrainManager.countBrainHit = 0;
            Player.PlayRound(300);
            Assert.True(CheckHeart.instanceCheckHeart.levelClearDialog.activeSelf);
            Assert.Equal(1, CheckHeart.myheart);
            // With 1 star saved, the better 2 is kept and 1 brain is given. With 3 saved, the 3
            // stays and no brain is given.
            Assert.Equal(saved == 1 ? (2, 1) : (3, 0), (PlayerPrefs.GetInt("Level4"), ShopBrainManager.countBrainHit));
            // A replay never moves CurrentLevel.
            Assert.Equal(9, PlayerPrefs.GetInt("CurrentLevel"));
        }
    }
}
