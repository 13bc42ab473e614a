/*
 * Shows the saved survival and time-rush top lists, loaded from "survival0".. and "timerush0"..
 * keys in Start. The two text methods swap which tab object is drawn on top and refill listText
 * with "rank : score", so listText must be at least as long as each list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HighscoreManager : MonoBehaviour {
	public Text[] listText;
	public int[] survivalInt;
	public int[] timeRushInt;
	public GameObject survialObj;
	public GameObject timeObj;

	// Use this for initialization
	void Start () {
		GetInt (survivalInt, "survival");
		GetInt (timeRushInt, "timerush");
		SurvivalText ();
	}
	void GetInt(int[] a,string namee)
	{
		for (int i = 0; i < a.Length; i++) {
			a [i] = PlayerPrefs.GetInt (namee + i.ToString());
		}
	}


	public void SurvivalText(){
		survialObj.transform.SetAsLastSibling ();
		timeObj.transform.SetAsFirstSibling ();
		for (int i = 0; i < survivalInt.Length; i++) {
			listText [i].text = (i + 1).ToString () + " : " + survivalInt [i];
		}
	}
	public void TimeText(){
		survialObj.transform.SetAsFirstSibling ();
		timeObj.transform.SetAsLastSibling ();
		for (int i = 0; i < timeRushInt.Length; i++) {
			listText [i].text = (i + 1).ToString () + " : " + timeRushInt [i];
		}
	}
}
