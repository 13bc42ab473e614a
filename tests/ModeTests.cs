/*
 * Drives the Survival and TimeMode scenes through the shared GameTest helpers (Load, NextWave,
 * Wait, Spawn, Player.Tap) and checks levels, difficulty, clock, pickups and end-of-round saving
 * in PlayerPrefs. Each test enters a mode through Enter, then either steps waves directly or lets
 * simulated time run. Static state such as Score.score, CheckHeart.timerDefault and
 * CheckHeart.myheart is set before or read after the run. Several tests check UnityHost.Errors at
 * the end, so spawning paths must not log errors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ModeTests : GameTest
{
    /// <summary>
    /// Always loads Start before the mode scene, the same order a player takes from the menu.
    /// </summary>
    static void Enter(string mode)
    {
        Load("Start");
        Load(mode);
    }

    [Fact]
    public void TwoClearedWavesRaiseTheSurvivalLevelWithAThreeSecondBanner()
    {
        Enter("Survival");
        var survival = Find<SurvivalManager>();
        Assert.Equal("level 1", survival.currenLevelTxt.text);
        Assert.NotEmpty(Enemies());
        // Each NextWave clears the current wave; the second one completes level 1.
        NextWave();
        Assert.NotEmpty(Enemies());
        NextWave();
        Assert.Equal(2, survival.currentLevelSurvival);
        Assert.True(survival.levelNext.activeSelf);
        // The banner shows the new level number alone, while the level label gets the "level "
        // prefix.
        Assert.Equal(("2", "level 2"), (survival.currentLevelNext.text, survival.currenLevelTxt.text));
        // The banner lasts about three seconds: at 2.8 s the field is still empty, and by 3.1 s
        // the banner is gone and spawning has resumed.
        Wait(2.8f);
        Assert.Empty(Enemies());
        Wait(0.3f);
        Assert.False(survival.levelNext.activeSelf);
        Assert.NotEmpty(Enemies());
    }

    [Fact]
    public void EveryThirdLevelIsHarderOnce()
    {
        Enter("Survival");
        var survival = Find<SurvivalManager>();
        // Two passes of two waves plus the 3.1 s banner take the run from level 1 to level 3.
        for (int level = 1; level < 3; level++)
        {
            NextWave();
            NextWave();
            Wait(3.1f);
        }
        Assert.Equal(3, survival.currentLevelSurvival);
        Assert.Equal((3, 5), (survival.minspeed, survival.maxspeed));
        // Waiting a second and reading the speeds again shows the raise happened once on entering
        // level 3 and is not repeated every frame.
        Wait(1f);
        Assert.Equal((3, 5), (survival.minspeed, survival.maxspeed));
        Assert.InRange(survival.speedGeneral, 3, 4);
        // Level 3 has three waves.
        NextWave();
        NextWave();
        Assert.Equal(3, survival.currentLevelSurvival);
        NextWave();
        Assert.Equal(4, survival.currentLevelSurvival);
    }

    [Fact]
    public void LateLevelsSpawnHugeWavesAndBossesWhole()
    {
        // Seed 664 draws a Huge wave at level 12 whose first follow-up lands on the front slot
        // drawn for it; seed 1 draws bosses at level 15, where level / 2 passes the boss list.
        foreach (var (level, seed) in new[] { (12, 664), (15, 1) })
        {
            Enter("Survival");
            // The level is set straight after loading, so the seeded wave that follows is built
            // for level 12 or 15.
            Find<SurvivalManager>().currentLevelSurvival = level;
            SeededWave(seed);
            Assert.True(Enemies().Length > 1);
        }
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void SurvivalEndsOnTheThirdHeartAndSavesCoinsBestScoreAndTopList()
    {
        // The existing coins and top three survival scores are set first, so the new score's merge
        // into them can be checked.
        PlayerPrefs.SetInt("coinScore", 30);
        PlayerPrefs.SetInt("survival0", 200);
        PlayerPrefs.SetInt("survival1", 100);
        PlayerPrefs.SetInt("survival2", 50);
        Enter("Survival");
        Score.score = 120;
        // Forty seconds with no taps lets enough enemies through to use up the hearts.
        Wait(40);
        Assert.Equal(3, CheckHeart.myheart);
        Assert.True(CheckHeart.instanceCheckHeart.gameOverLevelDialog.activeSelf);
        // Coins add the round's score (30 + 120 = 150); the best score and Object3 both take 120.
        Assert.Equal((150, 120, 120), (PlayerPrefs.GetInt("coinScore"), PlayerPrefs.GetInt("highScoreSurvival"), PlayerPrefs.GetInt("Object3")));
        // 120 goes in below 200 and pushes 100 and 50 down one slot each, giving 200, 120, 100,
        // 50, with the unset fifth slot reading 0.
        Assert.Equal(new[] { 200, 120, 100, 50, 0 }, Enumerable.Range(0, 5).Select(i => PlayerPrefs.GetInt("survival" + i)));
        Assert.False(Find<Score>().checkMulti.activeSelf);

        // A lower score the next time keeps the best and the list.
        Find<UIStoryManager>().Restart();
        // One frame lets the reloaded scene start before the score is set.
        UnityHost.Step(Player.Frame);
        Score.score = 90;
        Wait(40);
        // Coins still add up (150 + 90 = 240), but 90 does not beat the best of 120.
        Assert.Equal((240, 120), (PlayerPrefs.GetInt("coinScore"), PlayerPrefs.GetInt("highScoreSurvival")));
        Assert.Equal(120, PlayerPrefs.GetInt("survival1"));
    }

    [Fact]
    public void TimeModeEndsAtZeroAndSavesItsOwnTopList()
    {
        PlayerPrefs.SetInt("timerush0", 500);
        Enter("TimeMode");
        Score.score = 700;
        // With two seconds on the clock, the 3.5 s wait is enough to end the round.
        CheckHeart.timerDefault = 2;
        Wait(3.5f);
        Assert.True(CheckHeart.instanceCheckHeart.gameOverLevelDialog.activeSelf);
        Assert.Equal((700, 700, 700), (PlayerPrefs.GetInt("coinScore"), PlayerPrefs.GetInt("highScoreTimeMode"), PlayerPrefs.GetInt("Object4")));
        // The 700 takes the first timerush slot and moves the earlier 500 to the second.
        Assert.Equal((700, 500), (PlayerPrefs.GetInt("timerush0"), PlayerPrefs.GetInt("timerush1")));
        // Time mode writes only its own list; survival0 stays unset.
        Assert.Equal(0, PlayerPrefs.GetInt("survival0"));
    }

    [Fact]
    public void ABrainPickupAddsABrainInSurvivalButNotInLevelMode()
    {
        Enter("Survival");
        ClearField();
        // Waiting for the boss animation and one more frame is what makes a Brain-tagged object
        // appear.
        var huge = Spawn(Find<SurvivalManager>().allBoss[5], 0, 1).GetComponent<HugeBOSS>();
        huge.WaitAnitionFinish();
        UnityHost.Step(Player.Frame);
        var brain = GameObject.FindGameObjectWithTag("Brain");
        Player.Tap(brain.transform.position);
        // Unity's equality makes a destroyed object compare equal to null, so this shows the tap
        // destroyed the brain.
        Assert.True(brain == null);
        Assert.Equal((1, "1"), (PlayerPrefs.GetInt("countBrainHit"), Find<CheckMultiTouch>().bonusTxt.text));

        // In level 4, tapping item[0] of the same boss prefab leaves the object alive and the
        // count at 1.
        var spawner = PlayLevel(4);
        ClearField();
        var levelBrain = Spawn(spawner.allBoss[5].GetComponent<HugeBOSS>().item[0], 0, 1);
        Player.Tap(levelBrain.transform.position);
        Assert.True(levelBrain != null);
        Assert.Equal(1, PlayerPrefs.GetInt("countBrainHit"));
    }

    [Fact]
    public void TheClockRunsFromOneThirtyAndTurnsRedForTheLastTenSeconds()
    {
        Enter("TimeMode");
        var hearts = CheckHeart.instanceCheckHeart;
        Assert.Equal("1:30", hearts.timerTXT.text);
        Wait(1f);
        Assert.Equal("1:29", hearts.timerTXT.text);
        Wait(9f);
        Assert.Equal("1:20", hearts.timerTXT.text);
        // After 1 + 9 + 70 = 80 s, 10 s remain; from here the text is red and the round is still
        // running.
        Wait(70f);
        Assert.Equal("0:10", hearts.timerTXT.text);
        Assert.Equal(Color.red, hearts.timerTXT.color);
        Assert.False(hearts.gameOverLevelDialog.activeSelf);
        // Thirteen more seconds go past zero; the clock stops at 0 and hides spawmm.
        Wait(13f);
        Assert.Equal((0, "0:00"), (CheckHeart.timerDefault, hearts.timerTXT.text));
        Assert.False(hearts.spawmm.activeSelf);
        Assert.True(hearts.gameOverLevelDialog.activeSelf);
        Assert.Equal(0, CheckHeart.myheart);
        // A round left early keeps its seconds; the level played next runs no clock.
        Enter("TimeMode");
        Wait(2f);
        PlayLevel(4);
        Wait(2f);
        // Two seconds of the second round leave 90 − 2 = 88, and two more seconds in the level
        // don't lower it.
        Assert.Equal(88, CheckHeart.timerDefault);
    }

    [Fact]
    public void ATimePickupAddsFiveSeconds()
    {
        Enter("TimeMode");
        ClearField();
        var pickup = Spawn(Find<TimerModeManager>().allBoss[4].GetComponent<HugeBOSS>().item[1], 0, 1);
        int left = CheckHeart.timerDefault;
        Player.Tap(pickup.transform.position);
        Assert.True(pickup == null);
        // A tap on item[1] of the fifth boss prefab removes it and adds exactly five seconds.
        Assert.Equal(left + 5, CheckHeart.timerDefault);
    }

    [Fact]
    public void DifficultyFollowsTheTimeLeftAndHugeWavesComeFromThirty()
    {
        Enter("TimeMode");
        var time = Find<TimerModeManager>();
        Assert.Equal((2, 5), (time.minspeed, time.maxspeed));
        // For 40 waves at the full clock, no Huge-tagged wave appears.
        for (int wave = 0; wave < 40; wave++)
        {
            NextWave();
            Assert.Null(GameObject.FindGameObjectWithTag("Huge"));
        }
        // Speed ranges go by time left: 60 and 45 give (3, 5), 30 gives (4, 6), and 10 gives (6,
        // 7).
        foreach (var (left, speeds) in new[] { (60, (3, 5)), (45, (3, 5)), (30, (4, 6)), (10, (6, 7)) })
        {
            CheckHeart.timerDefault = left;
            UnityHost.Step(Player.Frame);
            Assert.Equal(speeds, (time.minspeed, time.maxspeed));
            if (left == 30)
            {
                bool huge = false;
                // Huge waves are drawn at random, so up to 60 waves are tried before requiring
                // one.
                for (int wave = 0; wave < 60 && !huge; wave++)
                {
                    NextWave();
                    huge = GameObject.FindGameObjectWithTag("Huge") != null;
                }
                Assert.True(huge);
                // Seed 664 draws a Huge wave whose first follow-up lands on the front slot drawn for it.
                SeededWave(664);
                Assert.NotNull(GameObject.FindGameObjectWithTag("Huge"));
                Assert.True(Enemies().Length > 1);
            }
        }
        Assert.Empty(UnityHost.Errors);
    }
}
