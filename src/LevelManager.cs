/*
 * Loads a level's spawn settings from a text asset in Resources named by the level number and
 * shows the level label. Each line has the form "Key/value". The matching prefix is removed, the
 * rest is trimmed and parsed as an integer into the matching field, and lines with no known key
 * are ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {
	public int minZombieInt;
	public int maxZombieInt;
	public int timesWaveInt;
	public int minSpeedInt;
	public int maxSpeedInt;
	public int maxDirectionInt;
	public int minDirectionInt;
	public int delaySpawmInt;
	public int limitRandomBossInt;
	public Text txt;

	// Use this for initialization
	void Start () {
		LoadDataFromResources (UIManager.level);

		txt.text = "level " + UIManager.level.ToString ();

	}

	public void LoadDataFromResources(int currentLevel){
		TextAsset textAssetGUI = Resources.Load (currentLevel.ToString ()) as TextAsset;
		if (textAssetGUI != null) {
			textAssetGUI = Resources.Load (currentLevel.ToString ()) as TextAsset;
		}
		ProcessLoadDataToEachLevel (textAssetGUI.text);
	}
	public void ProcessLoadDataToEachLevel(string maptext){
		
		// Only "\n" splits the text, but Trim later strips a trailing "\r", so Windows line
		// endings still parse. For example, "MaxSpeed/ 7\r" gives 7. A repeated key overwrites the
		// earlier value, and a non-integer value makes int.Parse throw.
		string[] lines = maptext.Split(new string[]{"\n"}, System.StringSplitOptions.RemoveEmptyEntries);

		foreach (string line in lines){
			if (line.StartsWith("MinZombie/")){
				string lvel = line.Replace("MinZombie/", string.Empty).Trim();
				minZombieInt = int.Parse(lvel);
			}else if (line.StartsWith("MaxZombie/")){
				string lvel = line.Replace("MaxZombie/", string.Empty).Trim();
				maxZombieInt = int.Parse(lvel);
			}else if (line.StartsWith("TimesWave/")){
				string lvel = line.Replace("TimesWave/", string.Empty).Trim();
				timesWaveInt = int.Parse(lvel);
			}else if (line.StartsWith("MinSpeed/")){
				string lvel = line.Replace("MinSpeed/", string.Empty).Trim();
				minSpeedInt = int.Parse(lvel);
			}else if (line.StartsWith("MaxSpeed/")){
				string lvel = line.Replace("MaxSpeed/", string.Empty).Trim();
				maxSpeedInt = int.Parse(lvel);
			}else if (line.StartsWith("MaxDirection/")){
				string lvel = line.Replace("MaxDirection/", string.Empty).Trim();
				maxDirectionInt = int.Parse(lvel);
			}else if (line.StartsWith("MinDirection/")){
				string lvel = line.Replace("MinDirection/", string.Empty).Trim();
				minDirectionInt = int.Parse(lvel);
			}else if (line.StartsWith("DelaySpawm/")){
				string lvel = line.Replace("DelaySpawm/", string.Empty).Trim();
				delaySpawmInt = int.Parse(lvel);
			}else if (line.StartsWith("LimitRandomBoss/")){
				string lvel = line.Replace("LimitRandomBoss/", string.Empty).Trim();
				limitRandomBossInt = int.Parse(lvel);
			}
		}
	}

	/// <summary>
	/// Returns to the "Start" scene.
	/// </summary>
	public void BackScence(){
		SceneManager.LoadScene ("Start");
	}

	/// <summary>
	/// Reloads the "Level" scene, which rereads UIManager.level in Start.
	/// </summary>
	public void ReScence(){
		SceneManager.LoadScene ("Level");
	}
}
