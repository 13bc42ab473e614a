/*
 * Drives the start menu through UIManager's handlers and the Escape key, checking which panels
 * show once their animations have had time, what is read from and written to PlayerPrefs, and how
 * the store, achievement, high-score and link handlers behave. Handlers take the pressed button's
 * GameObject, found by a child-index path with Child, so the paths depend on the scene's hierarchy
 * order. OpenMenu loads "Start" fresh, and PlayerPrefs set before it shape what the menu shows. In
 * these tests survival unlocks at CurrentLevel 30 and time mode at 55, and level buttons past
 * CurrentLevel stay locked.
 */
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static UIManager OpenMenu()
    {
        Load("Start");
        return Find<UIManager>();
    }

    /// <summary>
    /// Follows the indices in order from parent, so (2, 0) is child 0 of child 2. An index out of
    /// range throws from GetChild.
    /// </summary>
    static GameObject Child(GameObject parent, params int[] path)
    {
        var t = parent.transform;
        foreach (int i in path) t = t.GetChild(i);
        return t.gameObject;
    }

    [Fact]
    public void FreshMenuLocksModesAndShowsSavedCounts()
    {
        // A fresh install shows both mode locks, x0 brains, 3 of each booster, and background
        // sound on.
        var menu = OpenMenu();
        Assert.True(menu.keepMode[0].activeSelf && menu.keepMode[1].activeSelf);
        Assert.Equal("x0", menu.currentBrain.text);
        Assert.Equal(new[] { "3", "3", "3" }, new[] { menu.countMeatTxt.text, menu.countLightingTxt.text, menu.countBombTxt.text });
        Assert.False(menu.BgSoundChild.activeSelf);
        Assert.True(menu.GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void SavedProgressAndSettingsAreShown()
    {
        // BGsoundInt 1 means background sound off, so the BgSoundChild marker shows and the menu's
        // AudioSource is disabled.
        PlayerPrefs.SetInt("CurrentLevel", 30);
        PlayerPrefs.SetInt("countBrainHit", 7);
        PlayerPrefs.SetInt("countBomb", 11);
        PlayerPrefs.SetInt("BGsoundInt", 1);
        PlayerPrefs.SetInt("vibrateInt", 1);
        var menu = OpenMenu();
        // At level 30 only the survival lock is gone.
        Assert.False(menu.keepMode[0].activeSelf);
        Assert.True(menu.keepMode[1].activeSelf);
        Assert.Equal(("x7", "11"), (menu.currentBrain.text, menu.countBombTxt.text));
        Assert.True(menu.BgSoundChild.activeSelf && menu.VibrateChild.activeSelf);
        Assert.False(menu.GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void PlayThenLevelTableThenLevelThreeLoadsTheLevel()
    {
        var menu = OpenMenu();
        // Each handler runs an animation, so the waits let the panels swap before the checks.
        menu.PlayUp(Child(menu.start1, 0, 0));
        Wait(0.6f);
        Assert.True(menu.chooseMode.activeSelf);
        Assert.False(menu.start1.activeSelf);
        menu.LoadTableLevel(Child(menu.chooseMode, 0));
        Wait(0.3f);
        Assert.True(menu.tableLevel.activeSelf);
        Assert.False(menu.chooseMode.activeSelf);
        // tableLevel child 2 is the third button, so it loads level 3.
        menu.ChooseLevel(Child(menu.tableLevel, 2));
        Wait(0.8f);
        Assert.Equal(("Level", 3), (SceneManager.GetActiveScene().name, UIManager.level));
    }

    [Fact]
    public void LevelFiveGoesThroughTheBoosterDialog()
    {
        var menu = OpenMenu();
        menu.tableLevel.SetActive(true);
        // Child 4 is level 5, which opens the booster dialog and stays on "Start" until its play
        // button (4, 0) is pressed.
        menu.ChooseLevel(Child(menu.tableLevel, 4));
        Wait(0.6f);
        Assert.True(menu.buyItemDialog.activeSelf);
        Assert.False(menu.tableLevel.activeSelf);
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
        menu.PlayGame(Child(menu.buyItemDialog, 4, 0));
        Wait(0.5f);
        Assert.Equal(("Level", 5), (SceneManager.GetActiveScene().name, UIManager.level));
    }

    [Fact]
    public void BackClosesOnePanelAtATimeAndTheStartScreenShowsTheDoubleTapNotice()
    {
        var menu = OpenMenu();
        menu.start1.SetActive(false);
        menu.tableLevel.SetActive(true);
        // Escape steps back one panel, from the level table to chooseMode, and Back then returns
        // to start1.
        UnityHost.PressKey(KeyCode.Escape);
        Wait(0.6f);
        Assert.False(menu.tableLevel.activeSelf);
        Assert.True(menu.chooseMode.activeSelf);
        menu.Back();
        Wait(1.2f);
        Assert.False(menu.chooseMode.activeSelf);
        Assert.True(menu.start1.activeSelf);
        // Escape on start1 does not leave. It shows doubleTab, which hides again between 0.2 and
        // 0.6 s.
        UnityHost.PressKey(KeyCode.Escape);
        Wait(0.2f);
        Assert.True(menu.doubleTab.activeSelf);
        Assert.True(menu.start1.activeSelf);
        Wait(0.4f);
        Assert.False(menu.doubleTab.activeSelf);
    }

    [Fact]
    public void LockedModesShowTheNoticeForOneSecond()
    {
        // At 29 both modes are locked: each press shows its dialogKeep notice, and neither opens
        // the booster dialog.
        PlayerPrefs.SetInt("CurrentLevel", 29);
        var menu = OpenMenu();
        menu.chooseMode.SetActive(true);
        menu.LoadSuvival(Child(menu.chooseMode, 1));
        Assert.True(menu.dialogKeep[0].activeSelf);
        menu.LoadTime(Child(menu.chooseMode, 2));
        Assert.True(menu.dialogKeep[1].activeSelf);
        Wait(1.1f);
        Assert.False(menu.dialogKeep[0].activeSelf || menu.dialogKeep[1].activeSelf || menu.buyItemDialog.activeSelf);
        // An untagged button never opens survival, whatever the level.
        menu.LoadSuvival(Child(menu.chooseMode, 0));
        Assert.True(menu.dialogKeep[0].activeSelf);
    }

    [Theory]
    [InlineData(30, 1, "Survival")]
    [InlineData(55, 2, "TimeMode")]
    public void UnlockedModesGoThroughTheBoosterDialogIntoTheirScene(int level, int button, string scene)
    {
        // Button 1 is survival and button 2 is time mode. At these levels each opens the booster
        // dialog, whose play button loads the mode's scene.
        PlayerPrefs.SetInt("CurrentLevel", level);
        var menu = OpenMenu();
        menu.chooseMode.SetActive(true);
        if (button == 1) menu.LoadSuvival(Child(menu.chooseMode, button)); else menu.LoadTime(Child(menu.chooseMode, button));
        Wait(0.6f);
        Assert.True(menu.buyItemDialog.activeSelf);
        menu.PlayGame(Child(menu.buyItemDialog, 4, 0));
        Wait(0.5f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FirstRunSavesLevelOneAndUnlocksOnlyTheFirstButton()
    {
        // Opening the level table on a fresh install writes CurrentLevel 1 and first 1. Child (i,
        // 0) is active only for unlocked buttons.
        var menu = OpenMenu();
        menu.tableLevel.SetActive(true);
        UnityHost.Step(Player.Frame);
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("CurrentLevel"), PlayerPrefs.GetInt("first")));
        Assert.True(Child(menu.tableLevel, 0, 0).activeSelf);
        Assert.False(Child(menu.tableLevel, 1, 0).activeSelf);
    }

    [Fact]
    public void UnlockedButtonsShowTheirSavedStars()
    {
        PlayerPrefs.SetInt("first", 1);
        PlayerPrefs.SetInt("CurrentLevel", 3);
        PlayerPrefs.SetInt("Level1", 2);
        PlayerPrefs.SetInt("Level2", 3);
        var menu = OpenMenu();
        menu.tableLevel.SetActive(true);
        UnityHost.Step(Player.Frame);
        // Stars(i) reads the three children under child 0 of button i. Level1 = 2 lights two
        // stars, Level2 = 3 lights three, and the unlocked but unplayed level 3 lights none.
        bool[] Stars(int i) => Enumerable.Range(0, 3).Select(j => Child(menu.tableLevel, i, 0, j).activeSelf).ToArray();
        Assert.Equal(new[] { true, true, false }, Stars(0));
        Assert.Equal(new[] { true, true, true }, Stars(1));
        Assert.Equal(new[] { false, false, false }, Stars(2));
        Assert.True(Child(menu.tableLevel, 2, 0).activeSelf);
        Assert.False(Child(menu.tableLevel, 3, 0).activeSelf);
    }

    [Fact]
    public void SettingsSaveAndSwitchTheirSoundInTheMenuAndInTheGame()
    {
        var menu = OpenMenu();
        var camera = Camera.main.GetComponent<AudioSource>();
        // Sound on a marker turns that sound off and saves 1, and SoundEmpty turns it back on and
        // saves 0. Button sound drives the camera's AudioSource and background sound drives the
        // menu's.
        menu.Sound(menu.BtbSoundChild);
        menu.Sound(menu.BgSoundChild);
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("BtbSoundInt"), PlayerPrefs.GetInt("BGsoundInt")));
        Assert.False(camera.enabled || menu.GetComponent<AudioSource>().enabled);
        // While background sound is off, its parent Button component is disabled.
        Assert.False(menu.BgSoundChild.transform.parent.GetComponent<Button>().enabled);
        menu.SoundEmpty(menu.BgSoundChild);
        Assert.True(menu.GetComponent<AudioSource>().enabled);
        Assert.False(menu.BgSoundChild.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("BGsoundInt"));

        // The saved BtbSoundInt of 1 carries into the level scene, where the camera starts muted
        // and the same handlers work.
        UIManager.level = 4;
        Load("Level");
        var story = Find<UIStoryManager>();
        Assert.True(story.BtbSoundChild.activeSelf);
        Assert.False(Camera.main.GetComponent<AudioSource>().enabled);
        story.Sound(story.VibrateChild);
        Assert.Equal(1, PlayerPrefs.GetInt("vibrateInt"));
        story.SoundEmpty(story.BtbSoundChild);
        Assert.True(Camera.main.GetComponent<AudioSource>().enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("BtbSoundInt"));
    }

    [Fact]
    public void SettingButtonOpensOnOddPressesAndClosesOnEven()
    {
        var menu = OpenMenu();
        var panel = menu.setting.GetComponent<Animator>();
        // SettingDown scales the button to 1.3. SettingUp restores scale 1 and flips isEnable, so
        // each press pair toggles the panel.
        menu.SettingDown(menu.setting);
        Assert.Equal(1.3f, menu.setting.transform.localScale.x, 3);
        menu.SettingUp(menu.setting);
        Assert.True(panel.GetBool("isEnable"));
        Assert.Equal(1f, menu.setting.transform.localScale.x);
        menu.SettingDown(menu.setting);
        menu.SettingUp(menu.setting);
        Assert.False(panel.GetBool("isEnable"));
    }

    [Fact]
    public void BoostersAreBoughtWithBrainsAndSaved()
    {
        PlayerPrefs.SetInt("countBrainHit", 20);
        var menu = OpenMenu();
        // The argument is the brain price: 5 + 15 spends all 20. The two buys add 3 meat and 3
        // bomb to the starting 3 of each, and leave lightning alone.
        menu.BuyItem(5);
        menu.BuyItem(15);
        Assert.Equal((6, 3, 6), (UIManager.countMeat, UIManager.countLighting, UIManager.countBomb));
        Assert.Equal((6, 6, 0), (PlayerPrefs.GetInt("countMeat"), PlayerPrefs.GetInt("countBomb"), PlayerPrefs.GetInt("countBrainHit")));
        Assert.Equal(("x0", "6"), (menu.currentBrain.text, menu.countMeatTxt.text));
    }

    [Fact]
    public void TooFewBrainsOpensTheBrainShopAndTheCapRefuses()
    {
        PlayerPrefs.SetInt("countBrainHit", 9);
        PlayerPrefs.SetInt("countMeat", 1198);
        var menu = OpenMenu();
        menu.buyItemDialog.SetActive(true);
        // Nine brains cannot pay 10, so the booster dialog gives way to the brain shop and
        // lightning stays at 3.
        menu.BuyItem(10);
        Wait(0.6f);
        Assert.True(menu.shop.activeSelf);
        Assert.False(menu.buyItemDialog.activeSelf);
        Assert.Equal(3, UIManager.countLighting);
        // Nine brains cover 5, but the meat count of 1198 refuses the buy. Nothing is spent, and
        // the meat label pulses to 1.2 and settles back within 0.4 s.
        menu.BuyItem(5);
        Assert.Equal((1198, 9), (UIManager.countMeat, ShopBrainManager.countBrainHit));
        Assert.Equal(1.2f, menu.countMeatTxt.transform.localScale.x, 3);
        Wait(0.4f);
        Assert.Equal(1f, menu.countMeatTxt.transform.localScale.x);
    }

    [Fact]
    public void TheStoreAnswersUnpaidAndAProcessedPurchaseAddsTheEntrysBrains()
    {
        var menu = OpenMenu();
        menu.shop.SetActive(true);
        UnityHost.Step(Player.Frame);
        var shop = Find<ShopBrainManager>();
        // Buy calls on their own save nothing. Only ProcessPurchase with a paid product adds
        // brains.
        shop.BuyZOMBIESMACKER10Shop();
        shop.BuyZOMBIESMACKER395Shop();
        UnityHost.Step(Player.Frame);
        Assert.Equal(0, PlayerPrefs.GetInt("countBrainHit"));
        Assert.Equal(0, PlayerPrefs.GetInt("buyiapok"));

        Purchaser.Instance.ProcessPurchase(Paid(Purchaser.ZOMBIESMACKER20));
        UnityHost.Step(Player.Frame);
        Assert.Equal(50, PlayerPrefs.GetInt("countBrainHit"));
        Assert.Equal("x50", shop.currentBrainTxt.text);
        // ZOMBIESMACKER20 gives 50, and ZOMBIESMACKER395 raises the total to 1250 (1200 more),
        // sets buyiapok and sets allDestroyed on the ad script.
        Purchaser.Instance.ProcessPurchase(Paid(Purchaser.ZOMBIESMACKER395));
        Assert.Equal(1250, ShopBrainManager.countBrainHit);
        Assert.Equal(1, PlayerPrefs.GetInt("buyiapok"));
        Assert.True(GoogleMobileAdsDemoScript.instance.allDestroyed);
    }

    [Fact]
    public void NoAdsPurchaseMarksAdsRemoved()
    {
        OpenMenu();
        // BuyNoAds alone saves nothing. The processed purchase sets buyiapok both on Purchaser and
        // in PlayerPrefs.
        Purchaser.Instance.BuyNoAds();
        Assert.Equal(0, PlayerPrefs.GetInt("buyiapok"));
        Purchaser.Instance.ProcessPurchase(Paid(Purchaser.PRODUCT_NO_ADS));
        Assert.Equal(1, Purchaser.Instance.buyiapok);
        Assert.Equal(1, PlayerPrefs.GetInt("buyiapok"));
    }

    [Fact]
    public void AchievementsHideEveryBadgeUpToTheHighestThresholdReached()
    {
        // Object0 = 60 hides zombie badges 0 and 1 and leaves badge 2 showing. Object7 = 100 hides
        // all three bomb badges, and the dog badges all stay visible.
        PlayerPrefs.SetInt("Object0", 60);
        PlayerPrefs.SetInt("Object7", 100);
        var menu = OpenMenu();
        var dialog = Named(GameObject.FindGameObjectWithTag("Canvas"), "Achievements").GetComponent<AchivementManager>();
        menu.AchivementUp(dialog.gameObject);
        Wait(0.3f);
        Assert.True(dialog.gameObject.activeSelf);
        Assert.False(menu.start1.activeSelf);
        Assert.Equal(new[] { false, false, true }, dialog.zombie.Select(b => b.activeSelf));
        Assert.Equal(new[] { false, false, false }, dialog.bomb.Select(b => b.activeSelf));
        Assert.Equal(new[] { true, true, true }, dialog.dog.Select(b => b.activeSelf));
    }

    [Fact]
    public void TheTenthZombieKillInALevelFlashesItsBadgeAndTheEleventhDoesNot()
    {
        PlayerPrefs.SetInt("Object0", 8);
        var spawner = PlayLevel(4);
        ClearField();
        var badge = Find<GameManager>().zombie[0];
        // Starting from 8 saved kills, kills 9, 10 and 11 are made one at a time. Only the tenth
        // shows zombie[0] in the frame after the tap, and each 1.3 s wait lets a shown badge hide
        // again.
        bool[] flashed = Enumerable.Range(9, 3).Select(kill =>
        {
            Player.Tap(Spawn(spawner.allZombie[0], 0, 0).transform.position);
            UnityHost.Step(Player.Frame);
            bool shown = badge.activeSelf;
            Wait(1.3f);
            return shown;
        }).ToArray();
        Assert.Equal(new[] { false, true, false }, flashed);
        Assert.False(badge.activeSelf);
        Assert.Equal(11, PlayerPrefs.GetInt("Object0"));
    }

    [Fact]
    public void HighScoresShowTheSavedTopLists()
    {
        // survival0 and survival1 fill ranks 1 and 2, and unsaved ranks read 0.
        PlayerPrefs.SetInt("survival0", 500);
        PlayerPrefs.SetInt("survival1", 300);
        PlayerPrefs.SetInt("timerush0", 800);
        var menu = OpenMenu();
        menu.HighScore(Child(menu.start1, 2));
        Wait(0.3f);
        var scores = menu.highscoreObj.GetComponent<HighscoreManager>();
        Assert.Equal(new[] { "1 : 500", "2 : 300", "3 : 0" }, scores.listText.Take(3).Select(t => t.text));
        // TimeText refills the same listText from the timerush entries and moves timeObj to be the
        // last child.
        scores.TimeText();
        Assert.Equal(new[] { "1 : 800", "2 : 0" }, scores.listText.Take(2).Select(t => t.text));
        Assert.Equal(scores.timeObj.transform, menu.highscoreObj.transform.GetChild(menu.highscoreObj.transform.childCount - 1));
    }

    [Fact]
    public void HelpOpensAndClosesAndTheLinksOpenTheirUrls()
    {
        var menu = OpenMenu();
        menu.Help(Child(menu.start1, 3, 0));
        Wait(0.6f);
        Assert.True(menu.HelpDialog.activeSelf);
        Assert.False(menu.start1.activeSelf);
        UnityHost.PressKey(KeyCode.Escape);
        Wait(0.6f);
        Assert.False(menu.HelpDialog.activeSelf);
        Assert.True(menu.start1.activeSelf);

        // Each link handler opens one URL, recorded in call order: the feedback mail, the
        // developer page, then the app page.
        menu.Btn_Feedback_Click();
        menu.Moregame(Child(menu.start1, 4, 0));
        menu.Rate(Child(menu.start1, 5));
        Assert.Equal(3, UnityHost.OpenedUrls.Count);
        Assert.StartsWith("mailto:feedback@mail.example?subject=", UnityHost.OpenedUrls[0]);
        Assert.Contains("store/apps/dev?id=", UnityHost.OpenedUrls[1]);
        Assert.Contains("store/apps/details?id=", UnityHost.OpenedUrls[2]);
    }
}
