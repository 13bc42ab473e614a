/*
 * Runs timer mode's wave spawner. Every frame, Update tunes speed and boss range from
 * CheckHeart.timerDefault. Whenever the previous wave's final object is gone and no enemy-tagged
 * object remains, it builds a new wave at once. A wave uses the same grid walk as survival mode: a
 * start point in the first row of ThenTranform's children, then a random chain through free
 * neighbouring points, one enemy per point, ending at the chosen count or a dead end. There are no
 * levels; difficulty changes only when the timer value equals one of the listed cases.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TimerModeManager : MonoBehaviour
{
    /// <summary>
    /// Rebuilt each wave from ThenTranform's children and used from index 1. A point becomes null
    /// once something spawns on it, so null means unavailable.
    /// </summary>
    public List<GameObject> defaultThenTranform;
    private int RandomTranform;
    public GameObject ThenTranform;
    public List<int> tempList;
    private int tranformThen, tempInt;
    private bool isCheo;
    public static bool isdirection;

    private int countWave;
    public List<GameObject> allZombie;
    public GameObject[] allBoss;
    /// <summary>
    /// chiSoBoss is the exclusive bound for boss draws and stays 0 until the timer reaches 60.
    /// </summary>
    private int randomZombie, randomMove, chiSoBoss;
    private int timesObject, nextTranform, randomInstanBoss, randomHaveBoss2, randomInstanBoss2;
    public int speedGeneral;
    private int randomDog;
    public GameObject dogObject;
    public int minspeed, maxspeed;
    private int minDirection;
    /// <summary>
    /// The object spawned on the chain loop's last iteration; the next wave waits until it is
    /// destroyed.
    /// </summary>
    public GameObject checkFinalObject;
    private int minZombie, maxZombie;
    private GameObject tempObject;
    private int btbSoundInt;
    private AudioSource audiSour;
    
    void Start()
    {
        btbSoundInt = PlayerPrefs.GetInt("BtbSoundInt");
        audiSour = GetComponent<AudioSource>();
        if(btbSoundInt == 1)
        {
            audiSour.enabled = false;
        }
        minspeed = 2;
        maxspeed = 5;
        minZombie = 4;
        maxZombie = 6;
    }


    private void Update()
    {
       
        // Cases fire only on exact timer values, and the fields keep their settings afterward. At
        // 60 speed is 3 or 4 and bosses 0 to 1; at 40 bosses are 0 to 3. At 30 speed is 4 or 5 and
        // bosses 0 to 4, which enables Huge; at 10 speed is always 6.
        switch (CheckHeart.timerDefault)
        {
            case 60:
                chiSoBoss = 2;
                minspeed = 3;
                break;
            case 40:
                chiSoBoss = 4;
                break;
            case 30:
                minspeed = 4;
                maxspeed = 6;
                chiSoBoss = 5;
                break;
            case 10:
                minspeed = 6;
                maxspeed = 7;
                break;

        }
        isdirection = false;
        // A new wave starts only when the last wave's final object is destroyed and nothing with
        // any enemy tag remains.
        if (checkFinalObject == null && GameObject.FindGameObjectWithTag("Zombie") == null && 
            GameObject.FindGameObjectWithTag("Zombie") == null && GameObject.FindGameObjectWithTag("Dog") == null && 
            GameObject.FindGameObjectWithTag("CapYellow") == null && GameObject.FindGameObjectWithTag("Ghosts") == null && 
            GameObject.FindGameObjectWithTag("Huge") == null && GameObject.FindGameObjectWithTag("Child") == null && 
            GameObject.FindGameObjectWithTag("ChildZombie") == null && GameObject.FindGameObjectWithTag("MotherChild") == null)
        {
            // Re-read each wave, so a sound setting changed mid-game applies from the next wave.
            btbSoundInt = PlayerPrefs.GetInt("BtbSoundInt");
            randomZombie = Random.Range(0, allZombie.Count);
            tempList.Clear();
            defaultThenTranform.Clear();
            // Unlike survival mode, any wave may be diagonal, a 1 in 4 chance.
            randomMove = Random.Range(0, 4);

            countWave++;

            // A value of 0 turns the whole wave into dogs, a 1 in 5 chance.
            randomDog = Random.Range(0, 5);

            speedGeneral = Random.Range(minspeed, maxspeed);
            // A value of 4 triggers a Huge wave, which is possible only after the timer has hit
            // 30.
            randomInstanBoss = Random.Range(0, chiSoBoss);

            if (btbSoundInt == 0)
            {
                audiSour.enabled = true;
                audiSour.Play();
                StartCoroutine(DelayLoopAudio());
            }
            else
            {
                audiSour.enabled = false;
            }
            for (int i = 0; i < ThenTranform.transform.childCount; i++)
            {
                defaultThenTranform.Add(ThenTranform.transform.GetChild(i).transform.gameObject);
            }
            // Index 0 is excluded so the points are numbered from 1, matching the six-wide row
            // arithmetic.
            defaultThenTranform[0] = null;
            tranformThen = Random.Range(1, 7);
            tempInt = tranformThen;


            //==========================huge=====================
            if (randomInstanBoss == 4)
            {
                // A Huge wave draws its candidates from one half of the field instead of from
                // neighbours.
                InstantiateHuge();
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
                AddListToSpawm();
            }

            //   =================================LEFT-RIGHT============================
            if (randomMove == 0)
            {
                isdirection = true;
            }
            else
            {
                isdirection = false;
            }


            defaultThenTranform[tranformThen] = null;
            // Marks the first point used; the Remove matters when InstantiateHuge has listed it.
            tempList.Remove(tranformThen);
            // Exclusive maximum: 4 or 5 extra enemies, fewer if the chain hits a dead end.
            timesObject = Random.Range(minZombie, maxZombie);

            int chiSoRanDom = Random.Range(0, allZombie.Count);
            for (int i = 0; i < timesObject; i++)
            {
                nextTranform = Random.Range(0, tempList.Count);
                // A 1 in 4 chance that this point gets a boss.
                randomHaveBoss2 = Random.Range(0, 4);
                randomInstanBoss2 = Random.Range(0, chiSoBoss);

    
                if (randomDog == 0)
                {
                    tempObject= Instantiate(dogObject, defaultThenTranform[tempList[nextTranform]].transform.position, transform.rotation);
                    if (i == timesObject - 1)
                    {
                        checkFinalObject = tempObject;
                    }
                }
                else if (randomHaveBoss2 == 1)
                {
                    // Index 4 is the Huge prefab, so it is redirected to 3; Huge appears only
                    // through InstantiateHuge.
                    if (randomInstanBoss2 == 4)
                    {
                        randomInstanBoss2 = 3;
                    }
                    tempObject= Instantiate(allBoss[randomInstanBoss2], defaultThenTranform[tempList[nextTranform]].transform.position, transform.rotation);
                    if (i == timesObject - 1)
                    {
                        checkFinalObject = tempObject;
                    }
                }
                else
                {
                    tempObject= Instantiate(allZombie[chiSoRanDom], defaultThenTranform[tempList[nextTranform]].transform.position, transform.rotation);
                    if (i == timesObject - 1)
                    {
                        checkFinalObject = tempObject;
                    }
                }
                // The chosen point becomes the chain head and only its free neighbours stay as
                // candidates, so the wave spawns along a connected path.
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
                // With no free neighbour left, the wave ends early.
                if (tempList.Count == 0)
                {
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Places allBoss[4] at point 2 or 5 with equal chance, then keeps as candidates the points
    /// with x ≥ 0 after point 2, or x ≤ 0 after point 5.
    /// </summary>
    private void InstantiateHuge()
    {
        int chiSoRandomIns = Random.Range(1, 3);
        if (chiSoRandomIns == 1)
        {
            Instantiate(allBoss[4], defaultThenTranform[2].transform.position, transform.rotation);
            RemoveToaDoAm();
        }
        else
        {
            Instantiate(allBoss[4], defaultThenTranform[5].transform.position, transform.rotation);
            RemoveToaDoDuong();
        }
    }
    /// <summary>
    /// Called before other points are nulled, so each entry it reads from index 1 is present.
    /// </summary>
    private void RemoveToaDoDuong()
    {
        for(int i = 1; i < defaultThenTranform.Count; i++)
        {
            if(defaultThenTranform[i].transform.position.x > 0)
            {
                defaultThenTranform[i] = null;
            }else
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
    /// Index % 6 is the column in a six-wide grid (1 is leftmost, 0 rightmost). It adds the free
    /// side neighbours and the next-row points +5, +6 and +7, skipping moves past a side edge.
    /// Example: 1 gives 2, 8 and 7.
    /// </summary>
    private void AddListToSpawm()
    {
        //1
        if (tempInt % 6 != 1)
        {
            if (defaultThenTranform[tempInt-1] != null)
            {
                tempList.Add(tempInt - 1);
            }
            if (defaultThenTranform[tempInt+5]!= null && tempInt+5<defaultThenTranform.Count)
            {
                tempList.Add(tempInt + 5);
            }
        }
        //2
        if(tempInt % 6 != 0)
        {
            if (defaultThenTranform[tempInt + 1]!= null && tempInt + 1 < defaultThenTranform.Count)
            {
                tempList.Add(tempInt + 1);
            }
            if (defaultThenTranform[tempInt + 7]!= null && tempInt + 7 < defaultThenTranform.Count)
            {
                tempList.Add(tempInt + 7);
            }
        }
        //3
        if(defaultThenTranform[tempInt + 6] != null && tempInt + 6 < defaultThenTranform.Count)
        {
            tempList.Add(tempInt + 6);
        }
    }
    /// <summary>
    /// Same neighbour rule but reaching into the previous row with −7, −6 and −5.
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
            if (defaultThenTranform[tempInt - 7] != null )
            {
                tempList.Add(tempInt -  7);
            }
        }
        //2
        if (tempInt % 6 != 0)
        {
            if (defaultThenTranform[tempInt + 1] != null )
            {
                tempList.Add(tempInt +1 );
            }
            if (defaultThenTranform[tempInt - 5]!= null)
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
    /// Stops the wave sound after 2.7 seconds.
    /// </summary>
    private IEnumerator DelayLoopAudio()
    {
        yield return new WaitForSeconds(2.7f);
        audiSour.Stop();
    }
}
