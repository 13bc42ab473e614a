using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
/// <summary>
/// Falls at the current mode's speed, hides once it passes -delayPosition and shows again after
/// timerDelay. While hidden it is tagged "CapYelloww", so taps pass it by, while Bomb, Lighting
/// and the heart line still take it. GhostsBOSS builds on these fields.
/// </summary>
public class CapYellowBOSS : MonoBehaviour
{
    public int speed;

    public GameObject cadaver;

    public GameObject blood;

    public GameObject cadaverLighting;

    public float pos;

    public float posX;

    public float posY;

    public float minValue;

    public float maxValue;

    public float timerDelay;

    protected float delayPosition;

    protected bool isPosition;

    protected bool isShow;

    private Animator anim;

    private GameObject reSpawm;

    private void Start()
    {
        anim = GetComponent<Animator>();
        // Each cap hides at its own depth between minValue and maxValue.
        delayPosition = Random.Range(minValue, maxValue);
        if (gameObject.activeInHierarchy)
        {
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
        if (transform.position.y < pos || transform.position.y > posY || transform.position.x > posX || transform.position.x < -posX)
        {
            Destroy(gameObject);
        }
        transform.Translate(-Vector3.up * speed * Time.deltaTime);
        // isPosition makes the cap hide only once.
        if (transform.position.y < -delayPosition && !isPosition)
        {
            anim.SetBool("isHide", true);
            gameObject.tag = "CapYelloww";
            StartCoroutine(DelayShow());
            isPosition = true;
        }
    }

    private IEnumerator DelayShow()
    {
        yield return new WaitForSeconds(timerDelay);
        anim.SetBool("isHide", false);
        gameObject.tag = "CapYellow";
    }
}
