/*
 * Pulls zombies and dogs that touch a dropped meat toward the lure point held by the meat button's
 * EachItem. OnTriggerEnter2D adds them to a list, and Update moves each listed enemy toward
 * meatEndedDrag and starts a facing-flip coroutine. An enemy leaves the list once it is destroyed
 * or falls below the lure's height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeatLure : MonoBehaviour
{
    EachItem eachItem;
    GameObject meatBtb;
    float speedMove;

    public float offsetX;
    public List<GameObject> zombieAndDog = new List<GameObject>();
    void Start ()
    {
        // Resets the shared combo counter whenever a meat lure appears.
        CheckHeart.comboInt = 0;
        meatBtb = GameObject.FindGameObjectWithTag("Meatbtb");
        eachItem = meatBtb.GetComponent<EachItem>();
        zombieAndDog.Clear();
    }

    void Update()
    {
        // At most one entry is removed per frame, because the loop breaks after RemoveAt, so the
        // remaining entries wait until the next frame.
        for (int i = 0; i < zombieAndDog.Count; i++)
        {
            if (zombieAndDog[i] == null|| zombieAndDog[i].transform.position.y < eachItem.meatEndedDrag.position.y)
            {
                zombieAndDog.RemoveAt(i);
                break;
            }
            else
            if (zombieAndDog[i].tag == "Zombie")
            {
                speedMove = zombieAndDog[i].GetComponent<ZombieMovement>().speed / 2;
                // The step is speed / 2 * 10, that is five times the enemy's speed per second; a
                // speed of 2 moves it 10 units per second.
                zombieAndDog[i].transform.position = Vector3.MoveTowards(zombieAndDog[i].transform.position, eachItem.meatEndedDrag.position, speedMove * 10 * Time.deltaTime);
            }
            else
            {
                speedMove = zombieAndDog[i].GetComponent<DogBOSS>().speed / 2;
                zombieAndDog[i].transform.position = Vector3.MoveTowards(zombieAndDog[i].transform.position, eachItem.meatEndedDrag.position, speedMove * 10 * Time.deltaTime);

            }
            // A new flip coroutine starts every frame for each listed enemy, so many run over one
            // another.
            StartCoroutine(DelayLure(zombieAndDog[i]));
        }
    }

    /// <summary>
    /// Alternates the sign of x scale at 0.1 s steps, ending flipped at -0.8 after about 0.7 s.
    /// </summary>
    IEnumerator DelayLure(GameObject zombie)
    {
        yield return new WaitForSeconds(0.1f);
        if (zombie != null)
        zombie.transform.localScale = new Vector3(-0.8f, 0.8f, 1);
        yield return new WaitForSeconds(0.1f);
        if (zombie != null)
        zombie.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.1f);
        if (zombie != null)
        zombie.transform.localScale = new Vector3(-0.8f, 0.8f, 1);
        yield return new WaitForSeconds(0.1f);
        if (zombie != null)
        zombie.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        yield return new WaitForSeconds(0.1f);
        if (zombie != null)
        zombie.transform.localScale = new Vector3(-0.8f, 0.8f, 1);
        yield return new WaitForSeconds(0.1f);

    }

	void OnTriggerEnter2D(Collider2D other)
    {
        // Re-entering the trigger adds the same enemy again.
        if (other.gameObject.tag == "Zombie"||other.gameObject.tag == "Dog")
        {
            zombieAndDog.Add(other.gameObject);
        }
    }
}
