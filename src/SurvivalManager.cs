/*
 * Runs survival mode's wave spawner. Each frame, Update adjusts difficulty from the current level
 * and, unless the level-up banner is showing, starts Spawm. Spawm builds a new wave only when the
 * previous wave's final object is gone and no object with any enemy tag remains. A wave picks a
 * start point in the first row of the ThenTranform grid, then walks a random chain through
 * neighbouring, not-yet-used points, spawning one enemy at each. After maxWave waves are cleared
 * the level rises and the banner shows for three seconds; every third level raises speed, wave
 * count and enemy count once. The static isdirection flag tells spawned zombies whether this wave
 * moves diagonally.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SurvivalManager : MonoBehaviour
{
    /// <summary>
    /// Rebuilt each wave from ThenTranform's children. Index 0 is nulled so the points are used
    /// from 1 upward. A point is set to null once something spawns on it, so null means unavailable
    /// for the rest of the wave.
    /// </summary>
    public List<GameObject> defaultThenTranform;
    private int RandomTranform;
    public GameObject ThenTranform;
    /// <summary>
    /// Indices of the candidate points for the next enemy in the chain, recomputed from the last
    /// used point after every spawn.
    /// </summary>
    public List<int> tempList;
    private int tranformThen, tempInt;
    private bool isCheo;
    /// <summary>
    /// Static so ZombieMovement can read it in its Start without a reference; true makes this
    /// wave's zombies travel diagonally.
    /// </summary>
    public static bool isdirection;

    private int countWave;
    public List<GameObject> allZombie;
    public GameObject[] allBoss;
    /// <summary>
    /// chiSoLevel is the exclusive upper bound for boss index draws. It stays 0 until level 3, and
    /// Unity's Random.Range(0, 0) returns 0.
    /// </summary>
    private int randomZombie, randomMove, chiSoLevel;
    private int timesObject, nextTranform, randomInstanBoss, randomHaveBoss2, randomInstanBoss2;
    public int speedGeneral;
    private int randomDog;
    public GameObject dogObject;
    public GameObject child;
    public int minspeed, maxspeed, currentLevelSurvival;
    private int minDirection, maxWave;
    public GameObject levelNext;
    public Text currentLevelNext,currenLevelTxt;
    public int delayTimeSpawm;
    private bool isCrease;
    private int minZombie, maxZombie;
    private int btbSoundInt;
    private AudioSource audiSour;
    /// <summary>
    /// Holds the object spawned on the last iteration of the chain loop; Unity compares a destroyed
    /// object equal to null, which lets the wave gate see it as gone.
    /// </summary>
    public GameObject checkFinalObject;
    private GameObject tempObject;
    /// <summary>
    /// True while the level banner is shown, and Update starts no Spawm coroutine during that time.
    /// </summary>
    private bool isLevelUp;
    private int minDog;

    
    void Start()
    {
        
        // A stored value of 1 means sound is off; this class reads the preference only here.
        btbSoundInt = PlayerPrefs.GetInt("BtbSoundInt");
        audiSour = GetComponent<AudioSource>();
        if(btbSoundInt == 1)
        {
            audiSour.enabled = false;
        }
        minspeed = 2;
        maxspeed = 4;
        currentLevelSurvival = 1;
        maxWave = 2;
        currenLevelTxt.text = "level "+ currentLevelSurvival.ToString();
        minZombie = 3;
        maxZombie = 5;
        
        

    }


    private void Update()
    {

        // On levels 1 and 2 randomDog's range starts at 1, so a dog-only wave cannot occur.
        if (currentLevelSurvival <= 2)
        {
            minDog = 1;
        }
        else
        {
            minDog = 0;
        }

 
        // Below level 3, randomMove is drawn from 1 to 3, never 0, so no wave moves diagonally.
        if (currentLevelSurvival < 3)
        {
            minDirection = 1;
        }
        else
        {
            minDirection = 0;
        }
        // isCrease makes the bump happen once per multiple of 3, even though Update keeps running
        // while the level stays there; it is cleared when the level moves on. Example at level 3:
        // chiSoLevel becomes min(1, allBoss.Length) = 1, speeds rise to 3..5, maxWave to 3 and the
        // enemy range to 4..6.
        if (currentLevelSurvival %3== 0 && !isCrease)
        {
            chiSoLevel = Mathf.Min(currentLevelSurvival / 2, allBoss.Length);
            minspeed++;
            maxspeed++;
            maxWave++;
            minZombie++;
            maxZombie++;
            isCrease = true;
        }
        else if(currentLevelSurvival % 3 != 0)
        {
            isCrease = false;
        }
        // Spawm runs synchronously up to its first yield, so starting it every frame checks for a
        // cleared field on each frame.
        if (!isLevelUp)
        {
            StartCoroutine(Spawm());
        }



    }
    public IEnumerator Spawm()
    {


        // A wave may start only when the last object of the previous wave is destroyed and no
        // object with any of these enemy tags is left in the scene.
        if (checkFinalObject == null && GameObject.FindGameObjectWithTag("Zombie") == null && 
            GameObject.FindGameObjectWithTag("Zombie") == null && 
            GameObject.FindGameObjectWithTag("Dog") == null && 
            GameObject.FindGameObjectWithTag("CapYellow") == null && 
            GameObject.FindGameObjectWithTag("Ghosts") == null && 
            GameObject.FindGameObjectWithTag("Huge") == null && 
            GameObject.FindGameObjectWithTag("Child") == null && 
            GameObject.FindGameObjectWithTag("ChildZombie") == null && 
            GameObject.FindGameObjectWithTag("MotherChild") == null)
        {
            isdirection = false;

            // While this level still has waves left a new one is built; otherwise, once the field
            // is empty, the level advances.
            if (countWave < maxWave)
            {

                randomZombie = Random.Range(0, allZombie.Count);
                tempList.Clear();
                defaultThenTranform.Clear();
                randomMove = Random.Range(minDirection, 4);

                countWave++;

                if (btbSoundInt == 0)
                {
                    audiSour.enabled = true;
                    audiSour.Play();
                    StartCoroutine(DelayLoopAudio(audiSour, 2.7f));
                }
                else
                {
                    audiSour.enabled = false;
                }
                // When randomDog is 0 every enemy in the wave is a dog, a 1 in 6 chance from level
                // 3 onward.
                randomDog = Random.Range(minDog, 6);
               
                // Integer Random.Range excludes the maximum, so at the start speedGeneral is 2 or
                // 3.
                speedGeneral = Random.Range(minspeed, maxspeed);
                // A Huge wave needs 5 here, which is only possible once chiSoLevel reaches 6, that
                // is from level 12 if allBoss has at least six entries. A value of 3 blocks bosses
                // in the chain loop.
                randomInstanBoss = Random.Range(0, chiSoLevel);
                for (int i = 0; i < ThenTranform.transform.childCount; i++)
                {
                    defaultThenTranform.Add(ThenTranform.transform.GetChild(i).transform.gameObject);
                }
                // Nulling index 0 keeps the points 1-based, matching the six-wide row arithmetic
                // in AddListToSpawm.
                defaultThenTranform[0] = null;
                // The first point is drawn from indices 1 to 6, the first row.
                tranformThen = Random.Range(1, 7);
                tempInt = tranformThen;

                //===============================CHEO==============
                if (randomInstanBoss == 5)
                {
                    // In a Huge wave the candidates become every point on one half of the field
                    // rather than neighbours, and the wave is forced to move straight.
                    InstantiateHuge();
                    randomMove = 1;
                }
                else
                {
                    if (randomDog == 0)
                    {
                        Instantiate(dogObject, defaultThenTranform[tranformThen].transform.position, transform.rotation);
                    }
                    else
                    {
                        Instantiate(allZombie[randomZombie], defaultThenTranform[tranformThen].transform.position, transform.rotation);
                    }
                    // Seeds tempList with the first point's free neighbours.
                    AddListToSpawm();
                }


                //==============================LEFT- RIGHT========================
                if (randomMove == 0)
                {
                    isdirection = true;
                }
                else
                {
                    isdirection = false;
                }
                // Marks the first point used; the Remove matters on the Huge path, where tempList
                // may already contain it.
                defaultThenTranform[tranformThen] = null;
                tempList.Remove(tranformThen);
                // Exclusive maximum again: 3 or 4 extra enemies at the start, fewer if the chain
                // runs out of points.
                timesObject = Random.Range(minZombie, maxZombie);

                // One zombie prefab is chosen for every non-boss, non-dog enemy in the chain.
                int chiSoRanDom = Random.Range(0, allZombie.Count);
                for (int i = 0; i < timesObject; i++)
                {
                    nextTranform = Random.Range(0, tempList.Count);
                    // A 1 in 4 chance that this point gets a boss, drawn from allBoss indices
                    // below chiSoLevel.
                    randomHaveBoss2 = Random.Range(0, 4);
                    randomInstanBoss2 = Random.Range(0, chiSoLevel);

                    
                    if (randomDog == 0)
                    {
                   
                        tempObject= Instantiate(dogObject, defaultThenTranform[tempList[nextTranform]].transform.position, transform.rotation);
                        if (i == timesObject - 1)
                        {
                            checkFinalObject = tempObject;
                        }
                    }
                    else if (randomHaveBoss2 == 1 && randomInstanBoss!=3)
                    {
                    
                        tempObject =  Instantiate(allBoss[randomInstanBoss2], defaultThenTranform[tempList[nextTranform]].transform.position, transform.rotation);
                        if (i == timesObject - 1)
                        {
                            checkFinalObject = tempObject;
                        }
                    }
                    else
                    {
                        tempObject=  Instantiate(allZombie[chiSoRanDom], defaultThenTranform[tempList[nextTranform]].transform.position, transform.rotation);
                        if (i == timesObject - 1)
                        {
                            checkFinalObject = tempObject;
                        }
                    }
                    // While any Child-tagged object exists and sound is on, the first child's
                    // AudioSource plays for 1.8 seconds.
                    if (GameObject.FindGameObjectWithTag("Child") != null && btbSoundInt == 0)
                    {
                        transform.GetChild(0).gameObject.GetComponent<AudioSource>().Play();
                        StartCoroutine(DelayLoopAudio(transform.GetChild(0).gameObject.GetComponent<AudioSource>(), 1.8f));
                    }
                    // The chosen point becomes the new chain head and its neighbours replace the
                    // candidates, so the wave forms a connected path. Example: head 8 gives
                    // candidates 7, 13, 9, 15 and 14, minus any already used.
                    tempInt = tempList[nextTranform];
                    defaultThenTranform[tempList[nextTranform]] = null;
                    tempList.Clear();



                    //======================== phai trai lui tien : ========================
                    if (tempInt >= 25 && tempInt <= 30)
                    {
                        AddToListButMinus();
                    }
                    else
                    {
                        AddListToSpawm();
                    }
                    // A head with no free neighbours ends the wave early.
                    if (tempList.Count == 0)
                    {
                        break;
                    }
                }
            }
            else
            {

                if (GameObject.FindGameObjectWithTag("Zombie") == null && GameObject.FindGameObjectWithTag("Zombie") == null && GameObject.FindGameObjectWithTag("Dog") == null && GameObject.FindGameObjectWithTag("CapYellow") == null && GameObject.FindGameObjectWithTag("Ghosts") == null && GameObject.FindGameObjectWithTag("Huge") == null && GameObject.FindGameObjectWithTag("Child") == null && GameObject.FindGameObjectWithTag("ChildZombie") == null && GameObject.FindGameObjectWithTag("MotherChild") == null)
                {
              
                    // The level change is picked up on the next frame by Update's modulo check,
                    // which applies the difficulty bump.
                    currentLevelSurvival++;
                    levelNext.SetActive(true);
                    currentLevelNext.text = currentLevelSurvival.ToString();
                    currenLevelTxt.text = "level "+ currentLevelSurvival.ToString();
                    countWave = 0;
                }
            }
        }
        // Sets isLevelUp so Update stops starting Spawm, then hides the banner after 3 seconds and
        // resumes spawning.
        if (levelNext.activeInHierarchy)
        {
            isLevelUp = true;
            yield return new WaitForSeconds(3);
            levelNext.SetActive(false);
            isLevelUp = false;
        }


    }
    /// <summary>
    /// Places allBoss[5] at point 2 or point 5 with equal chance. It then limits the candidates to
    /// one half of the field: the points with x ≥ 0 after point 2, or those with x ≤ 0 after point
    /// 5.
    /// </summary>
    private void InstantiateHuge()
    {
        int chiSoRandomIns = Random.Range(1, 3);
        if (chiSoRandomIns == 1)
        {
            Instantiate(allBoss[5], defaultThenTranform[2].transform.position, transform.rotation);
            RemoveToaDoAm();
        }
        else
        {
            Instantiate(allBoss[5], defaultThenTranform[5].transform.position, transform.rotation);
            RemoveToaDoDuong();
        }
    }
    /// <summary>
    /// Runs before any point other than index 0 is nulled, so every entry it reads is present.
    /// Points with x &gt; 0 are removed and the rest are listed as candidates.
    /// </summary>
    private void RemoveToaDoDuong()
    {
        for (int i = 1; i < defaultThenTranform.Count; i++)
        {
            if (defaultThenTranform[i].transform.position.x > 0)
            {
                defaultThenTranform[i] = null;
            }
            else
            {
                tempList.Add(i);
            }
        }
    }
    private void RemoveToaDoAm()
    {
        for (int i = 1; i < defaultThenTranform.Count; i++)
        {
            if (defaultThenTranform[i].transform.position.x < 0)
            {
                defaultThenTranform[i] = null;
            }
            else
            {
                tempList.Add(i);
            }
        }
    }
    /// <summary>
    /// Treats the indices as a grid six wide, where index % 6 gives the column (1 is leftmost, 0
    /// rightmost). It adds the free left and right neighbours and the three points in the next row
    /// (+5, +6, +7), skipping moves past a side edge. Example: 6 gives 5, 11 and 12.
    /// </summary>
    private void AddListToSpawm()
    {
        //1
        if (tempInt % 6 != 1)
        {
            if (defaultThenTranform[tempInt - 1] != null)
            {
                tempList.Add(tempInt - 1);
            }
            if (defaultThenTranform[tempInt + 5] != null && tempInt + 5 < defaultThenTranform.Count)
            {
                tempList.Add(tempInt + 5);
            }
        }
        //2
        if (tempInt % 6 != 0)
        {
            if (defaultThenTranform[tempInt + 1] != null && tempInt + 1 < defaultThenTranform.Count)
            {
                tempList.Add(tempInt + 1);
            }
            if (defaultThenTranform[tempInt + 7] != null && tempInt + 7 < defaultThenTranform.Count)
            {
                tempList.Add(tempInt + 7);
            }
        }
        //3
        if (defaultThenTranform[tempInt + 6] != null && tempInt + 6 < defaultThenTranform.Count)
        {
            tempList.Add(tempInt + 6);
        }
    }
    /// <summary>
    /// Mirror of AddListToSpawm using the previous row (−7, −6, −5). Example: 26 gives 25, 19, 27,
    /// 21 and 20.
    /// </summary>
    private void AddToListButMinus()
    {
        //1
        if (tempInt % 6 != 1)
        {
            if (defaultThenTranform[tempInt - 1] != null)
            {
                tempList.Add(tempInt - 1);
            }
            if (defaultThenTranform[tempInt - 7] != null)
            {
                tempList.Add(tempInt - 7);
            }
        }
        //2
        if (tempInt % 6 != 0)
        {
            if (defaultThenTranform[tempInt + 1] != null)
            {
                tempList.Add(tempInt + 1);
            }
            if (defaultThenTranform[tempInt - 5] != null)
            {
                tempList.Add(tempInt - 5);
            }
        }
        //3
        if (defaultThenTranform[tempInt - 6] != null)
        {
            tempList.Add(tempInt - 6);
        }
    }
    /// <summary>
    /// Stops the given source after a seconds, cutting its playback to a fixed length.
    /// </summary>
    private IEnumerator DelayLoopAudio(AudioSource audi, float a)
    {
        yield return new WaitForSeconds(a);
        audi.Stop();
    } 
}
