/*
 * Tests the meat, lightning and bomb boosters dragged from their EachItem buttons, the stock rules
 * on those buttons, and the rewards paid for rewarded videos and purchases. Each booster test
 * plays level 4, clears the field, places zombies with Zombie and steps a frame so they are live.
 * It then drags a button with Player.Drag and checks kills, score and PlayerPrefs: a use takes the
 * stock from the starting 3 to 2 and sets Object5, Object6 or Object7 to 1. A video reward is
 * triggered by setting checkclosevideo and stepping one frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ItemTests : GameTest
{
    /// <summary>
    /// If no object has the tag, FindGameObjectWithTag returns null and GetComponent throws
    /// NullReferenceException.
    /// </summary>
    static EachItem Button(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<EachItem>();

    static GameObject Zombie(float x, float y)
        => UnityEngine.Object.Instantiate(Find<SpawmTranformAuto>().allZombie[0], new Vector3(x, y, 0), Quaternion.identity);

    [Fact]
    public void MeatIsSpentAndLuresTheZombieItTouchesWhileThoseAboveItWait()
    {
        PlayLevel(4);
        ClearField();
        // lured sits 0.3 to the right of the drop point (0, 1) and slightly above it, while
        // waiting is further up at (-2, 3).
        var lured = Zombie(0.3f, 1.3f);
        var waiting = Zombie(-2, 3);
        UnityHost.Step(Player.Frame);
        var meat = Button("Meatbtb");
        // One drop spends a charge, shows "2", hides the button by scaling its x to 0 and places
        // meatEndedDrag at the drop height of 1.
        Player.Drag(meat, new Vector3(0, 1, 0));
        Assert.Equal((2, 1), (PlayerPrefs.GetInt("countMeat"), PlayerPrefs.GetInt("Object5")));
        Assert.Equal("2", meat.currentMeatTxt.text);
        Assert.Equal(0f, meat.transform.localScale.x);
        var drop = GameObject.FindGameObjectWithTag("Meat");
        Assert.NotNull(drop.GetComponent<MeatLure>());
        Assert.Equal(1f, meat.meatEndedDrag.position.y, 3);
        float waitingY = waiting.transform.position.y;
        Wait(0.5f);
        // Within 0.5 s the lured zombie is pulled to the meat's x of 0, and the zombie above holds
        // its y.
        Assert.Equal(0f, lured.transform.position.x, 2);
        Assert.Equal(waitingY, waiting.transform.position.y);
        // By 1.6 s the meat is gone, the button is back at scale 1 and meatEndedDrag is parked at
        // y 15. The waiting zombie moves again 0.3 s later.
        Wait(1.1f);
        Assert.True(drop == null);
        Assert.Equal((1f, 15f), (meat.transform.localScale.x, meat.meatEndedDrag.position.y));
        Wait(0.3f);
        Assert.True(waiting.transform.position.y < waitingY);
    }

    [Fact]
    public void LightningKillsEveryEnemyInItsBandAcrossTheField()
    {
        PlayLevel(4);
        ClearField();
        // left and right share the drop's y of 0, while above is 2.5 higher and outside the band.
        GameObject left = Zombie(-2, 0), right = Zombie(2, 0), above = Zombie(0, 2.5f);
        UnityHost.Step(Player.Frame);
        // Only the drop's y matters: x 1 is at neither target, yet both die after two frames.
        Player.Drag(Button("Lightingbtb"), new Vector3(1, right.transform.position.y, 0));
        UnityHost.Step(Player.Frame);
        UnityHost.Step(Player.Frame);
        Assert.True(left == null && right == null);
        Assert.True(above != null);
        // Two kills give 20, 10 each, and leave one DestroyObject effect per kill.
        Assert.Equal(20, Score.score);
        Assert.Equal((2, 1), (PlayerPrefs.GetInt("countLighting"), PlayerPrefs.GetInt("Object6")));
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType(typeof(DestroyObject)).Length);

        // Dropped at the buttons' height, its band takes in the heart line, which is no ghost.
        Wait(1.6f);
        var button = Button("Lightingbtb");
        Player.Drag(button, button.transform.position);
        Wait(0.2f);
        // The second use takes the stock to 1 and must log no errors.
        Assert.Equal(1, PlayerPrefs.GetInt("countLighting"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TheBombKillsWhatIsInItsRadiusAndItsEffectIsPutBack()
    {
        PlayLevel(4);
        ClearField();
        // spared is 1.5 from the drop, outside the radius.
        GameObject hit = Zombie(0, 0), spared = Zombie(1.5f, 0);
        UnityHost.Step(Player.Frame);
        var bomb = Button("Bombbtb");
        Player.Drag(bomb, hit.transform.position);
        Assert.True(bomb.particleSystemBomb.activeSelf);
        UnityHost.Step(Player.Frame);
        UnityHost.Step(Player.Frame);
        Assert.True(hit == null);
        Assert.True(spared != null);
        Assert.Equal((10, 2, 1), (Score.score, PlayerPrefs.GetInt("countBomb"), PlayerPrefs.GetInt("Object7")));
        Wait(1.5f);
        // 1.5 s later the effect is deactivated and unparented, and no object tagged "Bomb" is
        // left.
        Assert.False(bomb.particleSystemBomb.activeSelf);
        Assert.Null(bomb.particleSystemBomb.transform.parent);
        Assert.Null(GameObject.FindGameObjectWithTag("Bomb"));
    }

    [Fact]
    public void AButtonWithNoStockIsGreyedAndIgnoresDragsUntilRestocked()
    {
        // With one meat saved, a single drag empties the stock.
        PlayerPrefs.SetInt("countMeat", 1);
        PlayLevel(4);
        var meat = Button("Meatbtb");
        Player.Drag(meat, new Vector3(0, 0, 0));
        Wait(1.6f);
        // At zero stock the EachItem component is disabled and its first child is shown.
        Assert.False(meat.enabled);
        Assert.True(meat.transform.GetChild(0).gameObject.activeSelf);
        // A drag on the disabled button drops nothing and changes neither count.
        Player.Drag(meat, new Vector3(0, 0, 0));
        Assert.Null(GameObject.FindGameObjectWithTag("Meat"));
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("countMeat"), PlayerPrefs.GetInt("Object5")));
        // TangMeat restocks, and one frame later the button is enabled and its first child hidden.
        meat.TangMeat();
        UnityHost.Step(Player.Frame);
        Assert.True(meat.enabled);
        Assert.False(meat.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void ARewardedVideoAfterGameOverRestartsWithThreeMoreMeat()
    {
        var spawner = PlayLevel(4);
        // Tapping a child ends the game, and 0.7 s later checkcgameover is set.
        Spawn(spawner.child, 0, 0);
        Player.Tap(GameObject.FindGameObjectWithTag("Child").transform.position);
        Wait(0.7f);
        var old = CheckHeart.instanceCheckHeart;
        Assert.True(old.checkcgameover);
        // Closing the video clears the flag and restarts the level, so instanceCheckHeart is a new
        // object. Meat goes from the saved 3 to 6 by 1.1 s, and the label shows it 0.6 s after
        // that.
        GoogleMobileAdsDemoScript.instance.checkclosevideo = true;
        UnityHost.Step(Player.Frame);
        Assert.False(GoogleMobileAdsDemoScript.instance.checkclosevideo);
        Assert.NotSame(old, CheckHeart.instanceCheckHeart);
        Wait(1.1f);
        Assert.Equal(6, PlayerPrefs.GetInt("countMeat"));
        Wait(0.6f);
        Assert.Equal("6", EachItem.instanceEI.currentMeatTxt.text);
    }

    [Fact]
    public void ARewardedVideoAfterAClearTriplesTheBrainBonus()
    {
        PlayLevel(1);
        Player.DismissDialogs();
        // Clearing level 1 earns 2 brains. Closing the video triples them to 6 in both bonusTXT
        // and PlayerPrefs, hides x2brain and clears checkclevelClear.
        Player.PlayRound(300);
        Assert.Equal(2, PlayerPrefs.GetInt("countBrainHit"));
        GoogleMobileAdsDemoScript.instance.checkclosevideo = true;
        UnityHost.Step(Player.Frame);
        var hearts = CheckHeart.instanceCheckHeart;
        Assert.Equal("6", hearts.bonusTXT.text);
        Assert.Equal(6, PlayerPrefs.GetInt("countBrainHit"));
        Assert.False(Find<UIStoryManager>().x2brain.activeSelf);
        Assert.False(hearts.checkclevelClear);
    }

    [Fact]
    public void ARewardedVideoGivesCoinsInTheLuckyDialogAndElseOneRandomBooster()
    {
        PlayLevel(4);
        var story = Find<UIStoryManager>();
        // With the lucky dialog open the reward is 300 coins. After ClickDilogLucky the reward
        // adds one booster instead: the three counts start at 3 + 3 + 3 = 9 and reach 10, and the
        // coins stay at 300.
        story.lucky.SetActive(true);
        GoogleMobileAdsDemoScript.instance.checkclosevideo = true;
        UnityHost.Step(Player.Frame);
        Assert.Equal(300, PlayerPrefs.GetInt("coinScore"));
        story.ClickDilogLucky();
        GoogleMobileAdsDemoScript.instance.checkclosevideo = true;
        UnityHost.Step(Player.Frame);
        Assert.Equal(10, UIManager.countMeat + UIManager.countLighting + UIManager.countBomb);
        Assert.Equal(300, PlayerPrefs.GetInt("coinScore"));
    }

    [Fact]
    public void InGameShopAndCoinPurchasesAddBoostersAndCoins()
    {
        PlayLevel(4);
        // Buying only starts the store flow, so meat stays at its starting 3 until ProcessPurchase
        // reports payment.
        Purchaser.Instance.BuyZOMBIESMACKERSHOP6();
        Assert.Equal(3, UIManager.countMeat);
        Purchaser.Instance.ProcessPurchase(Paid(Purchaser.ZOMBIESMACKERSHOP6));
        Purchaser.Instance.ProcessPurchase(Paid(Purchaser.ZOMBIESMACKERSHOP16));
        // Together the two paid entries add 30 meat, 10 lightning and 20 bomb to the starting 3 of
        // each.
        Assert.Equal((33, 13, 23), (PlayerPrefs.GetInt("countMeat"), PlayerPrefs.GetInt("countLighting"), PlayerPrefs.GetInt("countBomb")));
        Purchaser.Instance.ProcessPurchase(Paid(Purchaser.ZOMBIESMACKERLUCKY395));
        Purchaser.Instance.ProcessPurchase(Paid(Purchaser.ZOMBIESMACKERSHOPBUYCOINS6));
        Assert.Equal(12150, PlayerPrefs.GetInt("coinScore"));
    }
}
