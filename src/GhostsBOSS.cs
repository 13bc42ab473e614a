/*
 * Moves a ghost downward at a speed read from the current scene's manager. The first time it drops
 * below a randomly chosen depth, it plays its sound if the saved setting allows, sets the burrowed
 * animation and clears its tag. After timerDelay, DelayTrueAnim restores the "Ghosts" tag and
 * raises isShow, which Update consumes to clamp the ghost's position.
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
public class GhostsBOSS : CapYellowBOSS
{
    public float minX;

    public float maxX;

    private Animator anim;

    public GameObject cadaverr;

    public GameObject bloodd;

    private GameObject reSpawm;

    private int btbSoundInt;

    private AudioSource audiSour;

    /// <summary>
    /// A saved BtbSoundInt of 1 disables the AudioSource from the start; any other value leaves it
    /// as the prefab set it.
    /// </summary>
    private void Start()
    {
        btbSoundInt = PlayerPrefs.GetInt("BtbSoundInt");
        audiSour = GetComponent<AudioSource>();
        if (btbSoundInt == 1)
        {
            audiSour.enabled = false;
        }
        anim = GetComponent<Animator>();
        // This is picked once per instance, so each ghost burrows at its own depth; with
        // delayPosition 3 it burrows once y falls below -3.
        delayPosition = UnityEngine.Random.Range(minValue, maxValue);
        if (gameObject.activeInHierarchy)
        {
            // If the scene name matches none of the three checks, speed keeps its inherited value.
            if (SceneManager.GetActiveScene().name == "Level")
            {
                reSpawm = GameObject.FindGameObjectWithTag("ReSpawm");
                speed = reSpawm.GetComponent<SpawmTranformAuto>().speedGeneral;
            }
            if (SceneManager.GetActiveScene().name == "Survival")
            {
                reSpawm = GameObject.FindGameObjectWithTag("Survival");
                speed = reSpawm.GetComponent<SurvivalManager>().speedGeneral;
            }
            if (SceneManager.GetActiveScene().name == "TimeMode")
            {
                reSpawm = GameObject.FindGameObjectWithTag("TimeMode");
                speed = reSpawm.GetComponent<TimerModeManager>().speedGeneral;
            }
        }
    }

    private void Update()
    {
        // Destroy takes effect at the end of the frame, so the rest of this Update still runs.
        if (transform.position.y < pos || transform.position.y > posY || transform.position.x > posX || transform.position.x < -posX)
        {
            Destroy(gameObject);
        }
        transform.Translate(-Vector3.up * speed * Time.deltaTime);
        if (transform.position.y < -delayPosition && !isPosition)
        {
            btbSoundInt = PlayerPrefs.GetInt("BtbSoundInt");
            if (btbSoundInt == 0)
            {
                audiSour.enabled = true;
                audiSour.Play();
                btbSoundInt = 1;
            }
            else
            {
                audiSour.enabled = false;
            }
            anim.SetBool("isBurrowed", true);
            gameObject.tag = "Untagged";
            StartCoroutine(DelayTrueAnim());
            // Setting isPosition makes this block run only once per ghost, so the coroutine is not
            // restarted every frame.
            isPosition = true;
        }
        // This runs on the one frame after DelayTrueAnim finishes. Both branches clamp x into
        // minX..maxX and zero z; for example, x 5 with minX -2 and maxX 2 becomes 2.
        if (isShow)
        {
            if (transform.position.y < -2f)
            {
                transform.position = new Vector3(Mathf.Clamp(transform.position.x, minX, maxX), transform.position.y, 0f);
            }
            else
            {
                transform.position = new Vector3(Mathf.Clamp(transform.position.x, minX, maxX), Mathf.Clamp(transform.position.y, transform.position.y, transform.position.y + 0.5f), 0f);
            }
            isShow = false;
        }
    }

    private IEnumerator DelayTrueAnim()
    {
        yield return new WaitForSeconds(timerDelay);
        isShow = true;
        anim.SetBool("isBurrowed", false);
        gameObject.tag = "Ghosts";
    }
}
