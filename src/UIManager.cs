/*
 * Runs the main menu. It moves between a start panel, a mode chooser, a level table, an
 * item-buying dialog, a shop, and help, achievement and high-score panels. Most moves fire an
 * animator trigger or bool, then start a coroutine that swaps the active objects after a short
 * delay. Update checks each open panel for Escape or the isBack flag set by Back and runs that
 * panel's exit. Sound, music and vibrate settings, item stocks and the brain count shared with
 * ShopBrainManager are read from and written to PlayerPrefs. The chosen mode is kept in
 * typeModeInt, which DelayPlaygame later maps to a scene name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class UIManager : MonoBehaviour
{
    public GameObject setting;
    int touchSettingInt;
    Animator animSetting;
    GameObject achivementOriginal;
    public float timeDelaySetactive;
    public GameObject start1;
    public GameObject chooseMode;

    /// <summary>
    /// Set by ChooseLevel from the tapped object's name; it is static, so it is still readable
    /// after the "Level" scene loads.
    /// </summary>
    public static int level;
    public GameObject achive;
    /// <summary>
    /// Start uses these two flags to pick the first panel: neither set opens start1, isMenuLevel
    /// opens tableLevel, and isMenuSurvival alone opens chooseMode; nothing in this class sets
    /// them.
    /// </summary>
    public static bool isMenuLevel;
    public static bool isMenuSurvival;
    public GameObject tableLevel;
    public GameObject buyItemDialog;
    /// <summary>
    /// 1 = level, 2 = survival, 3 = time mode, set by ChooseLevel, LoadSuvival and LoadTime; any
    /// other value makes DelayPlaygame load no scene.
    /// </summary>
    int typeModeInt;

    public GameObject shop;
    public Text currentBrain;
    /// <summary>
    /// These defaults of 3 apply only when PlayerPrefs has no saved stock for the item.
    /// </summary>
    public static int countMeat = 3;
    public static int countLighting = 3;
    public static int countBomb = 3;
    public Text countMeatTxt;
    public Text countLightingTxt;
    public Text countBombTxt;
    public GameObject morebrain;

    //audi hit
    public GameObject cam;
    AudioSource btbAudiSource;
    AudioSource bgAudiSource;

    //sound
    int BGsoundInt = 0;
    int BtbSoundInt = 0;
    int vibrateInt = 0;
    public GameObject BgSoundChild;
    public GameObject BtbSoundChild;
    public GameObject VibrateChild;
    public GameObject HelpDialog;
    public GameObject doubleTab;

    /// <summary>
    /// ownBrainInt copies the saved brain count into "Object8"; useBrainInt is a running total of
    /// prices passed to BuyItem, saved under "Object9".
    /// </summary>
    int ownBrainInt;
    int useBrainInt;


    #region hightScoreName in here
    public GameObject blind;
    public GameObject highscoreObj;
    #endregion

    int currentLevel;
    /// <summary>
    /// Lock overlays for survival (index 0) and time mode (index 1), hidden in Awake once
    /// CurrentLevel reaches 30 and 55.
    /// </summary>
    public GameObject[] keepMode;
    public GameObject set1;
    public GameObject set2;
    bool isLevel;

    //dialog keep mode
    public GameObject[] dialogKeep;

    /// <summary>
    /// Set 0.6 s after Back is called; the first panel check in Update that sees it runs its exit
    /// and clears it.
    /// </summary>
    bool isBack;
    public GameObject back;


    // Use this for initialization
    void Awake()
    {
        // For example, CurrentLevel 40 hides keepMode[0] and keeps keepMode[1] shown.
        currentLevel = PlayerPrefs.GetInt("CurrentLevel");
        if (currentLevel >= 30)
        { keepMode[0].SetActive(false); }
        else { keepMode[0].SetActive(true); }

        if (currentLevel >= 55)
        { keepMode[1].SetActive(false); }
        else { keepMode[1].SetActive(true); }
        Input.multiTouchEnabled = false;

    }

    void Start()
    {
        // Reset on menu entry; Update turns off background music once this reaches 3.
        CheckHeart.myheart = 0;
        // SetName never exits, so this loop runs for as long as the menu object lives.
        StartCoroutine(SetName(blind));
        ownBrainInt = PlayerPrefs.GetInt("countBrainHit");
        PlayerPrefs.SetInt("Object8", ownBrainInt);
        useBrainInt = PlayerPrefs.GetInt("Object9");

        //audi hit
        bgAudiSource = GetComponent<AudioSource>();
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        btbAudiSource = cam.GetComponent<AudioSource>();

        // Each setting is applied at once by showing or hiding its marker child and enabling or
        // disabling the matching AudioSource.
        BGsoundInt = PlayerPrefs.GetInt("BGsoundInt");
        BtbSoundInt = PlayerPrefs.GetInt("BtbSoundInt");
        vibrateInt = PlayerPrefs.GetInt("vibrateInt");
        SetActiveSoundChild(BGsoundInt, BgSoundChild, bgAudiSource);
        SetActiveSoundChild(BtbSoundInt, BtbSoundChild, btbAudiSource);
        SetActiveVibrateChild(vibrateInt, VibrateChild);

        //coin score
        Score.coinScore = PlayerPrefs.GetInt("coinScore", Score.coinScore);
        ShopBrainManager.countBrainHit = PlayerPrefs.GetInt("countBrainHit", ShopBrainManager.countBrainHit);
        currentBrain.text = "x" + ShopBrainManager.countBrainHit.ToString();


        animSetting = setting.GetComponent<Animator>();

        //picture listgame in choose mode
        chooseMode.SetActive(false);

        //cac tinh huong unpause game
        AudioListener.pause = false;

        buyItemDialog.SetActive(false);

        // Chooses which panel opens first, based on the static flags.
        if (isMenuLevel == false && isMenuSurvival == false)
        {
            start1.SetActive(true);
        }
        else
        {
            if (isMenuLevel == true)
            {
                tableLevel.SetActive(true);
                start1.SetActive(false);
            }
            else
            {
                chooseMode.SetActive(true);
                start1.SetActive(false);
            }
        }

        // GetInt falls back to the current static value, so an unsaved stock keeps its default of
        // 3.
        countMeat = PlayerPrefs.GetInt("countMeat", countMeat);
        countMeatTxt.text = countMeat.ToString();

        countLighting = PlayerPrefs.GetInt("countLighting", countLighting);
        countLightingTxt.text = countLighting.ToString();

        countBomb = PlayerPrefs.GetInt("countBomb", countBomb);
        countBombTxt.text = countBomb.ToString();
        // Stops the screen from dimming or sleeping while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Update()
    {
        if (CheckHeart.myheart == 3)
        {
            bgAudiSource.enabled = false;
        }

        // The back button works only when the start panel is not showing.
        if (start1.activeInHierarchy == true)
        {
            back.GetComponent<Button>().enabled = false;
        }
        else { back.GetComponent<Button>().enabled = true; }

        // Escape on the start panel only shows doubleTab for 0.5 s through DelayTap; no panel
        // changes.
        if (Input.GetKeyDown(KeyCode.Escape) && start1.activeInHierarchy == true)
        {
            if (BtbSoundInt == 0)
            {
                btbAudiSource.Play();
            }
            doubleTab.SetActive(true);
            StartCoroutine(DelayTap());
            isBack = false;
        }

        // On each frame doubleTab is active, the click sound's Play is called again and isBack is
        // cleared, so a pending Back is dropped while it shows.
        if (doubleTab.activeInHierarchy == true)
        {
            if (BtbSoundInt == 0)
            {
                btbAudiSource.Play();
            }
            isBack = false;
        }

        //nhan phim back cho achiement  
        if (achivementOriginal != null && achivementOriginal.activeInHierarchy == true)
        {
            if (isBack == true || Input.GetKeyDown(KeyCode.Escape))
            {
                achivementOriginal.GetComponent<Animator>().SetBool("isShowAchivement", true);
                StartCoroutine(DelaySetActive(timeDelaySetactive, achivementOriginal));
                if (BtbSoundInt == 0)
                {
                    btbAudiSource.Play();
                }
                isBack = false;
            }
        }

        // Each panel check is a separate if, and GetKeyDown stays true for the whole frame. If two
        // panels are active, Escape reaches both, but isBack reaches only the first.
        if (highscoreObj.activeInHierarchy == true)
        {
            if (isBack == true || Input.GetKeyDown(KeyCode.Escape))
            {
                highscoreObj.GetComponent<Animator>().SetTrigger("isPlay");
                StartCoroutine(DelaySetActive(timeDelaySetactive, highscoreObj));
                if (BtbSoundInt == 0)
                {
                    btbAudiSource.Play();
                }
                isBack = false;
            }
        }
        //nhan phim back cho choosemode
        if (chooseMode.activeInHierarchy == true)
        {
            if (isBack == true || Input.GetKeyDown(KeyCode.Escape))
            {
                if (BtbSoundInt == 0)
                {
                    btbAudiSource.Play();
                }
                chooseMode.GetComponent<Animator>().SetTrigger("ModePlay");
                // The mode chooser returns to the start panel after 0.5 s and hides any lock
                // message still showing.
                StartCoroutine(DelayBackGeneral(0.5f, start1, chooseMode));
                isBack = false;
                if (dialogKeep[0].activeInHierarchy == true)
                {
                    dialogKeep[0].SetActive(false);
                }
                if (dialogKeep[1].activeInHierarchy == true)
                {
                    dialogKeep[1].SetActive(false);
                }
            }
        }
        //nhan phim back cho tablelevel
        if (tableLevel.activeInHierarchy == true)
        {
            if (isBack == true || Input.GetKeyDown(KeyCode.Escape))
            {
                if (BtbSoundInt == 0)
                {
                    btbAudiSource.Play();
                }
                tableLevel.GetComponent<Animator>().SetTrigger("LevelPlay");
                // The level table returns to the mode chooser, not to the start panel.
                StartCoroutine(DelayBackGeneral(0.5f, chooseMode, tableLevel));
                isBack = false;
            }
        }

        //nhan phim back cho buyitemDialog
        if (buyItemDialog.activeInHierarchy == true)
        {
            if (isBack == true || Input.GetKeyDown(KeyCode.Escape))
            {
                if (BtbSoundInt == 0)
                {
                    btbAudiSource.Play();
                }
                buyItemDialog.GetComponent<Animator>().SetTrigger("isPlay");
                // The buy dialog always returns to the mode chooser, even when it was opened from
                // the level table.
                StartCoroutine(DelayBackFromBuy(0.5f));
                isBack = false;
            }
        }

        //nhan phim back cho shop dialog
        if (shop.activeInHierarchy == true)
        {
            if (isBack == true || Input.GetKeyDown(KeyCode.Escape))
            {
                if (BtbSoundInt == 0)
                {
                    btbAudiSource.Play();
                }
                shop.GetComponent<Animator>().SetBool("ShopPlay", true);
                // The shop returns to the buy dialog, which is the screen MoreBraian left.
                StartCoroutine(DelayShop(0.5f));
                isBack = false;
            }
        }

        //nhan phim back cho helpDialog
        if (HelpDialog.activeInHierarchy == true)
        {
            if (isBack == true || Input.GetKeyDown(KeyCode.Escape))
            {
                if (BtbSoundInt == 0)
                {
                    btbAudiSource.Play();
                }
                HelpDialog.GetComponent<Animator>().SetTrigger("isPlay");
                StartCoroutine(DelayBackGeneral(0.5f, start1, HelpDialog));

                isBack = false;
            }
        }
    }

    public void Btn_Feedback_Click()
    {
        string address = "feedback@mail.example";
        string title = "Zombie Smacker Feedback";
        string text = "Please send us your advise: ";
        // Uri.EscapeDataString percent-encodes the subject and body, so a space becomes %20.
        string strMailto = "mailto:" + address + "?subject=" + System.Uri.EscapeDataString(title) + "&body=" + System.Uri.EscapeDataString(text);
        Application.OpenURL(strMailto);
    }

    #region fix back hien tai
    public void Back()
    {
        // The exit runs through Update 0.6 s later, while the brain label refreshes from
        // PlayerPrefs right away.
        LeanTween.delayedCall(0.6f, () =>
        {
            isBack = true;
        });
        ShopBrainManager.countBrainHit = PlayerPrefs.GetInt("countBrainHit", ShopBrainManager.countBrainHit);
        currentBrain.text = "x" + ShopBrainManager.countBrainHit.ToString();
    }

    IEnumerator DelayTap()
    {
        yield return new WaitForSeconds(0.5f);
        doubleTab.SetActive(false);

    }
    #endregion

    /// <summary>
    /// The price picks the item: 5 is meat, 10 is lightning and 15 is bomb, and each purchase adds
    /// 3 units. A stock of 1198 or more is refused with a 0.3 s label pulse. A price above the
    /// brain count opens the shop through MoreBraian instead. useBrainInt grows by the price before
    /// any of these checks, and a price matching no case changes only that total.
    /// </summary>
    public void BuyItem(int priceEachItem)
    {
        if (BtbSoundInt == 0)
        {
            btbAudiSource.Play();
        }
        useBrainInt += priceEachItem;
        PlayerPrefs.SetInt("Object9", useBrainInt);

        switch (priceEachItem)
        {
            #region meat
            case 5:
                // For example, a stock of 1197 passes and becomes 1200, while 1198, 1199 and
                // anything at 1200 or above fail.
                if (countMeat < 1200 && countMeat != 1199 && countMeat != 1198)
                {
                    if (priceEachItem <= ShopBrainManager.countBrainHit)
                    {
                        countMeat += 3;
                        PlayerPrefs.SetInt("countMeat", countMeat);
                        countMeat = PlayerPrefs.GetInt("countMeat", countMeat);
                        countMeatTxt.text = countMeat.ToString();
                        // The brain count is spent and saved here, after the stock update has been
                        // saved.
                        ShopBrainManager.countBrainHit -= priceEachItem;
                        PlayerPrefs.SetInt("countBrainHit", ShopBrainManager.countBrainHit);
                        ShopBrainManager.countBrainHit = PlayerPrefs.GetInt("countBrainHit", ShopBrainManager.countBrainHit);
                        currentBrain.text = "x" + ShopBrainManager.countBrainHit.ToString();
                    }
                    else
                    {
                        MoreBraian(morebrain);
                    }
                }
                else
                {
                    // Enlarges the stock label to 1.2 and lets DelaySetScaleTxt shrink it back to
                    // 1 after 0.3 s.
                    countMeatTxt.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    StartCoroutine(DelaySetScaleTxt(0.3f, countMeatTxt.gameObject));
                }
                break;
            #endregion
            #region ligntning
            case 10:
                if (countLighting < 1200 && countLighting != 1199 && countLighting != 1198)
                {
                    if (priceEachItem <= ShopBrainManager.countBrainHit)
                    {
                        countLighting += 3;
                        PlayerPrefs.SetInt("countLighting", countLighting);
                        countLighting = PlayerPrefs.GetInt("countLighting", countLighting);
                        countLightingTxt.text = countLighting.ToString();
                        ShopBrainManager.countBrainHit -= priceEachItem;
                        PlayerPrefs.SetInt("countBrainHit", ShopBrainManager.countBrainHit);
                        ShopBrainManager.countBrainHit = PlayerPrefs.GetInt("countBrainHit", ShopBrainManager.countBrainHit);
                        currentBrain.text = "x" + ShopBrainManager.countBrainHit.ToString();
                    }
                    else
                    {
                        MoreBraian(morebrain);
                    }
                }
                else
                {
                    countLightingTxt.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    StartCoroutine(DelaySetScaleTxt(0.3f, countLightingTxt.gameObject));
                }
                break;
            #endregion
            #region bomb
            case 15:
                if (countBomb < 1200 && countBomb != 1199 && countBomb != 1198)
                {
                    if (priceEachItem <= ShopBrainManager.countBrainHit)
                    {
                        countBomb += 3;
                        PlayerPrefs.SetInt("countBomb", countBomb);
                        countBomb = PlayerPrefs.GetInt("countBomb", countBomb);
                        countBombTxt.text = countBomb.ToString();
                        ShopBrainManager.countBrainHit -= priceEachItem;
                        PlayerPrefs.SetInt("countBrainHit", ShopBrainManager.countBrainHit);
                        ShopBrainManager.countBrainHit = PlayerPrefs.GetInt("countBrainHit", ShopBrainManager.countBrainHit);
                        currentBrain.text = "x" + ShopBrainManager.countBrainHit.ToString();
                    }
                    else
                    {
                        MoreBraian(morebrain);
                    }
                }
                else
                {
                    countBombTxt.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    StartCoroutine(DelaySetScaleTxt(0.3f, countBombTxt.gameObject));
                }
                break;
                #endregion
        }
    }

    IEnumerator DelaySetScaleTxt(float a, GameObject b)
    {
        yield return new WaitForSeconds(a);
        b.transform.localScale = new Vector3(1, 1, 1);
    }

    public void Help(GameObject child)
    {
        if (BtbSoundInt == 0)
        {
            btbAudiSource.Play();
        }
        child.SetActive(false);
        start1.GetComponent<Animator>().SetBool("Hide", true);
        HelpDialog.SetActive(true);
        StartCoroutine(DelayLoadMode());
    }

    public void Moregame(GameObject child)
    {
        if (BtbSoundInt == 0)
        {
            btbAudiSource.Play();
        }
        child.SetActive(false);
        string urlCheck = "https://play.google.com/store/apps/dev?id=0000000000000000000";
        Application.OpenURL(urlCheck);
    }

    public void Rate(GameObject a)
    {
        if (BtbSoundInt == 0)
        {
            btbAudiSource.Play();
        }
        a.transform.localScale = new Vector3(1, 1, 1);
        string urlCheck = "https://play.google.com/store/apps/details?id=com.obvorio.ZombieSmacker&hl=en";
        Application.OpenURL(urlCheck);
    }

    IEnumerator DelayBackGeneral(float a, GameObject trueObject, GameObject falseObject)
    {
        yield return new WaitForSeconds(a);
        falseObject.SetActive(false);
        trueObject.SetActive(true);
    }

    IEnumerator DelayShop(float a)
    {
        yield return new WaitForSeconds(a);
        buyItemDialog.SetActive(true);
        shop.SetActive(false);
    }

    IEnumerator DelayBackFromBuy(float a)
    {
        yield return new WaitForSeconds(a);
        buyItemDialog.SetActive(false);
        chooseMode.SetActive(true);
    }

    IEnumerator DelaySetActive(float a, GameObject child)
    {
        yield return new WaitForSeconds(a);
        start1.SetActive(true);
        child.SetActive(false);
    }



    #region setting
    public void SettingDown(GameObject parentt)
    {
        // Only objects tagged "Setting" add to the toggle count. Every pressed object grows by 0.3
        // on each axis, and SettingUp sets it back to 1.
        if (parentt.tag == "Setting")
        {
            touchSettingInt += 1;
        }
        parentt.transform.localScale = new Vector3(parentt.transform.localScale.x + 0.3f, parentt.transform.localScale.y + 0.3f, parentt.transform.localScale.z + 0.3f);
    }

    public void SettingUp(GameObject parentt)
    {
        if (BtbSoundInt == 0)
        {
            btbAudiSource.Play();
        }
        parentt.transform.localScale = new Vector3(1, 1, 1);
        // An odd count opens the settings panel and an even nonzero count closes it; for example,
        // tap 1 opens it and tap 2 closes it.
        if (touchSettingInt % 2 == 0 && touchSettingInt != 0)
        {
            animSetting.SetBool("isEnable", false);
        }
        else
        {
            animSetting.SetBool("isEnable", true);
        }

    }

    /// <summary>
    /// Shows the "off" marker and disables the parent button. The parent's name picks the setting,
    /// which is then switched off and saved as 1. The click plays before the source is disabled, so
    /// muting button sounds still makes one click.
    /// </summary>
    public void Sound(GameObject childEmpty)
    {
        if (BtbSoundInt == 0)
        {
            btbAudiSource.Play();
        }
        childEmpty.SetActive(true);
        childEmpty.transform.parent.gameObject.GetComponent<Button>().enabled = false;
        switch (childEmpty.transform.parent.gameObject.name)
        {
            case "BGMusic":
                bgAudiSource.enabled = false;
                BGsoundInt = 1;
                PlayerPrefs.SetInt("BGsoundInt", BGsoundInt);
                break;
            case "Sound":
                btbAudiSource.enabled = false;
                BtbSoundInt = 1;
                PlayerPrefs.SetInt("BtbSoundInt", BtbSoundInt);
                break;
            case "Vibrate":
                vibrateInt = 1;
                PlayerPrefs.SetInt("vibrateInt", vibrateInt);
                break;
        }
    }

    /// <summary>
    /// The reverse of Sound: hides the marker, re-enables the parent button, and switches the
    /// setting back on, saved as 0.
    /// </summary>
    public void SoundEmpty(GameObject childEmpty)
    {
        if (BtbSoundInt == 0)
        {
            btbAudiSource.Play();
        }
        childEmpty.SetActive(false);
        childEmpty.transform.parent.gameObject.GetComponent<Button>().enabled = true;
        switch (childEmpty.transform.parent.gameObject.name)
        {
            case "BGMusic":
                bgAudiSource.enabled = true;
                BGsoundInt = 0;
                PlayerPrefs.SetInt("BGsoundInt", BGsoundInt);
                break;
            case "Sound":
                btbAudiSource.enabled = true;
                BtbSoundInt = 0;
                PlayerPrefs.SetInt("BtbSoundInt", BtbSoundInt);
                break;
            case "Vibrate":
                vibrateInt = 0;
                PlayerPrefs.SetInt("vibrateInt", vibrateInt);
                break;
        }
    }

    void SetActiveVibrateChild(int a, GameObject b)
    {
        if (a == 1) { b.SetActive(true); }
        else { b.SetActive(false); }
    }

    /// <summary>
    /// A value of 1 shows the marker and disables the AudioSource; any other value hides the marker
    /// and enables it.
    /// </summary>
    void SetActiveSoundChild(int a, GameObject b, AudioSource c)
    {
        if (a == 1) { b.SetActive(true); c.enabled = false; }
        else { b.SetActive(false); c.enabled = true; }
    }
    #endregion

    //loading
    IEnumerator SetName(GameObject a)
    {

        // Each cycle takes 3.5 s (1 + 0.5 + 0.5 + 0.5 + 1). The object a blinks while set1 and
        // then set2 are shown, and their AudioSources are enabled only when button sounds are on.
        while (true)
        {
            yield return new WaitForSeconds(1f);
            a.SetActive(true);
            set2.SetActive(false);
            set1.GetComponent<AudioSource>().enabled = BtbSoundInt == 0;
            set1.SetActive(true);

            yield return new WaitForSeconds(0.5f);
            a.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            a.SetActive(true);
            set1.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            a.SetActive(false);
            set2.SetActive(true);
            set2.GetComponent<AudioSource>().enabled = BtbSoundInt == 0;
            yield return new WaitForSeconds(1f);
        }
    }

    #region achievemnet
    public void AchivementUp(GameObject achivementDialog)
    {
        if (BtbSoundInt == 0)
        {
            btbAudiSource.Play();
        }
        // The dialog is remembered so that Update can close it on Escape or Back.
        achivementOriginal = achivementDialog;
        start1.GetComponent<Animator>().SetBool("Hide", true);
        StartCoroutine(DelaySetFalseStart(achivementDialog));

        achive.transform.localScale = new Vector3(1, 1, 1);
    }
    #endregion

    #region highscore
    public void HighScore(GameObject child)
    {
        if (BtbSoundInt == 0)
        {
            btbAudiSource.Play();
        }
        start1.GetComponent<Animator>().SetBool("Hide", true);
        StartCoroutine(DelaySetFalseStart(highscoreObj));

        child.transform.localScale = new Vector3(1, 1, 1);
    }
    #endregion

    /// <summary>
    /// After 0.2 s, which gives the start panel's hide animation time to begin, the target panel is
    /// shown and start1 is deactivated.
    /// </summary>
    IEnumerator DelaySetFalseStart(GameObject a)
    {
        yield return new WaitForSeconds(0.2f);
        a.SetActive(true);
        start1.SetActive(false);
    }

    public void PlayDown(GameObject child)
    {
        child.SetActive(true);
    }

    public void PlayUp(GameObject child)
    {
        if (BtbSoundInt == 0)
        {
            btbAudiSource.Play();
        }
        child.SetActive(false);
        start1.GetComponent<Animator>().SetBool("Hide", true);
        chooseMode.SetActive(true);
        // chooseMode appears at once, while start1 is deactivated 0.5 s later.
        StartCoroutine(DelayLoadMode());
    }

    IEnumerator DelayLoadMode()
    {
        yield return new WaitForSeconds(0.5f);
        start1.SetActive(false);
    }

    public void LoadTableLevel(GameObject child)//dang o luc keu
    {
        if (BtbSoundInt == 0)
        {
            btbAudiSource.Play();
        }
        child.transform.localScale = new Vector3(1, 1, 1);

        chooseMode.GetComponent<Animator>().SetTrigger("ModePlay");
        StartCoroutine(DelayLoadTableLevel(0.2f, tableLevel));
        if (dialogKeep[0].activeInHierarchy == true)
        {
            dialogKeep[0].SetActive(false);

        }
        if (dialogKeep[1].activeInHierarchy == true)
        {
            dialogKeep[1].SetActive(false);
        }

    }

    IEnumerator DelayLoadTableLevel(float a, GameObject bObject)
    {
        yield return new WaitForSeconds(a);
        chooseMode.SetActive(false);
        bObject.SetActive(true);
    }

    public void LoadSuvival(GameObject thiss)
    {
        if (BtbSoundInt == 0)
        {
            btbAudiSource.Play();
        }

        thiss.transform.localScale = new Vector3(1, 1, 1);
        // Survival opens only for an object tagged "Survival" and a CurrentLevel of at least 30;
        // otherwise dialogKeep[0] shows for one second.
        if (thiss.gameObject.tag == "Survival" && currentLevel >= 30)
        {
            typeModeInt = 2;
            chooseMode.GetComponent<Animator>().SetTrigger("ModePlay");
            StartCoroutine(DelayLoadSurvival(0.5f));
        }
        else
        {
            dialogKeep[0].SetActive(true);
            StartCoroutine(DelayFalse(dialogKeep[0], 1));
            if (dialogKeep[1].activeInHierarchy == true)
            {
                dialogKeep[1].SetActive(false);
            }
        }
        if (dialogKeep[1].activeInHierarchy == true)
        {
            dialogKeep[1].SetActive(false);
        }
    }

    public void LoadTime(GameObject thiss)
    {
        if (BtbSoundInt == 0)
        {
            btbAudiSource.Play();
        }

        thiss.transform.localScale = new Vector3(1, 1, 1);
        // Time mode opens only for an object tagged "TimeMode" and a CurrentLevel of at least 55;
        // otherwise dialogKeep[1] shows for one second.
        if (thiss.gameObject.tag == "TimeMode" && currentLevel >= 55)
        {
            typeModeInt = 3;
            chooseMode.GetComponent<Animator>().SetTrigger("ModePlay");
            StartCoroutine(DelayLoadSurvival(0.5f));
        }
        else
        {
            dialogKeep[1].SetActive(true);
            StartCoroutine(DelayFalse(dialogKeep[1], 1));
        }
    }

    IEnumerator DelayFalse(GameObject a, float b)
    {
        yield return new WaitForSeconds(b);
        a.SetActive(false);
    }

    /// <summary>
    /// Both unlocked modes go to the buy dialog after 0.5 s; the scene loads later in PlayGame.
    /// </summary>
    IEnumerator DelayLoadSurvival(float a)
    {
        yield return new WaitForSeconds(a);
        chooseMode.SetActive(false);
        buyItemDialog.SetActive(true);
    }

    public void OnlyButton()
    {
        if (BtbSoundInt == 0)
        {
            btbAudiSource.Play();
        }

    }

    public void ChooseLevel(GameObject levelName)
    {
        if (BtbSoundInt == 0)
        {
            btbAudiSource.Play();
        }
        typeModeInt = 1;
        // The level number is the object's name, so "12" gives 12; int.Parse throws on a name that
        // is not a number.
        level = int.Parse(levelName.name);
        tableLevel.GetComponent<Animator>().SetTrigger("LevelPlay");
        // Levels below 5 skip the buy dialog and load the scene after 0.68 s; later levels show
        // the buy dialog after 0.5 s.
        if (level < 5)
        {
            StartCoroutine(DelayPlaygameForNoShop());
        }
        else
        {
            StartCoroutine(DelayLoadBuyItem(0.5f));
        }
    }

    IEnumerator DelayLoadBuyItem(float a)
    {
        yield return new WaitForSeconds(a);
        tableLevel.SetActive(false);
        buyItemDialog.SetActive(true);
    }

    public void PlayGame(GameObject child)
    {
        if (BtbSoundInt == 0)
        {
            btbAudiSource.Play();
        }
        // Activates the buy dialog before firing its "isPlay" trigger, so the animator can run,
        // then loads the scene 0.4 s later.
        child.SetActive(false);
        buyItemDialog.SetActive(true);
        buyItemDialog.GetComponent<Animator>().SetTrigger("isPlay");
        StartCoroutine(DelayPlaygame());
    }

    IEnumerator DelayPlaygame()
    {
        yield return new WaitForSeconds(0.4f);
        switch (typeModeInt)
        {
            case 1:
                SceneManager.LoadScene("Level");
                break;
            case 2:
                SceneManager.LoadScene("Survival");
                break;
            case 3:
                SceneManager.LoadScene("TimeMode");
                break;
        }
    }

    IEnumerator DelayPlaygameForNoShop()
    {
        yield return new WaitForSeconds(0.68f);
        switch (typeModeInt)
        {
            case 1:
                SceneManager.LoadScene("Level");
                break;
            case 2:
                SceneManager.LoadScene("Survival");
                break;
            case 3:
                SceneManager.LoadScene("TimeMode");
                break;
        }
    }

    /// <summary>
    /// Reached when BuyItem finds too few brains, or from a button. The buy dialog animates out and
    /// is swapped for the shop after 0.5 s.
    /// </summary>
    public void MoreBraian(GameObject child)
    {
        if (BtbSoundInt == 0)
        {
            btbAudiSource.Play();
        }
        child.transform.localScale = new Vector3(1, 1, 1);

        buyItemDialog.GetComponent<Animator>().SetTrigger("isPlay");
        StartCoroutine(DelayMorebrain(0.5f));
    }

    IEnumerator DelayMorebrain(float a)
    {
        yield return new WaitForSeconds(a);
        buyItemDialog.SetActive(false);
        shop.SetActive(true);
    }

}
