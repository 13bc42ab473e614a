using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
/// <summary>
/// Falls at the current mode's speed, burrows once it passes -delayPosition, then resurfaces after
/// timerDelay. Fields it uses but doesn't declare come from CapYellowBOSS.
/// </summary>
public class GhostsBOSS : CapYellowBOSS
{
    public float minX;

    public float maxX;

    private Animator anima;

    public GameObject cadaverr;

    public GameObject bloodd;

    private GameObject reeSpawm;

    private int btbSoundIntt;

    private AudioSource audiSourc;

    private void Start()
    {
        btbSoundIntt = PlayerPrefs.GetInt("BtbSoundInt");
        audiSourc = GetComponent<AudioSource>();
        if (btbSoundIntt == 1)
        {
            audiSourc.enabled = false;
        }
        anima = GetComponent<Animator>();
        // Picked once per instance, so each one burrows at its own depth between minValue and
        // maxValue.
        delayPosition = UnityEngine.Random.Range(minValue, maxValue);
        if (base.gameObject.activeInHierarchy)
        {
            // In any scene other than these three, speed keeps whatever value the base class or
            // prefab gave it.
            if (SceneManager.GetActiveScene().name == "Level")
            {
                reeSpawm = GameObject.FindGameObjectWithTag("ReSpawm");
                speed = reeSpawm.GetComponent<SpawmTranformAuto>().speedGeneral;
            }
            if (SceneManager.GetActiveScene().name == "Survival")
            {
                reeSpawm = GameObject.FindGameObjectWithTag("Survival");
                speed = reeSpawm.GetComponent<SurvivalManager>().speedGeneral;
            }
            if (SceneManager.GetActiveScene().name == "TimeMode")
            {
                reeSpawm = GameObject.FindGameObjectWithTag("TimeMode");
                speed = reeSpawm.GetComponent<TimerModeManager>().speedGeneral;
            }
        }
    }

    private void Update()
    {
        // The bounds check runs before the move, so an object that has just crossed a bound still
        // moves one more frame before it is destroyed.
        if (base.transform.position.y < pos || base.transform.position.y > posY || base.transform.position.x > posX || base.transform.position.x < 0f - posX)
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
        base.transform.Translate(-Vector3.up * (float)speed * Time.deltaTime);
        // isPosition makes sure the burrow runs only once, even though y stays below the
        // threshold.
        if (base.gameObject.transform.position.y < 0f - delayPosition && !isPosition)
        {
            btbSoundIntt = PlayerPrefs.GetInt("BtbSoundInt");
            if (btbSoundIntt == 0)
            {
                audiSourc.enabled = true;
                audiSourc.Play();
                btbSoundIntt = 1;
            }
            else
            {
                audiSourc.enabled = false;
            }
            anima.SetBool("isBurrowed", value: true);
            // Removing the tag while burrowed stops anything that finds objects by the "Ghosts"
            // tag from targeting it. DelayTrueAnim puts the tag back.
            base.gameObject.tag = "Untagged";
            StartCoroutine(DelayTrueAnim());
            isPosition = true;
        }
        if (isShow)
        {
            if (base.transform.position.y < -2f)
            {
                base.transform.position = new Vector3(Mathf.Clamp(base.transform.position.x, minX, maxX), base.transform.position.y, 0f);
            }
            else
            {
                // The y clamp has itself as its lower bound, so y never changes here. Only x gets
                // clamped.
                base.transform.position = new Vector3(Mathf.Clamp(base.transform.position.x, minX, maxX), Mathf.Clamp(base.transform.position.y, base.transform.position.y, base.transform.position.y + 0.5f), 0f);
            }
            // Set by DelayTrueAnim. Clearing it here means the clamp runs only on the frame the
            // object resurfaces.
            isShow = false;
        }
    }

    private IEnumerator DelayTrueAnim()
    {
        yield return new WaitForSeconds(timerDelay);
        isShow = true;
        anima.SetBool("isBurrowed", value: false);
        base.gameObject.tag = "Ghosts";
    }
}
