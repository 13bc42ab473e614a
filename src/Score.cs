/*
 * Shows the live score and, when a Survival or TimeMode round ends, records high scores. Update
 * treats the round as ended when CheckHeart's static hearts reach 3 in Survival or its timer
 * reaches 0 in TimeMode. A new best is saved per scene, copied into the "Object3" or "Object4"
 * achievement counter that GameManager polls, and inserted into the ranked top list, which is
 * saved back through SetInt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Score : MonoBehaviour {

	public Text txtScore;
	public Text txtScoreDie;
	public static int score;
	private int  newHighScore;
	public Text txtHighScore;
	private int highScore;
	public static int coinScore;
	private int scoreSurvivalInt;
	private int scoreTimeInt;
	public int[] survivalInt;
	public int[] timeRushInt;
	public GameObject checkMulti;

	// Use this for initialization
	void Start () {
		GetInt (survivalInt, "survival");
		GetInt (timeRushInt, "timerush");
		highScore = PlayerPrefs.GetInt ("highScore" + SceneManager.GetActiveScene ().name,highScore);
		txtHighScore.text = highScore.ToString ();
		coinScore = PlayerPrefs.GetInt ("coinScore", coinScore);
	}
	// Update is called once per frame
	void Update () {
		txtScore.text = "score " + score.ToString ();
		// && binds tighter than ||, so this reads as (Survival and three hits) or (TimeMode and
		// timer at 0).
		if (SceneManager.GetActiveScene ().name == "Survival" && CheckHeart.myheart == 3 || SceneManager.GetActiveScene ().name == "TimeMode" && CheckHeart.timerDefault == 0 ) {
			txtScoreDie.text = score.ToString ();
			StartCoroutine (DelayFalse ());
			if (score > highScore) {
				newHighScore = score;
				PlayerPrefs.SetInt ("highScore" + SceneManager.GetActiveScene ().name, newHighScore);
				highScore = PlayerPrefs.GetInt ("highScore" + SceneManager.GetActiveScene ().name, newHighScore);
				txtHighScore.text = newHighScore.ToString ();
				switch (SceneManager.GetActiveScene ().name) {
				case "Survival":
					PlayerPrefs.SetInt ("Object3", highScore);
					// Inserts the new best at the first lower slot, shifts the rest down, and
					// drops the last entry. For example, {50,30,10} with 40 becomes {50,40,30}.
					for (int i = 0; i < survivalInt.Length; i++) {
						if (highScore > survivalInt [i]) {
							for (int j = survivalInt.Length - 1; j > i; j--) {
								survivalInt [j] = survivalInt [j - 1];
							}
							survivalInt [i] = highScore;
							break;
						}
					}
					SetInt (survivalInt, "survival");
					break;
				case "TimeMode":
					PlayerPrefs.SetInt ("Object4", highScore);
					for (int i = 0; i < timeRushInt.Length; i++) {
						if (highScore > timeRushInt [i]) {
							for (int j = timeRushInt.Length - 1; j > i; j--) {
								timeRushInt [j] = timeRushInt [j - 1];
							}
							timeRushInt [i] = highScore;
							break;
						}
					}
					SetInt (timeRushInt, "timerush");
					break;
				}
			} else {
				PlayerPrefs.SetInt ("highScore" + SceneManager.GetActiveScene ().name, highScore);
				txtHighScore.text = highScore.ToString ();
			}
		}
	}
	void GetInt(int[] a,string namee)
	{
		for (int i = 0; i < a.Length; i++) {
			a [i] = PlayerPrefs.GetInt (namee + i.ToString());
		}
	}
	void SetInt(int[] a,string namee)
	{
		for (int i = 0; i < a.Length; i++) {
			PlayerPrefs.SetInt (namee + i.ToString(), a [i]);
		}
	}

	IEnumerator DelayFalse(){
		yield return new WaitForSeconds (1.25f);
		checkMulti.SetActive (false);
	}
}
