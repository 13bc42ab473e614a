/*
 * Hides achievement objects for levels the player has already reached, once when the scene loads.
 * Awake reads ten saved counters from the "Object0".."Object9" keys into ObjectInt, so ObjectInt
 * needs at least ten entries. It then passes each counter with its object array and threshold
 * array to CheckActiveObject3.
 */
using UnityEngine;

public class AchivementManager : MonoBehaviour {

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
	void Awake () {
		for(int i = 0; i < ObjectInt.Length; i++){
			ObjectInt[i] = PlayerPrefs.GetInt("Object"+i.ToString());
		}

		CheckActiveObject3( ObjectInt[0],zombie,zombieInt);
		CheckActiveObject3( ObjectInt[1],dog,dogInt);
		CheckActiveObject3( ObjectInt[2],fat,fatInt);
		CheckActiveObject3( ObjectInt[3],scoreSurvivalMode,scoreSurvivalInt);
		CheckActiveObject3( ObjectInt[4],scoretimeMode,scoreTimeInt);
		CheckActiveObject3( ObjectInt[5],meat,meatInt);
		CheckActiveObject3( ObjectInt[6],lighting,lightingInt);
		CheckActiveObject3( ObjectInt[7],bomb,bombInt);
		CheckActiveObject3( ObjectInt[8],ownBrain,ownBrainInt);
		CheckActiveObject3( ObjectInt[9],useBrain,useBrainInt);

	}

	/// <summary>
	/// For each threshold the counter has reached, hides objects 0 through i, so every object up to
	/// the highest reached threshold ends up inactive. For example, with value {10,50,100} and
	/// objectInt 60, objects 0 and 1 are hidden. objectArray must be at least as long as value.
	/// </summary>
	public void CheckActiveObject3(int objectInt,GameObject[] objectArray,int[] value){
		for (int i = 0; i < value.Length; i++) {
			if(objectInt >= value[i]) {
				for (int j = 0; j <= i; j++) {
					objectArray [j].SetActive (false);
				}
			}
		}
	}

}
