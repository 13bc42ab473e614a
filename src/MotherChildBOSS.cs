/*
 * Moves a boss object downward at the speed held by the current scene's spawn or mode manager, and
 * destroys it once it leaves the allowed area.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
public class MotherChildBOSS : MonoBehaviour
{
    public int speed;

    public GameObject cadaver;

    public GameObject blood;

    public GameObject child;

    private GameObject reSpawm;

    public Transform tranformShowChild;

    public float pos;

    public GameObject cadaverLighting;

    public float posX;

    public float posY;

    private void Start()
    {
        if (gameObject.activeInHierarchy)
        {
            // In scenes other than the three named here, speed keeps its inspector value.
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
        transform.Translate(-Vector3.up * speed * Time.deltaTime);
        // The y limits are separate, below pos or above posY, while x is symmetric; with posX 3,
        // an x of 3.2 or -3.2 destroys the object.
        if (transform.position.y < pos || transform.position.y > posY || transform.position.x > posX || transform.position.x < -posX)
        {
            Destroy(gameObject);
        }
    }
}
