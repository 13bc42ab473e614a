/*
 * Runs the in-game HUD for the Level, Survival and TimeMode scenes. In Awake it picks which popup
 * to show for the current level (a story dialog, missions, lucky wheel, rate or shop), and it
 * hides the respawn object while that popup is open. It then applies the saved sound and vibrate
 * toggles and the background sprite. Click handlers close those popups and re-enable respawning.
 * Update polls the ad script's closed-video flag and grants a reward chosen by context, then
 * clears the shared flags. Pause and Resume switch time, audio and the canvas sorting layer, and
 * the other methods reload or leave scenes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIStoryManager : MonoBehaviour
{
	public GameObject pauseDialog;
	public GameObject gameoverSurvival;
	public Image BG;
	/// <summary>
	/// Background number read from PlayerPrefs "indexBG"; the sprite is loaded from Resources at
	/// "BG/BG" plus this number.
	/// </summary>
	int index;
	public GameObject cam;
	AudioSource bgAudiSource;
	AudioSource btbAudiSource;
	/// <summary>
	/// Saved toggles: 1 means the setting is off (marker child shown, audio source disabled), and 0
	/// means it is on.
	/// </summary>
	int BGsoundInt;
	int BtbSoundInt;
	int vibrateInt;
	public GameObject BgSoundChild;
	public GameObject BtbSoundChild;
	public GameObject VibrateChild;
	public GameObject BGCanvas;
	public GameObject[] Dialog;
	public GameObject reSpawm;
	/// <summary>
	/// Index into Dialog of the story dialog opened this level, which ClickDilog later closes.
	/// </summary>
	int chiso;
	/// <summary>
	/// Static, so it keeps its value across scene loads. It is true while a story dialog is open
	/// and cleared by ClickDilog.
	/// </summary>
	public static bool isDialog;
	public GameObject over;
	public GameObject x2brain;
	public GameObject lucky;
	public GameObject rate;
	public GameObject missions;
 	public GameObject shop;
	public GameObject BuyCoinsPopup;

	void Awake()
	{
		AudioListener.pause = false;
		Input.multiTouchEnabled = true;
		reSpawm= GameObject.FindGameObjectWithTag("ReSpawm");

		Scene scene = SceneManager.GetActiveScene();
		// Level 1 opens Dialog[0] and level 2 opens missions. Multiples of 3 up to 18 open
		// Dialog[level/3]; for example, level 9 opens Dialog[3] and level 18 opens Dialog[6], so
		// Dialog needs at least 7 entries. Several rules can fire for the same level.
		if(scene.name=="Level")
		{
			
			int level= UIManager.level;
			if(level == 1)
			{
				chiso=0;
				Dialog[chiso].SetActive(true);
				reSpawm.SetActive(false);
				isDialog=true;
			}
			if(level == 2)
			{
				missions.SetActive(true);
				reSpawm.SetActive(false);
			}
			if(level % 3==0 && level <= 18)
			{
				chiso= level/3;
				Dialog[chiso].SetActive(true);
				reSpawm.SetActive(false);
				isDialog=true;
			}
			if(level ==5)
			{
				// Random.Range with ints excludes the upper bound, so this gives 0 or 1, and the
				// lucky wheel shows half the time on level 5.
				int a= Random.Range(0,2);
				if(a==1)
				{
					// The prefab reference is replaced with its clone, so Update, Pause and
					// ClickDilogLucky later act on the clone.
					lucky= Instantiate(lucky);
					lucky.SetActive(true);
					reSpawm.SetActive(false);
				}
			}
			// For levels above 7 that are not multiples of 3, a is 0, 1 or 2. A value of 0 shows
			// the lucky wheel. A value of 1 shows the rate popup unless the game is rated. Every
			// other case shows the shop only above level 10; for example, level 8 with a of 2
			// shows nothing, and respawn stays active.
			if( level % 3!=0 && level >7)
			{
				int a= Random.Range(0,3);
				if(a==0)
				{
					lucky= Instantiate(lucky);
					lucky.SetActive(true);
					reSpawm.SetActive(false);
				}else if(a==1 && PlayerPrefs.GetInt("Rated") != 1)
				{
					rate= Instantiate(rate);
					rate.SetActive(true);
					reSpawm.SetActive(false);
				}else 
				{
					if(level>10)
					{
						shop.SetActive(true);
						reSpawm.SetActive(false);
					}
				}
			}
		}
		
		BGCanvas= GameObject.FindGameObjectWithTag("BGCanvas");
		// Layer "2" is used while playing and "4" while paused; Pause and Resume switch between
		// them.
		BGCanvas.GetComponent<Canvas>().sortingLayerName="2";
		
		cam= GameObject.FindGameObjectWithTag("MainCamera");
		btbAudiSource= cam.GetComponent<AudioSource>();
		bgAudiSource= GetComponent<AudioSource>();
		
		// GetInt returns 0 for a missing key, so on first run sound, button sound and vibration
		// are all on.
		BGsoundInt= PlayerPrefs.GetInt("BGsoundInt");
		BtbSoundInt= PlayerPrefs.GetInt("BtbSoundInt");
		vibrateInt= PlayerPrefs.GetInt("vibrateInt");

		SetActiveSoundChild(BGsoundInt, BgSoundChild, bgAudiSource);
		SetActiveSoundChild(BtbSoundInt, BtbSoundChild, btbAudiSource);
		SetActiveVibrateChild(vibrateInt, VibrateChild);

		index=PlayerPrefs.GetInt("indexBG");
		BG.sprite= Resources.Load<Sprite>("BG/BG"+index);
	
	}
	
	/// <summary>
	/// Closes the dialog opened in Awake, using the chiso chosen there.
	/// </summary>
	public void ClickDilog()
	{
		isDialog=false;
		reSpawm.SetActive(true);
		Dialog[chiso].SetActive(false);
	
	}
	/// <summary>
	/// Also hides the buy-coins popup that belongs to the lucky wheel.
	/// </summary>
	public void ClickDilogLucky()
	{
		reSpawm.SetActive(true);
    	lucky.SetActive(false);
		BuyCoinsPopup.SetActive(false);
	}		
	public void ClickDilogMissions()
	{
		reSpawm.SetActive(true);
		missions.SetActive(false);
	}
	public void ClickDilogShop()
	{
		reSpawm.SetActive(true);
		shop.SetActive(false);
	}
	/// <summary>
	/// Only re-enables respawning; the rate popup itself is not hidden here.
	/// </summary>
	public void ClickDilogRate()
	{
		reSpawm.SetActive(true);
	}
	void Start () 
	{
		pauseDialog.SetActive(false);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;//ko cho mang tat
	}
	
	void Update()
	{
		// Keeps the buy-coins popup hidden whenever the lucky wheel is not active.
		if(!lucky.activeSelf)
		{
			BuyCoinsPopup.SetActive(false);		
		}
		// Branch priority is game over, then level clear, then an active lucky wheel, then a
		// random item. Each branch clears the closed-video flag and both CheckHeart flags, so the
		// reward fires only once per video.
		if(GoogleMobileAdsDemoScript.instance != null)
		{
			if(GoogleMobileAdsDemoScript.instance.checkclosevideo)
			{
				if(CheckHeart.instanceCheckHeart != null && CheckHeart.instanceCheckHeart.checkcgameover)
				{
					Restart();
					// Runs one second after Restart is requested and looks up EachItem.instanceEI
					// when it fires, checking it for null at that time.
					LeanTween.delayedCall(1f, () => {
						if (EachItem.instanceEI != null)
						{
							EachItem.instanceEI.LuckyTangMeat(3);
						}
					});

					GoogleMobileAdsDemoScript.instance.checkclosevideo = false;
					CheckHeart.instanceCheckHeart.checkcgameover = false;
					CheckHeart.instanceCheckHeart.checkclevelClear = false;
				}	
				else if (CheckHeart.instanceCheckHeart != null && CheckHeart.instanceCheckHeart.checkclevelClear)
				{
					CheckHeart.instanceCheckHeart.CheckBonusVideo();
					x2brain.SetActive(false);//Tat 2 Brain
					GoogleMobileAdsDemoScript.instance.checkclosevideo = false;
					CheckHeart.instanceCheckHeart.checkcgameover = false;
					CheckHeart.instanceCheckHeart.checkclevelClear = false;
				}
				else if(lucky.activeSelf)
				{
					if (FortuneWheelManager.instancelucky != null)
					{
						FortuneWheelManager.instancelucky.RewardCoins(300);
						
					}
					GoogleMobileAdsDemoScript.instance.checkclosevideo = false;
					CheckHeart.instanceCheckHeart.checkcgameover = false;
					CheckHeart.instanceCheckHeart.checkclevelClear = false;
				}
				else
				{
					// Each of meat, ligh and bomb is chosen with equal chance, since a is 0, 1 or
					// 2.
					int a= Random.Range(0,3);
					if(a==0)
					{
						EachItem.instanceEI.TangMeat();
						GoogleMobileAdsDemoScript.instance.checkclosevideo = false;
						CheckHeart.instanceCheckHeart.checkcgameover = false;
						CheckHeart.instanceCheckHeart.checkclevelClear = false;
					}
					else if(a==1)
					{
						EachItem.instanceEI.TangtLigh();
						GoogleMobileAdsDemoScript.instance.checkclosevideo = false;
						CheckHeart.instanceCheckHeart.checkcgameover = false;
						CheckHeart.instanceCheckHeart.checkclevelClear = false;
					}
					else 
					{
						EachItem.instanceEI.TangtBomb();
						GoogleMobileAdsDemoScript.instance.checkclosevideo = false;
						CheckHeart.instanceCheckHeart.checkcgameover = false;
						CheckHeart.instanceCheckHeart.checkclevelClear = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// A value of 1 shows the marker; any other value hides it.
	/// </summary>
	void SetActiveVibrateChild(int a, GameObject b)
	{
		if(a==1)
		{
			b.SetActive(true);
		}else
		{
			b.SetActive(false);
		}
	}

	/// <summary>
	/// A value of 1 shows the marker and disables the source, muting it; any other value does the
	/// reverse.
	/// </summary>
	void SetActiveSoundChild(int a, GameObject b, AudioSource c)
	{
		if(a==1)
		{
			b.SetActive(true);
			c.enabled=false;
		}else
		{
			b.SetActive(false);
			c.enabled=true;
		}
	}

	/// <summary>
	/// Receives the marker child; the parent object's name selects which setting is turned off. The
	/// parent's Button is disabled so it cannot be pressed again until SoundEmpty reverses this.
	/// PlayerPrefs are set without Save, so they reach disk on a normal quit.
	/// </summary>
	public void Sound(GameObject childEmpty)
	{
		childEmpty.SetActive(true);
		childEmpty.transform.parent.gameObject.GetComponent<Button>().enabled=false;
		switch(childEmpty.transform.parent.gameObject.name)
		{
			case "BGMusic":	
				{
					bgAudiSource.enabled=false;
					BGsoundInt=1;
					PlayerPrefs.SetInt("BGsoundInt", BGsoundInt);
					break;
				}
			case "Sound":
				{
					btbAudiSource.enabled=false;
					BtbSoundInt=1;
					PlayerPrefs.SetInt("BtbSoundInt", BtbSoundInt);
					break;
				}
			case "Vibrate":
			{
				vibrateInt=1;
				PlayerPrefs.SetInt("vibrateInt", vibrateInt);
					break;
			}
			default:break;
		}
	}
	
	/// <summary>
	/// Mirror of Sound: hides the marker, re-enables the parent button and stores 0 for the setting
	/// named by the parent.
	/// </summary>
	public void SoundEmpty(GameObject childEmpty)
	{
		childEmpty.SetActive(false);
		childEmpty.transform.parent.gameObject.GetComponent<Button>().enabled=true;
		switch(childEmpty.transform.parent.gameObject.name)
		{
			case "BGMusic":	
				{
					bgAudiSource.enabled=true;
					BGsoundInt=0;
					PlayerPrefs.SetInt("BGsoundInt", BGsoundInt);
					break;
				}
			case "Sound":
				{
					btbAudiSource.enabled=true;
					BtbSoundInt=0;
					PlayerPrefs.SetInt("BtbSoundInt", BtbSoundInt);
					break;
				}
			case "Vibrate":
			{
				vibrateInt=0;
				PlayerPrefs.SetInt("vibrateInt", vibrateInt);
					break;
			}
			default:break;
		}
	}

	public void ButtonDown(GameObject child)
	{
		child.SetActive(true);
	}

	/// <summary>
	/// Plays the click only when button sound is on, closes any open level popup, and hides the
	/// passed pause button. It then freezes audio and time, with timeScale 0 stopping scaled
	/// updates and animations.
	/// </summary>
	public void Pause(GameObject child)
	{
		if(BtbSoundInt == 0)
		btbAudiSource.Play();
		if (lucky.activeSelf)
			lucky.SetActive(false);
		if (rate.activeSelf)
			rate.SetActive(false);
		if (missions.activeSelf)
			missions.SetActive(false);
		if (shop.activeSelf)
			shop.SetActive(false);
		child.SetActive(false);
		pauseDialog.SetActive(true);
		BGCanvas.GetComponent<Canvas>().sortingLayerName="4";
		
		AudioListener.pause = true;
		
		Time.timeScale = 0;

	}
	/// <summary>
	/// Same as Pause except that no level popups are closed.
	/// </summary>
	public void PauseSurvival(GameObject child)
	{
		if(BtbSoundInt == 0)
		btbAudiSource.Play();
		
		child.SetActive(false);
		pauseDialog.SetActive(true);
		
		BGCanvas.GetComponent<Canvas>().sortingLayerName="4";
		AudioListener.pause = true;
		
		Time.timeScale = 0;

	}
	
	/// <summary>
	/// Audio is unpaused before Play so the click can be heard, and respawning is re-enabled.
	/// </summary>
	public void Resume()
	{
		AudioListener.pause = false;
		if(BtbSoundInt == 0)
		btbAudiSource.Play();
		
		BGCanvas.GetComponent<Canvas>().sortingLayerName="2";
		
		Time.timeScale = 1;
		pauseDialog.SetActive(false);
		reSpawm.SetActive(true);
	}

	/// <summary>
	/// Time.timeScale is not reset by a scene load, so it is set back to 1 before reloading. Scenes
	/// other than the three listed are not reloaded.
	/// </summary>
	public void Restart()// the player repeats the game
	{
		Time.timeScale = 1;
		if(BtbSoundInt == 0)
		btbAudiSource.Play();
		Scene scene = SceneManager.GetActiveScene();
		
		if(scene.name=="Level")
		{
			SceneManager.LoadScene("Level");
		}else if(scene.name=="Survival")
		{
			SceneManager.LoadScene("Survival");
		}else if(scene.name=="TimeMode")
		{
				SceneManager.LoadScene("TimeMode");
		}
	}
	
	/// <summary>
	/// Starts the "OverPlay" animation on the game-over panel, then reloads the current scene half
	/// a second later.
	/// </summary>
	public void RetryGame()
	{
		if(BtbSoundInt == 0)
		btbAudiSource.Play();
		gameoverSurvival.GetComponent<Animator>().SetTrigger("OverPlay");
		StartCoroutine(DelayStartgame(0.5f));
	}
	public void MenuGameSurvival()
	{
		if(BtbSoundInt == 0)
		btbAudiSource.Play();
		gameoverSurvival.GetComponent<Animator>().SetTrigger("OverPlay");
		UIManager.isMenuSurvival = true;
		StartCoroutine(DelayMenugame(0.5f));
		
	}
	
	IEnumerator DelayMenugame(float a)
	{
		yield return new WaitForSeconds(a);
		SceneManager.LoadScene("Start");
	}

	IEnumerator DelayStartgame(float a)
	{
		yield return new WaitForSeconds(a);
		gameoverSurvival.SetActive(false);
		Scene scene = SceneManager.GetActiveScene();
		if(scene.name=="Level")
		{
			SceneManager.LoadScene("Level");
		}else if(scene.name=="Survival")
		{
			SceneManager.LoadScene("Survival");
		}else if(scene.name=="TimeMode")
		{
			SceneManager.LoadScene("TimeMode");
		}

	}

	/// <summary>
	/// Sets a static flag before loading Start: isMenuLevel when leaving the Level scene,
	/// isMenuSurvival from any other scene.
	/// </summary>
	public void MenuLevel()
	{
		if (GoogleMobileAdsDemoScript.instance != null)
		{
			GoogleMobileAdsDemoScript.instance.DestroyBanner();
		}
		Time.timeScale = 1;
		if(BtbSoundInt == 0)
		btbAudiSource.Play();
		Scene scene = SceneManager.GetActiveScene();
		
		if(scene.name=="Level")
		{
			UIManager.isMenuLevel = true;
			SceneManager.LoadScene("Start");
		}else
		{
			UIManager.isMenuSurvival = true;
			SceneManager.LoadScene("Start");
		}
	}
	
	/// <summary>
	/// LoadScene finishes in a later frame, so the increment below is already applied when the
	/// reloaded Level scene reads UIManager.level in Awake.
	/// </summary>
	public void NextLevel()
	{
		if(BtbSoundInt == 0)
		btbAudiSource.Play();
		SceneManager.LoadScene("Level");
		UIManager.level++;
	}
}
