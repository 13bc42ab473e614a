/*
 * Shows which level buttons are unlocked, reading CurrentLevel from PlayerPrefs after seeding it
 * to 1 on a first run, when the key "first" is still 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ActiveLevelBtb : MonoBehaviour
{
    public static int currentLevel;
    public GameObject[] activedLevel;
    public int[] startlevel;
    int first;
    void Start()
    {
        first = PlayerPrefs.GetInt("first");
        if (first == 0)
        {
            currentLevel = 1;
            PlayerPrefs.SetInt("CurrentLevel", currentLevel);
            currentLevel = PlayerPrefs.GetInt("CurrentLevel", currentLevel);
            first = 1;
            PlayerPrefs.SetInt("first", first);
        }
        currentLevel = PlayerPrefs.GetInt("CurrentLevel", currentLevel);
        for (int i = 0; i < activedLevel.Length; i++)
        {
            // Buttons whose index is below currentLevel are unlocked, so with currentLevel 3
            // buttons 0, 1 and 2 show their child 0.
            if (i < currentLevel)
            {
                activedLevel[i].transform.GetChild(0).gameObject.SetActive(true);
                startlevel[i] = PlayerPrefs.GetInt("Level" + (i + 1).ToString());
                // The saved "LevelN" count turns on that many leading children of child 0; a count
                // of 2 activates children 0 and 1.
                for (int j = 0; j < startlevel[i]; j++)
                {
                    activedLevel[i].transform.GetChild(0).GetChild(j).gameObject.SetActive(true);
                }
            }
        }
    }
}
