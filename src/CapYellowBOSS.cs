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
        if (base.gameObject.activeInHierarchy)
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
        if (base.transform.position.y < pos || base.transform.position.y > posY || base.transform.position.x > posX || base.transform.position.x < 0f - posX)
        {
            Destroy(base.gameObject);
        }
        base.transform.Translate(-Vector3.up * (float)speed * Time.deltaTime);
        // isPosition makes the cap hide only once.
        if (base.gameObject.transform.position.y < 0f - delayPosition && !isPosition)
        {
            anim.SetBool("isHide", true);
            base.gameObject.tag = "CapYelloww";
            StartCoroutine(DelayShow());
            isPosition = true;
        }
    }

    private IEnumerator DelayShow()
    {
        yield return new WaitForSeconds(timerDelay);
        anim.SetBool("isHide", false);
        base.gameObject.tag = "CapYellow";
    }
}
