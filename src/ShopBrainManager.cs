/*
 * Keeps a brain counter in a static field shared with UIManager, saves it to PlayerPrefs under
 * "countBrainHit" and shows it as "x<count>" in a text label. Awake caches the main camera's
 * AudioSource and the button-sound setting, then publishes itself as instanceShop. Update rewrites
 * the key and the label every frame. Shop buttons forward to Purchaser.Instance, while BuyBrain
 * adds an amount read from a shop item's label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ShopBrainManager : MonoBehaviour
{
    public Text currentBrainTxt;
    /// <summary>
    /// Static, so UIManager reads and spends this same count, and the value stays in memory across
    /// scene loads.
    /// </summary>
    public static int countBrainHit = 0;
    public GameObject dialogDonEnoughMoney;
    //audi hit
    public GameObject cam;
    AudioSource btbSound;
    int btbsoundInt;

    public static ShopBrainManager instanceShop = null;

    void Awake()
    {
        // A stored 0, which is also the result when the key is missing, means button sounds are
        // on; UIManager.Sound stores 1 to mute them.
        btbsoundInt = PlayerPrefs.GetInt("BtbSoundInt");
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        btbSound = cam.GetComponent<AudioSource>();

        // The write comes before the read, so the key takes the in-memory static and the read
        // returns that same value.
        PlayerPrefs.SetInt("countBrainHit", countBrainHit);
        countBrainHit = PlayerPrefs.GetInt("countBrainHit", countBrainHit);
        currentBrainTxt.text = "x" + countBrainHit.ToString();

        instanceShop = this;
    }

    void Update()
    {
        // Runs every frame, so a change made elsewhere to the static, such as spending in
        // UIManager.BuyItem, shows in the label by the next frame.
        PlayerPrefs.SetInt("countBrainHit", countBrainHit);
        countBrainHit = PlayerPrefs.GetInt("countBrainHit", countBrainHit);
        currentBrainTxt.text = "x" + countBrainHit.ToString();
    }

    #region shop zombie
    public void BuyZOMBIESMACKER10Shop()
    {
        Purchaser.Instance.BuyZOMBIESMACKER10();
    }
    public void BuyZOMBIESMACKER20Shop()
    {
        Purchaser.Instance.BuyZOMBIESMACKER20();
    }
    public void BuyZOMBIESMACKER45Shop()
    {
        Purchaser.Instance.BuyZOMBIESMACKER45();
    }
    public void BuyZOMBIESMACKER89Shop()
    {
        Purchaser.Instance.BuyZOMBIESMACKER89();
    }

    public void BuyZOMBIESMACKER239Shop()
    {
        Purchaser.Instance.BuyZOMBIESMACKER239();
    }

    public void BuyZOMBIESMACKER395Shop()
    {
        Purchaser.Instance.BuyZOMBIESMACKER395();
    }
    #endregion
    public void BuyBrain(GameObject parentt)
    {
        if (btbsoundInt == 0)
        {
            btbSound.Play();
        }
        // Takes the text of the first child of the item's fourth child, removes every "x" and
        // trims it, so "x 50" becomes "50". int.Parse throws if anything other than a number is
        // left.
        string brainBuy = parentt.transform.GetChild(3).transform.GetChild(0).gameObject.GetComponent<Text>().text.Replace("x", string.Empty).Trim();
        int brainBuyInt = int.Parse(brainBuy);
        countBrainHit += brainBuyInt;
        PlayerPrefs.SetInt("countBrainHit", countBrainHit);
        countBrainHit = PlayerPrefs.GetInt("countBrainHit", countBrainHit);
        currentBrainTxt.text = "x" + countBrainHit.ToString();
    }

    IEnumerator delaySetFalse()
    {
        yield return new WaitForSeconds(1);
        dialogDonEnoughMoney.SetActive(false);
    }
}
