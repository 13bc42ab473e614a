/*
 * Moves a large boss down at its inspector speed and destroys it outside its bounds. When
 * WaitAnitionFinish is called, it adds the score, drops an item in TimeMode or Survival, counts
 * the kill under "Object2", spawns blood at the first child and plays the sound if allowed. It
 * then stops the boss and destroys it 0.4 seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
public class HugeBOSS : MonoBehaviour
{
    public Animator animr;

    public float speed;

    public GameObject blood;

    public float pos;

    private int btbSoundInt;

    private bool isget;

    private AudioSource audiSour;

    public int fatInt;

    public GameObject[] item;

    public int hugeScore;

    public float posX;

    public float posY;

    private void Start()
    {
        btbSoundInt = PlayerPrefs.GetInt("BtbSoundInt");
        audiSour = GetComponent<AudioSource>();
        if (btbSoundInt == 1)
        {
            audiSour.enabled = false;
        }
        animr = GetComponent<Animator>();
    }

    private void Update()
    {
        transform.Translate(-Vector3.up * speed * Time.deltaTime);
        if (transform.position.y < pos || transform.position.y > posY || transform.position.x > posX || transform.position.x < -posX)
        {
            Destroy(gameObject);
        }
    }

    public void WaitAnitionFinish()
    {
        Score.score += hugeScore;
        if (SceneManager.GetActiveScene().name == "TimeMode")
        {
            // With int arguments Range excludes the upper bound, so index runs from 0 to
            // item.Length - 1.
            int index = UnityEngine.Random.Range(0, item.Length);
            Instantiate(item[index], transform.position, transform.rotation);
        }
        else if (SceneManager.GetActiveScene().name == "Survival")
        {
            Instantiate(item[0], transform.position, transform.rotation);
        }
        // Loaded at death, so fatInt++ continues the saved total, including kills by another Huge
        // alive at the same time.
        fatInt = PlayerPrefs.GetInt("Object2");
        fatInt++;
        PlayerPrefs.SetInt("Object2", fatInt);
        Instantiate(blood, transform.GetChild(0).position, transform.rotation);
        animr.enabled = false;
        // Once isget is set, a later call skips rereading the setting; btbSoundInt is then 1, so
        // that call disables the source instead of replaying it.
        if (!isget)
        {
            btbSoundInt = PlayerPrefs.GetInt("BtbSoundInt");
        }
        if (btbSoundInt == 0)
        {
            audiSour.enabled = true;
            audiSour.Play();
            btbSoundInt = 1;
            isget = true;
        }
        else
        {
            audiSour.enabled = false;
        }
        StartCoroutine(DelayDestroy());

        // Zero speed halts the fall while the 0.4 second delay runs, but the bounds check in
        // Update still applies.
        speed = 0f;
    }

    private IEnumerator DelayDestroy()
    {
        yield return new WaitForSeconds(0.4f);
        Destroy(gameObject);
    }
}
