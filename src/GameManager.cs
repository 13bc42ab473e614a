/*
 * Shows a short achievement popup whenever one of the ten saved counters rises to exactly a
 * threshold. Awake stores the counters twice, in ObjectInt and tempObjectInt, so tempObjectInt
 * must be at least as long as ObjectInt. Update re-reads the counters from PlayerPrefs every frame
 * and compares them with the stored copy. When a counter increases, CheckActiveObject3 shows the
 * matching object and then refreshes the stored copy, so each increase is handled once. The file
 * also contains a generic singleton base that finds, or creates, one persistent component of type
 * T.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager: MonoBehaviour {

	public GameObject[] zombie;
	public GameObject[] dog;
	public GameObject[] fat;
	public GameObject[] scoreSurvivalMode;
	public GameObject[] scoretimeMode;
	public GameObject[] meat;
	public GameObject[] lighting;
	public GameObject[] bomb;
	public GameObject[] ownBrain;
	public GameObject[] useBrain;

	public int[] zombieInt;
	public int[] dogInt;
	public int[] fatInt;
	public int[] scoreSurvivalInt;
	public int[] scoreTimeInt;
	public int[] meatInt;
	public int[] lightingInt;
	public int[] bombInt;
	public int[] ownBrainInt;
	public int[] useBrainInt;

	public int[] ObjectInt;
	public int[] tempObjectInt;

	void Awake(){
		for(int i = 0; i < ObjectInt.Length; i++){
			ObjectInt[i] = PlayerPrefs.GetInt("Object"+i.ToString());
			tempObjectInt[i] = PlayerPrefs.GetInt("Object"+i.ToString());
		}
	}
	void Start () {
		// When more than one component of this type exists, this one destroys its own GameObject.
		if (FindObjectsOfType (GetType ()).Length > 1) {
			Destroy (gameObject);
		}

	}

	void Update () {
		for(int i = 0; i < ObjectInt.Length; i++){
			ObjectInt[i] = PlayerPrefs.GetInt("Object"+i.ToString());
		}

		if (ObjectInt[0]>tempObjectInt[0]) {
			CheckActiveObject3 (ObjectInt[0],zombie,zombieInt);
			tempObjectInt [0] = PlayerPrefs.GetInt ("Object0");
		}

		if (ObjectInt[1] > tempObjectInt[1]) {
			CheckActiveObject3 (ObjectInt[1],dog,dogInt);
			tempObjectInt [1] = PlayerPrefs.GetInt ("Object1");
		}

		if (ObjectInt[2] > tempObjectInt[2]) {
			CheckActiveObject3 (ObjectInt[2],fat,fatInt);
			tempObjectInt [2] = PlayerPrefs.GetInt ("Object2");
		}

		if (ObjectInt[3] > tempObjectInt[3]) {
			CheckActiveObject3 (ObjectInt[3],scoreSurvivalMode,scoreSurvivalInt);
			tempObjectInt [3] = PlayerPrefs.GetInt ("Object3");
		}

		if (ObjectInt[4] > tempObjectInt[4]) {
			CheckActiveObject3 (ObjectInt[4],scoretimeMode,scoreTimeInt);
			tempObjectInt [4] = PlayerPrefs.GetInt ("Object4");
		}

		if (ObjectInt[5] > tempObjectInt[5]) {
			CheckActiveObject3 (ObjectInt[5],meat,meatInt);
			tempObjectInt [5] = PlayerPrefs.GetInt ("Object5");
		}

		if (ObjectInt[6] > tempObjectInt[6]) {
			CheckActiveObject3 (ObjectInt[6],lighting,lightingInt);
			tempObjectInt [6] = PlayerPrefs.GetInt ("Object6");
		}

		if (ObjectInt[7] > tempObjectInt[7]) {
			CheckActiveObject3 (ObjectInt[7],bomb,bombInt);
			tempObjectInt [7] = PlayerPrefs.GetInt ("Object7");
		}

		if (ObjectInt[8] > tempObjectInt[8]) {
			CheckActiveObject3 (ObjectInt[8],ownBrain,ownBrainInt);
			tempObjectInt [8] = PlayerPrefs.GetInt ("Object8");
		}

		if (ObjectInt[9] > tempObjectInt[9]) {
			CheckActiveObject3 (ObjectInt[9],useBrain,useBrainInt);
			tempObjectInt [9] = PlayerPrefs.GetInt ("Object9");
		}

	}

	/// <summary>
	/// Searches from the highest threshold down and shows only the object whose threshold equals
	/// the counter exactly. A counter that jumps past a threshold shows nothing. The object is
	/// hidden again after 1.25 s.
	/// </summary>
	public void CheckActiveObject3(int objectInt,GameObject[] objectArray,int[] value){
		for (int i = value.Length - 1; i >= 0; i--) {
			if(objectInt == value[i]) {
				objectArray [i].SetActive (true);
				StartCoroutine (DelaySetFalse (objectArray [i]));
				break;
			}
		}
	}

	IEnumerator DelaySetFalse(GameObject a){
		yield return new WaitForSeconds (1.25f);
		a.SetActive (false);
	}

	public class Singleton<T> :MonoBehaviour where T : MonoBehaviour {

		private static T instance;

		/// <summary>
		/// Returns the cached instance. If there is none, it searches the scene, and if nothing is
		/// found it creates a new GameObject named after T with the component added.
		/// </summary>
		public static T Instance {
			get {
				if (instance == null) {
					instance = FindObjectOfType<T> ();
					if (instance == null) {
						var gameobj = new GameObject (typeof(T).Name);
						instance = gameobj.AddComponent<T> ();
					}
				}
				return instance;
			}
		}

		/// <summary>
		/// The first instance to wake, or the already cached one, becomes the shared instance and
		/// survives scene loads. Any later copy destroys its GameObject.
		/// </summary>
		public virtual void Awake() {
			if(instance == null || instance == this) {
				instance = this as T;
				DontDestroyOnLoad(gameObject);
			}else {
				Destroy(gameObject);
			}
		}

	}


}
