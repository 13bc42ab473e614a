/*
 * Moves one enemy down the screen. Start picks straight or diagonal travel from whichever
 * spawner's static isdirection is set, and takes its speed from the current scene's spawner.
 * Update moves it along -direction, but only while it is at or below the meatEndedDrag y from the
 * EachItem on the Meatbtb-tagged object. It destroys itself once outside the bounds set by pos,
 * posY and posX. Touching Meat shows a warning, and collisions bounce it off walls or push it, and
 * some bodies it hits, onto a straight path.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class ZombieMovement : MonoBehaviour
{
    public GameObject cadaver,blood;
    public float speed;
    public Vector3 direction;
    private bool isCheo;
    private Animator anim;
    private GameObject reSpawm;
    private bool isActive;
    private int randomRightLeft;
    public float pos;
    public GameObject cadaverLighting;
    private EachItem eachItem;
    private GameObject meatBtb;

    public GameObject waringHaveMeat;

    public bool isToward,isTriggerZombie,isNull;
    public float posX,posY;
    /// <summary>
    /// Needs an object tagged Meatbtb with an EachItem, and waringHaveMeat assigned, before the
    /// first frame.
    /// </summary>
    void Awake()
    {
        meatBtb= GameObject.FindGameObjectWithTag("Meatbtb");
        eachItem = meatBtb.GetComponent<EachItem>();
        anim = GetComponent<Animator>();
        waringHaveMeat.SetActive(false);
    }

    void Start()
    {
        // (2, 1.5) normalizes to (0.8, 0.6) and is scaled to (1.04, 0.78). Since Update moves
        // along -direction, the enemy travels down and to the left; the other branch mirrors x and
        // the sprite to travel down and to the right.
        if (SpawmTranformAuto.isdirection || SurvivalManager.isdirection || TimerModeManager.isdirection)
        {
            randomRightLeft = Random.Range(0, 2);
            if (randomRightLeft == 0)
            {
                direction = new Vector3(2, 1.5f, 0).normalized * 1.3f;
                anim.SetBool("isLeft", true);
            }
            else
            {
                direction = new Vector3(-2, 1.5f, 0).normalized * 1.3f;
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                anim.SetBool("isLeft", true);
            }
        }
        else
        {

            // Because movement uses -direction, up here means the enemy walks straight down.
            direction = Vector3.up;
            anim.SetBool("isLeft", false);
        }



        if (gameObject.activeInHierarchy)
        {
            // Speed comes from whichever spawner the scene name identifies, read once at start.
            if (SceneManager.GetActiveScene().name == "Level")
            {
                reSpawm = GameObject.FindGameObjectWithTag("ReSpawm");
                speed = reSpawm.GetComponent<SpawmTranformAuto>().speedGeneral;
            }
            if(SceneManager.GetActiveScene().name == "Survival")
            {
                reSpawm = GameObject.FindGameObjectWithTag("Survival");
                speed = reSpawm.GetComponent<SurvivalManager>().speedGeneral;
            }
            if(SceneManager.GetActiveScene().name == "TimeMode")
            {
                reSpawm = GameObject.FindGameObjectWithTag("TimeMode");
                speed = reSpawm.GetComponent<TimerModeManager>().speedGeneral;
            }
            
        }
    }

    void Update()
    {

        // Leaving the box below pos, above posY or beyond ±posX destroys the enemy.
        if(transform.position.y < pos || transform.position.y > posY || transform.position.x < -posX|| transform.position.x >  posX)
        {
            Destroy(gameObject);
        }
        if (GameObject.FindGameObjectWithTag("Meat") == null)
        {
            waringHaveMeat.SetActive(false);
        }

        // The enemy moves only while at or below the meatEndedDrag y, and moving hides the meat
        // warning.
        if (transform.position.y <= eachItem.meatEndedDrag.position.y)
        {
            transform.Translate(-direction * speed * Time.deltaTime, Space.World);
            waringHaveMeat.SetActive(false);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Meat")
        {
            waringHaveMeat.SetActive(true);
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Meat")
        {
            waringHaveMeat.SetActive(false);
            isNull = true;
        }
        
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        switch(other.collider.tag)
        {
            case "Wall":
                // Reverses horizontal travel and mirrors the sprite; a straight mover has x = 0,
                // so only its sprite flips.
                direction.x = direction.x * -1;
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);

                break;

            // Both zombies switch to straight travel, and the other one is flagged with
            // isTriggerZombie.
            case "Zombie":
                direction = Vector3.up;
                anim.SetBool("isLeft", false);
                other.gameObject.GetComponent<ZombieMovement>().direction= Vector3.up;
                other.gameObject.GetComponent<ZombieMovement>().isTriggerZombie = true;
                break;

            case "Dog":
                direction = Vector3.up;
                anim.SetBool("isLeft", false);
                other.gameObject.GetComponent<DogBOSS>().direction = -Vector3.up;
                other.gameObject.GetComponent<DogBOSS>().animt.SetBool("isCheo", false);
                other.gameObject.GetComponent<DogBOSS>().isTriggerZombie = true;
                break;

            case "Ghosts":
                direction = Vector3.up;
                anim.SetBool("isLeft", false);
                break;

            case "CapYellow":
                direction = Vector3.up;
                anim.SetBool("isLeft", false);
                break;

            case "MotherChild":
                direction = Vector3.up;
                anim.SetBool("isLeft", false);
                break;

            case "Child":
                direction = Vector3.up;
                anim.SetBool("isLeft", false);
                break;

            case "ChildZombie":
                direction = Vector3.up;
                anim.SetBool("isLeft", false);
                break;

            // Contact with a Huge slows this enemy to 1.6 as well as straightening it.
            case "Huge":
                 direction = Vector3.up;
                anim.SetBool("isLeft", false);
                speed = 1.6f;
                break;

        }

    } 
}
