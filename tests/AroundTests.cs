/*
 * Checks the game's side systems: reminder notifications, push setup, the rate prompt, camera fit,
 * effect clips, pickup bobbing, singleton lifetime, gift boosters and ads. Each test starts from
 * GameTest's reset and drives scenes with Load or PlayLevel. It advances time with UnityHost.Step
 * and Wait, then asserts on scene objects, PlayerPrefs and recorded static state such as
 * NotificationManager.scheduled.
 */
using System;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AroundTests : GameTest
{
    /// <summary>
    /// Assert.InRange is inclusive, so each window allows a delay anywhere between both bounds in
    /// hours.
    /// </summary>
    static void InHours(NotificationParams n, double from, double to)
        => Assert.InRange(n.Delay.TotalHours, from, to);

    [Fact]
    public void RemindersAreScheduledAtStartOnceForTheFirstLaunchAndAtQuit()
    {
        // The first launch expects three reminders: a short one, one about a day later and one a
        // few days out.
        Load("Start");
        var first = NotificationManager.scheduled.ToList();
        Assert.Equal(3, first.Count);
        InHours(first[0], 2, 6);
        InHours(first[1], 26, 50);
        InHours(first[2], 76, 124);
        // HasPlayed set to 1 is what marks later launches as not the first.
        Assert.Equal(1, PlayerPrefs.GetInt("HasPlayed"));
        Assert.All(first, n => Assert.Equal(first[0].Title, n.Title));

        // Quitting appends one short reminder, so the recorded list grows from 3 to 4.
        UnityHost.Quit();
        Assert.Equal(4, NotificationManager.scheduled.Count);
        InHours(NotificationManager.scheduled[3], 2, 6);

        // A second launch is not a first launch, so it expects two reminders, the earliest in the
        // 26 to 50 hour window.
        Load("Start");
        Assert.Equal(2, NotificationManager.scheduled.Count);
        InHours(NotificationManager.scheduled[0], 26, 50);
    }

    [Fact]
    public void PushIsInitializedAtStart()
    {
        Load("Start");
        Assert.Equal("YOUR_ONESIGNAL_APP_ID", OneSignal.appId);
        Assert.True(OneSignal.initialized);
        Assert.NotNull(OneSignal.openedHandler);
        Assert.Equal(OneSignal.OSInFocusDisplayOption.Notification, OneSignal.inFocusDisplayType);
    }

    [Fact]
    public void TheRateDialogAsksForTheRatePromptUnlessRated()
    {
        // Counts are compared with this baseline, not with zero.
        int before = ObraNor.RateManager.Instance.shown;
        UIStoryManager story = null;
        // The prompt need not appear on every clear, so level 8 is replayed up to 20 times until
        // it is active.
        for (int i = 0; i < 20 && (story == null || !story.rate.activeSelf); i++)
        {
            PlayLevel(8);
            story = Find<UIStoryManager>();
        }
        Assert.True(story.rate.activeSelf);
        Assert.Equal(before + 1, ObraNor.RateManager.Instance.shown);
        // ResetRate asks again, so the shown count rises a second time, to baseline plus 2.
        story.rate.GetComponent<TestCode>().ResetRate();
        Assert.Equal(before + 2, ObraNor.RateManager.Instance.shown);

        // Once Rated is 1, ten more plays must never open the prompt.
        PlayerPrefs.SetInt("Rated", 1);
        for (int i = 0; i < 10; i++)
        {
            PlayLevel(8);
            Assert.False(Find<UIStoryManager>().rate.activeSelf);
        }
    }

    [Theory]
    [InlineData(750, 1334, 5.56f)]
    [InlineData(640, 960, 4.66f)]
    [InlineData(768, 1280, 5.17f)]
    [InlineData(600, 800, 5f)]
    public void CameraSizeFitsTheScreensAspect(int width, int height, float size)
    {
        // Expected sizes are compared exactly as floats; for example, 750 by 1334 must give 5.56.
        UnityHost.SetScreen(width, height);
        PlayLevel(4);
        Assert.Equal(size, Camera.main.orthographicSize);
    }

    [Fact]
    public void RemainsFadeAndGoPickupsFloatLabelsAndStarsAreSwitchedByTheirClips()
    {
        var spawner = PlayLevel(4);
        var first = Spawn(spawner.allZombie[0], -1, 0);
        var second = Spawn(spawner.allZombie[0], 1, 0);
        Player.Tap(first.transform.position);
        Player.Tap(second.transform.position);
        // The cadaver and the blood are the first DestroyObject and DestroyBasic found after both
        // taps.
        var cadaver = UnityEngine.Object.FindObjectsOfType(typeof(DestroyObject)).Cast<DestroyObject>().First();
        var blood = UnityEngine.Object.FindObjectsOfType(typeof(DestroyBasic)).Cast<DestroyBasic>().First();
        UnityHost.Step(Player.Frame);
        // A single frame is enough for the cadaver's alpha to drop below 1.
        Assert.True(cadaver.GetComponent<SpriteRenderer>().material.color.a < 1);
        // After 1.1 s the blood is gone but the cadaver remains; it is gone after a further 1 s.
        Wait(1.1f);
        Assert.True(blood == null);
        Assert.True(cadaver != null);
        Wait(1f);
        Assert.True(cadaver == null);

        // Combo label 2 is shown after the two taps, and its SetFalse clip event hides it again.
        var combo = Find<CheckMultiTouch>().combo[2].gameObject;
        Assert.True(combo.activeSelf);
        combo.GetComponent<SetFalse>().setfalse();
        Assert.False(combo.activeSelf);

        var clear = CheckHeart.instanceCheckHeart.levelClearDialog;
        // SetAc(1) lights only the middle of three stars, each found under child 2, then child i,
        // then child 0.
        clear.GetComponent<Start1>().SetAc(1);
        Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => clear.transform.GetChild(2).GetChild(i).GetChild(0).gameObject.activeSelf));

    }

    [Fact]
    public void PickupsBobAroundTheirStartingHeight()
    {
        Load("Start");
        Load("Survival");
        // Boss 5 is held still with speed 0 and made to finish its animation, which leaves a Brain
        // pickup.
        var huge = Spawn(Find<SurvivalManager>().allBoss[5], 0, 0).GetComponent<HugeBOSS>();
        huge.speed = 0;
        huge.WaitAnitionFinish();
        var brain = GameObject.FindGameObjectWithTag("Brain");
        float y0 = brain.transform.position.y;
        Wait(1.5f);
        // The pickup's height must equal y0 + sin(Time.time) * 0.1 to 3 decimals, and must have
        // moved from y0.
        Assert.Equal(y0 + (float)Math.Sin(Time.time) * 0.1f, brain.transform.position.y, 3);
        Assert.NotEqual(y0, brain.transform.position.y);
    }

    class Keeper : GameManager.Singleton<Keeper> { }
    class Early : GameManager.Singleton<Early> { }
    /// <summary>
    /// This Awake fails the test if Early.Instance is null when read.
    /// </summary>
    class EarlyReader : MonoBehaviour { void Awake() => Assert.NotNull(Early.Instance); }

    [Fact]
    public void SingletonIsFoundOrMadeAndTheFirstOneOutlivesSceneLoads()
    {
        Load("Start");
        var keeper = Keeper.Instance;
        // With no Keeper in the scene, Instance makes a GameObject named after the type.
        Assert.Equal("Keeper", keeper.gameObject.name);
        Assert.Same(keeper, Keeper.Instance);
        var second = new GameObject("Second").AddComponent<Keeper>();
        Load("Start");
        // After the reload the extra Keeper is destroyed and the first one survives as Instance.
        Assert.True(second == null);
        Assert.True(keeper != null);
        Assert.Same(keeper, Keeper.Instance);
        // Read by another script's Awake before its own Awake, the scene's one is kept.
        UnityHost.RegisterScene("Early", () =>
        {
            new GameObject("Reader").AddComponent<EarlyReader>();
            new GameObject("Early").AddComponent<Early>();
        });
        Load("Early");
        var early = Find<Early>();
        Assert.True(early != null);
        Assert.Same(early, Early.Instance);
    }

    [Fact]
    public void GiftsAddOneBoosterAndLuckyGiftsCountTheLabelUp()
    {
        // GameTest starts every booster count at 3, so one gift each gives 4.
        PlayLevel(4);
        var items = EachItem.instanceEI;
        items.TangMeat();
        items.TangtLigh();
        Assert.Equal((4, 4), (PlayerPrefs.GetInt("countMeat"), PlayerPrefs.GetInt("countLighting")));
        Assert.Equal("4", items.currentMeatTxt.text);
        // A lucky gift of 5 bombs stores 3 + 5 = 8 at once, while the label counts up from 0 and
        // reaches 8 within 0.6 s.
        items.LuckyTangtBomb(5);
        Assert.Equal(8, PlayerPrefs.GetInt("countBomb"));
        Assert.Equal("0", items.currentBombTxt.text);
        UnityHost.Step(Player.Frame);
        Assert.InRange(int.Parse(items.currentBombTxt.text), 0, 7);
        Wait(0.6f);
        Assert.Equal("8", items.currentBombTxt.text);
        // 4 meat plus 60 gives 64.
        items.LuckyTangMeat(60);
        Wait(0.6f);
        Assert.Equal("64", items.currentMeatTxt.text);
    }

    [Fact]
    public void AnInterstitialShowsAfterAClearAndTheBannerGoesOnMenuLevel()
    {
        PlayLevel(1);
        var ads = GoogleMobileAdsDemoScript.instance;
        Assert.True(ads.interstitialReady && ads.bannerShown);
        Player.DismissDialogs();
        Player.PlayRound(300);
        Assert.True(CheckHeart.instanceCheckHeart.levelClearDialog.activeSelf);
        // The interstitial shows after the clear once more than 1.9 s and at most 2.2 s have
        // passed.
        Wait(1.9f);
        Assert.Equal(0, ads.interstitialsShown);
        Wait(0.3f);
        Assert.Equal(1, ads.interstitialsShown);
        // MenuLevel hides the banner and returns to Start.
        Find<UIStoryManager>().MenuLevel();
        UnityHost.Step(Player.Frame);
        Assert.False(ads.bannerShown);
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AnInterstitialShowsAfterGameOverUnlessNoAdsWasBought()
    {
        PlayLevel(4);
        var ads = GoogleMobileAdsDemoScript.instance;
        // Thirty idle seconds end level 4 in a game over, which shows one interstitial.
        Wait(30);
        Assert.True(CheckHeart.instanceCheckHeart.gameOverLevelDialog.activeSelf);
        Assert.Equal(1, ads.interstitialsShown);

        // With buyiapok set to 1, a second game over shows no interstitial and the ad objects are
        // destroyed.
        PlayerPrefs.SetInt("buyiapok", 1);
        Find<UIStoryManager>().Restart();
        UnityHost.Step(Player.Frame);
        Wait(30);
        Assert.True(CheckHeart.instanceCheckHeart.gameOverLevelDialog.activeSelf);
        Assert.Equal(1, ads.interstitialsShown);
        Assert.True(ads.allDestroyed);
    }
}
