/*
 * Runs one play scene from start to its end: hearts lost, the time limit, level clear with stars,
 * and game over. OnTriggerEnter2D counts hits in the static myheart, and in TimeMode the Timer
 * coroutine counts timerDefault down. Update polls both each frame and opens the game-over dialog,
 * after a delay and an ad check. In the Level scene, Update also checks for a cleared level, then
 * saves stars, bonus brains and the next unlocked level. Score reads the same static counters to
 * finalise high scores. The 0/1 settings for sound and vibration are read from PlayerPrefs, and 0
 * means on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CheckHeart : MonoBehaviour {

	public bool checkcgameover;
	public bool checkclevelClear;

	public GameObject gameOverLevelDialog;
	public GameObject spawmm;
	public GameObject levelNext;
	public static CheckHeart instanceCheckHeart = null;
	public static int myheart;
	public GameObject[] heart;
	public GameObject levelClearDialog;
	private int startEnd;
	public static int comboInt;
	public Text scoreDead;
	private bool isOverGame;
	public static int timerDefault;
	public Text timerTXT;
	public Text scoreNow;
	private int minute;
	private int second;
	private bool isTimeModeOver;
	private int bgSoundInt;
	private AudioSource audiSource;
	private int btbSoundInt;
	public GameObject start11;
	public GameObject start22;
	public GameObject start33;
	private AudioSource start1;
	private AudioSource start2;
	private AudioSource start3;
	public GameObject BGCanvas;
	private int tempStart;
	private int vibrateInt;
	public GameObject canvasMusic;
	private AudioSource audioCanvas;
	public static bool overgameIs;
	public GameObject dialogBONUS;
	public Text bonusTXT;
	public int checkiap;

	/// <summary>
	/// Static state is reset here, before any Start or Update runs, so hearts and score from a
	/// previous scene don't carry over. A stored setting of 1 disables the end-of-game music source
	/// and, in Level, the three star sounds.
	/// </summary>
	void Awake(){
		if (SceneManager.GetActiveScene ().name == "Level") {
			dialogBONUS.SetActive (false);
		}
		overgameIs = false;
		audioCanvas = canvasMusic.GetComponent<AudioSource> ();
		vibrateInt = PlayerPrefs.GetInt ("vibrateInt");
		BGCanvas = GameObject.FindGameObjectWithTag ("BGCanvas");
		BGCanvas.GetComponent<Canvas> ().sortingLayerName = "2";
		if (SceneManager.GetActiveScene ().name == "Level") {
			start1 = start11.GetComponent<AudioSource> ();
			start2 = start22.GetComponent<AudioSource> ();
			start3 = start33.GetComponent<AudioSource> ();
		}
		audiSource = GetComponent<AudioSource> ();
		btbSoundInt = PlayerPrefs.GetInt ("BtbSoundInt");
		bgSoundInt = PlayerPrefs.GetInt ("BGsoundInt");
		if (bgSoundInt == 1) {
			audiSource.enabled = false;
		}
		if (btbSoundInt == 1) {
			if (SceneManager.GetActiveScene ().name == "Level") {
				start1.enabled = false;
				start2.enabled = false;
				start3.enabled = false;
			}
		}
		
		myheart = 0;
		Score.score = 0;
		instanceCheckHeart = this;
		if (GoogleMobileAdsDemoScript.instance != null) {
			GoogleMobileAdsDemoScript.instance.RequestInterstitial ();
		}

	}
	void Start(){
		// timerDefault is 90 here, which gives minute 1 and second 30, so the text starts at
		// "1:30".
		if (SceneManager.GetActiveScene ().name == "TimeMode") {
			timerDefault = 90;
			minute = timerDefault / 60;
			second = timerDefault - (minute * 60);  
			timerTXT.text = minute.ToString () + ":" + second.ToString ();
			StartCoroutine (Timer (1f));
		}
	}

	/// <summary>
	/// Counts timerDefault down once per delay. In the last 10 seconds the text turns red and
	/// pulses, which adds 0.13 s to each tick. It runs in TimeMode only.
	/// </summary>
	IEnumerator Timer (float delay)
	{
		while (timerDefault>0) {
			
			yield return new WaitForSeconds(delay);

			timerDefault--;

			// For example, 65 gives minute 1 and second 5. The else branch pads the second, so the
			// text reads "1:05".
			minute = timerDefault / 60;
			second = timerDefault - (minute * 60);  
			if (second >= 10) {
				timerTXT.text = minute.ToString () + ":" + second.ToString ();
			} else {
				timerTXT.text = minute.ToString () + ":0" + second.ToString ();
			}
			if (timerDefault<=10){
				timerTXT.color = Color.red;
				timerTXT.gameObject.transform.localScale = new Vector3 (1.4f, 1.4f, 1.2f);
				yield return new WaitForSeconds(0.1f);
				timerTXT.gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
				yield return new WaitForSeconds(0.03f);
			}
			// This flag makes the next Update run the game-over branch, and the branch then clears
			// it again.
			if (timerDefault == 0) {
				isTimeModeOver = true;
				bgSoundInt = PlayerPrefs.GetInt ("BGsoundInt");
				if (bgSoundInt == 0) {
					audiSource.enabled = true;
					audiSource.Play();
					audioCanvas.Stop ();
				} else {
					audiSource.enabled = false;
				}
			}
		}
	}

	void Update () {
		// isOverGame keeps the heart-based game over from firing again on later frames. Time mode
		// is guarded instead by clearing isTimeModeOver inside the branch.
		if ((myheart == 3  && !isOverGame) || isTimeModeOver) {
			spawmm.SetActive (false);
			vibrateInt = PlayerPrefs.GetInt ("vibrateInt");
			if (vibrateInt == 0) {
				Handheld.Vibrate ();
			}
			// Outside Level, the round score is added to the saved coin total before the dialog
			// opens.
			if (SceneManager.GetActiveScene ().name != "Level") {
				if (levelNext != null) {
					levelNext.SetActive (false);
				}
				Score.coinScore += Score.score;
				PlayerPrefs.SetInt ("coinScore", Score.coinScore);
				Score.coinScore = PlayerPrefs.GetInt ("coinScore", Score.coinScore);
			}
			bgSoundInt = PlayerPrefs.GetInt ("BGsoundInt");
			if (bgSoundInt == 0) {
				audiSource.enabled = true;
				audiSource.Play();
				audioCanvas.Stop ();
			} else {
				audiSource.enabled = false;
			}
			overgameIs = true;
			isOverGame = true;
			isTimeModeOver = false;
			StartCoroutine(delayShowOver());
		}

		if (SceneManager.GetActiveScene ().name == "Level" && !UIStoryManager.isDialog) {
			scoreNow.text = "score " + Score.score.ToString ();
			// The check counts a level as cleared when the spawner has sent its final wave, is
			// still active, the player has fewer than three hits, and no object with any of the
			// listed enemy tags is left.
			if (spawmm.GetComponent<SpawmTranformAuto> ().finalWaved == true && spawmm.activeInHierarchy == true && myheart < 3 && 
				GameObject.FindGameObjectWithTag ("Zombie") == null && GameObject.FindGameObjectWithTag ("Zombie") == null && 
				GameObject.FindGameObjectWithTag ("Dog") == null && GameObject.FindGameObjectWithTag ("CapYellow") == null && 
				GameObject.FindGameObjectWithTag ("Ghosts") == null && GameObject.FindGameObjectWithTag ("Huge") == null && 
				GameObject.FindGameObjectWithTag ("Child") == null && GameObject.FindGameObjectWithTag ("ChildZombie") == null && 
				GameObject.FindGameObjectWithTag ("MotherChild") == null) {
				BGCanvas.GetComponent<Canvas> ().sortingLayerName = "5";
				levelClearDialog.SetActive (true);
				// The star count is three minus the hits taken. For example, one hit gives two
				// stars, which shows and adds a bonus of one brain.
				startEnd = 3 - myheart;
				checkclevelClear = true;
				scoreDead.text = Score.score.ToString ();
				// On the newest unlocked level the stars are always saved. On a replayed level
				// they are saved, and the bonus granted, only when they beat the stored count.
				if (UIManager.level == ActiveLevelBtb.currentLevel) {
					PlayerPrefs.SetInt ("Level" + ActiveLevelBtb.currentLevel.ToString (), startEnd);
					startEnd = PlayerPrefs.GetInt ("Level" + ActiveLevelBtb.currentLevel.ToString (), startEnd);
					if (startEnd == 2 || startEnd == 3) {
						bonusTXT.text = (startEnd - 1).ToString();
						ShopBrainManager.countBrainHit += (startEnd-1);
						PlayerPrefs.SetInt("countBrainHit",ShopBrainManager.countBrainHit);
						StartCoroutine (DelayLoadBonus ());
					}
				} else {
					tempStart = PlayerPrefs.GetInt ("Level" + UIManager.level.ToString ());
					if (startEnd > tempStart) {
						PlayerPrefs.SetInt ("Level" + UIManager.level.ToString (), startEnd);
						startEnd = PlayerPrefs.GetInt ("Level" + UIManager.level.ToString (), startEnd);
						if (startEnd == 2 || startEnd == 3) {
							bonusTXT.text = (startEnd - 1).ToString();
							ShopBrainManager.countBrainHit += (startEnd-1);
							PlayerPrefs.SetInt("countBrainHit",ShopBrainManager.countBrainHit);
							StartCoroutine (DelayLoadBonus ());
						}
					}

				}
				overgameIs = true;

				btbSoundInt = PlayerPrefs.GetInt ("BtbSoundInt");
				// Fires the animator triggers "Start1" through "StartN", one per star earned.
				for (int i = 1; i <= startEnd; i++) {
					string start = "Start" + i.ToString ();
					levelClearDialog.GetComponent<Animator> ().SetTrigger (start);
					if (btbSoundInt == 0) {
						start1.enabled = true;
						start2.enabled = true;
						start3.enabled = true;
					} else {
						start1.enabled = false;
						start2.enabled = false;
						start3.enabled = false;
					}
				}
				// Clearing the newest unlocked level unlocks the next one and saves it under
				// "CurrentLevel".
				if (UIManager.level == ActiveLevelBtb.currentLevel) {
					ActiveLevelBtb.currentLevel++;
					PlayerPrefs.SetInt("CurrentLevel",ActiveLevelBtb.currentLevel);
					ActiveLevelBtb.currentLevel = PlayerPrefs.GetInt("CurrentLevel",ActiveLevelBtb.currentLevel);
				}
				// Clearing finalWaved and deactivating the spawner makes the clear condition
				// false, so this block runs only once.
				spawmm.GetComponent<SpawmTranformAuto> ().finalWaved = false;
				spawmm.SetActive (false);
				CheckBuyIAPandShowAdmob ();
			}
		}
	}
	/// <summary>
	/// The first bonus of (startEnd-1) was already added in Update, so adding twice that here makes
	/// the total three times the base. For example, three stars give 2 + 4 = 6, which matches the
	/// shown 6.
	/// </summary>
	public void CheckBonusVideo(){
		bonusTXT.text = ((startEnd-1)*3).ToString();
		ShopBrainManager.countBrainHit += ((startEnd-1)*2);
		PlayerPrefs.SetInt("countBrainHit",ShopBrainManager.countBrainHit);
	}
	/// <summary>
	/// When the saved purchase flag is 1, ads are torn down. Otherwise an interstitial shows 2.05 s
	/// later. checkiap keeps its previous value when Purchaser.Instance is null.
	/// </summary>
	public void CheckBuyIAPandShowAdmob(){
		if (Purchaser.Instance != null) {
			checkiap = PlayerPrefs.GetInt ("buyiapok", Purchaser.Instance.buyiapok);
		}
		if (checkiap == 1) {
			if (GoogleMobileAdsDemoScript.instance != null) {
				GoogleMobileAdsDemoScript.instance.DestroyAll ();
			}
		} else {
			LeanTween.delayedCall (2.05f, () => {
				if (GoogleMobileAdsDemoScript.instance != null) {
					GoogleMobileAdsDemoScript.instance.ShowInterstitial ();
				}
			});
		}
	}
	/// <summary>
	/// Same purchase check as CheckBuyIAPandShowAdmob, but used on game over with a shorter 0.8 s
	/// delay before the interstitial.
	/// </summary>
	public void CheckBuyIAPandShowAdmobShowOver(){
		if (Purchaser.Instance != null) {
			checkiap = PlayerPrefs.GetInt ("buyiapok", Purchaser.Instance.buyiapok);
		}
		if (checkiap == 1) {
			if (GoogleMobileAdsDemoScript.instance != null) {
				GoogleMobileAdsDemoScript.instance.DestroyAll ();
			}
		} else {
			LeanTween.delayedCall (0.8f, () => {
				if (GoogleMobileAdsDemoScript.instance != null) {
					GoogleMobileAdsDemoScript.instance.ShowInterstitial ();
				}
			});
		}
	}


	/// <summary>
	/// Waits 0.5 s, then raises the background canvas to layer "4" and shows the game-over dialog.
	/// Level clear uses layer "5" instead.
	/// </summary>
	IEnumerator delayShowOver(){
		yield return new WaitForSeconds (0.5f);
		BGCanvas.GetComponent<Canvas> ().sortingLayerName = "4";
		gameOverLevelDialog.SetActive (true);
		checkcgameover = true;
		CheckBuyIAPandShowAdmobShowOver ();

	}

	/// <summary>
	/// Only Level and Survival count hits. Time mode ends on the timer alone.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		if (SceneManager.GetActiveScene ().name == "Level" || SceneManager.GetActiveScene().name == "Survival"){
			if (myheart < 3) {
				if (other.gameObject.tag == "Zombie" || other.gameObject.tag == "Dog" || other.gameObject.tag == "Ghosts" 
					|| other.gameObject.tag == "CapYellow" || other.gameObject.tag == "CapYelloww" || other.gameObject.tag == "MotherChild"
					|| other.gameObject.tag == "ChildZombie" || other.gameObject.tag == "Huge" || other.gameObject.tag == "Untagged") {
					// myheart indexes the heart icon and then increments. The guard of fewer than
					// three keeps the index within the first three icons, and the third hit
					// triggers game over in Update.
					heart [myheart++].GetComponent<Animator> ().SetTrigger ("Fire");
					vibrateInt = PlayerPrefs.GetInt ("vibrateInt");
					if (vibrateInt == 0) {
						Handheld.Vibrate ();
					}
					comboInt = 0;
				}
			}
		}
	}
	/// <summary>
	/// Places a UI element over a world object by mapping its viewport position into canvas units
	/// measured from the canvas centre. The y offset of 0.45 instead of 0.5 lifts the element by 5%
	/// of the canvas height. For example, on an 800-wide canvas, viewport x 0.75 gives 200, which
	/// is above 100, so it is moved to 120.
	/// </summary>
	public void Convert(GameObject WorldObject,RectTransform UI_Element)
	{
		GameObject ca = GameObject.FindGameObjectWithTag("Canvas");
		RectTransform CanvasRect=ca.GetComponent<RectTransform>();

		Vector2 ViewportPosition=Camera.main.WorldToViewportPoint(WorldObject.transform.position);
		Vector2 WorldObject_ScreenPosition=new Vector2(
			((ViewportPosition.x*CanvasRect.sizeDelta.x)-(CanvasRect.sizeDelta.x*0.5f)),
			((ViewportPosition.y*CanvasRect.sizeDelta.y)-(CanvasRect.sizeDelta.y*0.45f)));

		//now you can set the position of the ui element
		UI_Element.anchoredPosition=WorldObject_ScreenPosition;
		if (UI_Element.anchoredPosition.x > 100) {
			UI_Element.anchoredPosition = new Vector3(UI_Element.anchoredPosition.x - 80f , UI_Element.anchoredPosition.y);
		}
	}

	IEnumerator DelayLoadBonus(){
		yield return new WaitForSeconds (0.6f);
		dialogBONUS.SetActive (true);
	}

}
