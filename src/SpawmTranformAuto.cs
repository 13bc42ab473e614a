/*
 * Runs the enemy waves for one level. Each frame, Update checks whether the last wave is gone and,
 * until levelManager.timesWaveInt waves have run, starts a new one. A wave builds a slot list from
 * the children of ThenTranform. It spawns a first enemy in a random front slot, or allBoss[5] on
 * one side, then walks at random through free neighbouring slots, spawning one enemy per step.
 * AddListToSpawm and AddToListButMinus refill tempList with the free neighbours of the slot in
 * tempInt. Filled slots are set to null so that wave never reuses them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpawmTranformAuto : MonoBehaviour
{
    public Transform[] firstTranform;
    int randomTranform;
    /// <summary>
    /// Spawn slots for the current wave, indexed as the children of ThenTranform. Index 0 is always
    /// nulled, so slots start at 1. A null entry means the slot is taken or excluded.
    /// </summary>
    public List<GameObject> defaultThenTranform;
    public GameObject ThenTranform;
    /// <summary>
    /// Candidate slot indices for the next spawn. After each spawn it is cleared and refilled with
    /// only the free neighbours of that spawn.
    /// </summary>
    public List<int> tempList;
    int tranformThen;

    /// <summary>
    /// The most recently filled slot, used as the centre when the neighbour helpers look for
    /// candidates.
    /// </summary>
    int tempInt;
    bool isCheo;
    /// <summary>
    /// Static and set once per wave: true only when the rolled randomMove is 0.
    /// </summary>
    public static bool isdirection;
    public float delaySpawm;
    LevelManager levelManager;

    public GameObject levelM;
    int countWave = 0;
    public GameObject finalWave;
    public bool isFinalWave = false;
    public bool finalWaved;
    public List<GameObject> allZombie;
    public GameObject[] allBoss;
    int randomZombie;
    int randomMove;
    int chiSoLevel;
    int timesObject;
    int nextTranform;
    int randomInstanBoss;
    int randomHaveBoss2;
    int randomInstanBoss2;
    public int speedGeneral;
    int randomDog;
    public GameObject dogObject;
    int chisoAddChild;
    public GameObject child;
    public GameObject waveSlider;
    int minDog;
    int btbSoundInt;
    AudioSource audiSour;
    /// <summary>
    /// The last object spawned in the current wave. Update starts no new wave until Unity reports
    /// it destroyed (null).
    /// </summary>
    public GameObject checkFinalObject;
    GameObject tempObject;

    private void Awake()
    {
        this.finalWaved = false;
    }

    private void Start()
    {
        // A stored value of 1 silences the spawner's audio. In Update, 0 enables it.
        btbSoundInt = PlayerPrefs.GetInt("BtbSoundInt");
        audiSour = GetComponent<AudioSource>();
        if (btbSoundInt == 1)
        {
            audiSour.enabled = false;
        }
        isFinalWave = false;
        finalWave.SetActive(false);
        levelManager = levelM.GetComponent<LevelManager>();

        // Sets the exclusive upper bound for boss rolls. For example, level 10 gives 10 / 3 = 3,
        // so bosses 0 to 2. Above level 20 every entry of allBoss is possible.
        if (UIManager.level <= 20)
        {
            chiSoLevel = UIManager.level / 3;
        }
        else
        {
            chiSoLevel = allBoss.Length;
        }

        // From level 30, extra copies are appended to the pool so uniform picks favour them. For
        // example, level 45 gives 45 / 10 = 4, which adds child three times plus another copy of
        // allZombie[0]. Level 70 and above gives 7, which matches no case and adds nothing.
        if (UIManager.level >= 30)
        {
            chisoAddChild = UIManager.level / 10;
            switch (chisoAddChild)
            {
                case 3:
                    allZombie.Add(child);
                    break;
                case 4:
                    allZombie.Add(child);
                    allZombie.Add(child);
                    allZombie.Add(child);
                    allZombie.Add(allZombie[0]);
                    break;
                case 5:
                    allZombie.Add(child);
                    allZombie.Add(child);
                    allZombie.Add(child);
                    allZombie.Add(child);
                    allZombie.Add(allZombie[0]);
                    allZombie.Add(allZombie[1]);
                    break;
                case 6:
                    allZombie.Add(child);
                    allZombie.Add(child);
                    allZombie.Add(child);
                    allZombie.Add(child);
                    allZombie.Add(child);
                    allZombie.Add(allZombie[0]);
                    allZombie.Add(allZombie[1]);
                    allZombie.Add(allZombie[2]);
                    break;
            }
        }

        // One slider step is added per wave, so the bar fills when the last wave starts.
        waveSlider.GetComponent<Slider>().maxValue = levelManager.timesWaveInt;

    }
    private void Update()
    {
        // With minDog 1, randomDog is rolled from 1 to 5, so levels up to 5 never get dog waves.
        // Later levels have a 1 in 6 chance.
        if (UIManager.level <= 5)
        {
            minDog = 1;
        }
        else
        {
            minDog = 0;
        }

        if (checkFinalObject == null &&
            GameObject.FindGameObjectWithTag("Zombie") == null &&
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
            // countWave is never reset, so once every wave has started the spawner stays idle.
            if (countWave < levelManager.timesWaveInt)
            {
                btbSoundInt = PlayerPrefs.GetInt("BtbSoundInt");
                if (btbSoundInt == 0)
                {
                    audiSour.enabled = true;
                    audiSour.Play();
                    // The wave sound is cut off after 2.7 seconds.
                    StartCoroutine(DelayLoopAudio(audiSour, 2.7f));
                }
                else
                {
                    audiSour.enabled = false;
                }
                // Rolled here but used only for the wave's first spawn. The followers use
                // chiSoRanDom.
                randomZombie = Random.Range(0, allZombie.Count);
                tempList.Clear();
                defaultThenTranform.Clear();
                randomMove = Random.Range(levelManager.minDirectionInt, levelManager.maxDirectionInt);
                countWave = countWave + 1;
                waveSlider.GetComponent<Slider>().value = waveSlider.GetComponent<Slider>().value + 1;
                randomDog = Random.Range(minDog, 6);
                // The last wave raises the zombie counts by 3 and the speed range by 1 on the
                // shared LevelManager.
                if (countWave == levelManager.timesWaveInt)
                {
                    finalWave.SetActive(true);
                    levelManager.minZombieInt = levelManager.minZombieInt + 3;
                    levelManager.maxZombieInt = levelManager.maxZombieInt + 3;
                    levelManager.minSpeedInt = levelManager.minSpeedInt + 1;
                    levelManager.maxSpeedInt = levelManager.maxSpeedInt + 1;
                    finalWaved = true;
                }
                speedGeneral = Random.Range(levelManager.minSpeedInt, levelManager.maxSpeedInt);
                // A roll of 5 can only happen when chiSoLevel is at least 6. For example, that is
                // level 18 to 20, or above 20 when allBoss has more than five entries.
                randomInstanBoss = Random.Range(0, chiSoLevel);
                //Khoi tao tranform
                for (int i = 0; i < ThenTranform.transform.childCount; i++)
                {
                    defaultThenTranform.Add(ThenTranform.transform.GetChild(i).transform.gameObject);
                }
                // Slot 0 is never a spawn point, which keeps slot numbering 1-based for the column
                // arithmetic in the helpers.
                defaultThenTranform[0] = null;
                // Picks one of slots 1 to 6, the first row of six.
                tranformThen = Random.Range(1, 7);
                tempInt = tranformThen;
                if (randomInstanBoss == 5)
                {
                    InstantiateHuge();
                    // The huge boss forces randomMove to 1, so isdirection ends up false for that
                    // wave.
                    randomMove = 1;
                }
                else
                {
                    if (randomDog == 0)
                    {
                        tempObject = Instantiate(dogObject, defaultThenTranform[tranformThen].transform.position, transform.rotation);
                        checkFinalObject = tempObject;
                    }
                    else
                    {
                        tempObject = Instantiate(allZombie[randomZombie], defaultThenTranform[tranformThen].transform.position, transform.rotation);
                        checkFinalObject = tempObject;
                    }
                    // Seeds tempList with the neighbours of the first slot, since tempInt equals
                    // tranformThen here.
                    AddListToSpawm();
                }
                if (randomMove == 0)
                {
                    isdirection = true;

                }
                else
                {
                    isdirection = false;
                }

                // Marks the first slot as used. It is also removed from tempList because the
                // huge-boss branch may have listed it.
                defaultThenTranform[tranformThen] = null;
                tempList.Remove(tranformThen);
                timesObject = Random.Range(levelManager.minZombieInt, levelManager.maxZombieInt);
                // Every follower in this wave that is not a boss uses this same pool entry.
                int chiSoRanDom = Random.Range(0, allZombie.Count);
                for (int j = 0; j < timesObject; j++)
                {
                    nextTranform = Random.Range(0, tempList.Count);
                    // The upper bound is exclusive. For example, limitRandomBossInt 4 gives rolls
                    // 0 to 2, so each follower has a 1 in 3 chance to be a boss. Bosses are
                    // skipped in waves led by the huge boss.
                    randomHaveBoss2 = Random.Range(0, levelManager.limitRandomBossInt - 1);
                    randomInstanBoss2 = Random.Range(0, chiSoLevel);
                    if (randomDog == 0)
                    {
                        tempObject = Instantiate(dogObject, defaultThenTranform[tempList[nextTranform]].transform.position, transform.rotation);
                        if (j == timesObject - 1)
                        {
                            checkFinalObject = tempObject;
                        }
                    }
                    else
                    {
                        if (randomHaveBoss2 == 1 && randomInstanBoss != 5)
                        {
                            tempObject = Instantiate(allBoss[randomInstanBoss2], defaultThenTranform[tempList[nextTranform]].transform.position, transform.rotation);
                            if (j == timesObject - 1)
                            {
                                checkFinalObject = tempObject;
                            }
                        }
                        else
                        {
                            tempObject = Instantiate(allZombie[chiSoRanDom], defaultThenTranform[tempList[nextTranform]].transform.position, transform.rotation);
                            if (j == timesObject - 1)
                            {
                                checkFinalObject = tempObject;
                            }
                        }
                    }
                    // Plays the first child's AudioSource for 1.8 seconds while any object tagged
                    // Child exists. This can restart on every spawn step.
                    if (GameObject.FindGameObjectWithTag("Child") != null && btbSoundInt == 0)
                    {
                        transform.GetChild(0).gameObject.GetComponent<AudioSource>().Play();
                        StartCoroutine(DelayLoopAudio(transform.GetChild(0).gameObject.GetComponent<AudioSource>(), 1.8f));
                    }

                    tempInt = tempList[nextTranform];
                    defaultThenTranform[tempList[nextTranform]] = null;
                    // Clearing before the refill means the walk continues only from the slot just
                    // filled, not from earlier candidates.
                    tempList.Clear();
                    // Slots 25 to 30 use the helper that looks at the previous row instead of the
                    // next one.
                    if (tempInt >= 25 && tempInt <= 30)
                    {
                        AddToListButMinus();
                    }
                    else
                    {
                        AddListToSpawm();
                    }
                    // Ends the wave early when the walk has no free neighbour left, even if fewer
                    // than timesObject enemies were spawned.
                    if (tempList.Count == 0)
                    {
                        break;
                    }
                }
            }
        }
    }

    void InstantiateHuge()
    {
        // Picks 1 or 2 with equal chance. Slot 2 clears the negative-x side, and slot 5 clears the
        // positive-x side.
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

    void RemoveToaDoDuong()
    {
        // Keeps only slots with x at or below 0 as candidates and nulls the others so the walk
        // cannot reach them.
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
    void RemoveToaDoAm()
    {
        // Keeps only slots with x at or above 0 as candidates and nulls the others.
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
    void AddListToSpawm()
    {

        // Slots are in rows of six, with tempInt % 6 giving the column (1 to 5, and 0 for the
        // sixth). For example, tempInt 8 adds 7, 13, 9, 15 and 14 when free. Tempint 6 skips +1
        // and +7 and adds 5, 11 and 12. Tempint 1 skips -1 and +5 and adds 2, 8 and 7.
        if (tempInt % 6 != 1)
        {
            if (defaultThenTranform[tempInt - 1] != null)
            {
                tempList.Add(tempInt - 1);
            }

            // An offset of 5 reaches the next row one column to the left, 7 reaches one column to
            // the right, and 6 reaches straight below.
            if (defaultThenTranform[tempInt + 5] != null && (tempInt + 5) < defaultThenTranform.Count)
            {
                tempList.Add(tempInt + 5);
            }

        }
        if (tempInt % 6 != 0)
        {
            if (defaultThenTranform[tempInt + 1] != null && (tempInt + 1) < defaultThenTranform.Count)
            {
                tempList.Add(tempInt + 1);
            }

            if (defaultThenTranform[tempInt + 7] != null && (tempInt + 7) < defaultThenTranform.Count)
            {
                tempList.Add(tempInt + 7);
            }

        }
        if (defaultThenTranform[tempInt + 6] != null && (tempInt + 6) < defaultThenTranform.Count)
        {
            tempList.Add(tempInt + 6);
        }
    }
    void AddToListButMinus()
    {
        // This mirrors AddListToSpawm toward lower indices. For example, tempInt 27 (column 3)
        // adds 26, 20, 28, 22 and 21 when free.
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

        if (defaultThenTranform[tempInt - 6] != null)
        {
            tempList.Add(tempInt - 6);
        }
    }
    /// <summary>
    /// Stops the given source after a seconds of play, which turns a looping clip into a one-shot
    /// of that length.
    /// </summary>
    IEnumerator DelayLoopAudio(AudioSource audi, float a)
    {
        yield return new WaitForSeconds(a);
        audi.Stop();
    }
}
