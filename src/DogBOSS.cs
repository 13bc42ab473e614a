/*
 * Dog enemy movement. In Start the dog picks a diagonal or a straight-down heading from the three
 * spawners' static isdirection flags, and copies speedGeneral from the spawner of the active
 * scene. Each frame it first removes itself once it is outside the box set by pos, posX and posY,
 * then moves along the heading. A Wall contact mirrors the heading's x and the sprite.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves a dog along +direction: straight down, or diagonally on a diagonal wave. It bounces off
/// walls; a zombie it touches sets direction to -Vector3.up, which sends it straight down.
/// </summary>
public class DogBOSS : MonoBehaviour
{
    public GameObject cadaver, blood;
    public GameObject cadaverLighting;
    public float speed;
    public Vector3 direction;
    public Animator animt;
    public bool isTriggerZombie;
    /// <summary>
    /// pos is the lower y limit, posX the half-width in x and posY the upper y limit.
    /// Scenes.Bounded sets them to -7, 4 and 12.
    /// </summary>
    public float pos;
    public float posX, posY;
    private GameObject reSpawm;

    void Awake()
    {
        animt = GetComponent<Animator>();
    }

    void Start()
    {
        // Read in Start, while the wave that spawned it still holds its direction flag.
        if (SpawmTranformAuto.isdirection || SurvivalManager.isdirection || TimerModeManager.isdirection)
        {
            if (Random.Range(0, 2) == 0)
            {
                // (2, -1.5) has length 2.5, so the heading is (0.8, -0.6) * 1.3 = (1.04, -0.78). A
                // diagonal dog covers 1.3 units per unit of speed; the straight-down one covers 1.
                direction = new Vector3(2, -1.5f, 0).normalized * 1.3f;
            }
            else
            {
                direction = new Vector3(-2, -1.5f, 0).normalized * 1.3f;
            }
            animt.SetBool("isCheo", true);
        }
        else
        {
            direction = -Vector3.up;
            animt.SetBool("isCheo", false);
        }

        // Outside these three scene names, speed keeps its serialized value. Each branch needs an
        // object with that tag carrying that manager, which Scenes.BuildGame provides for its
        // mode.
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

    void Update()
    {
        // With Bounded's values, the dog is removed when y < -7, y > 12 or |x| > 4. The walls sit
        // at ±3.2, so the x limits only catch a dog already past a wall.
        if (transform.position.y < pos || transform.position.y > posY || transform.position.x < -posX || transform.position.x > posX)
        {
            Destroy(gameObject);
        }
        // Space.World keeps the move independent of the mirrored localScale set on a wall hit.
        transform.Translate(direction * speed * Time.deltaTime, Space.World);
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.tag == "Wall")
        {
            // A straight-down dog has x = 0, so a wall hit only flips its sprite.
            direction.x = direction.x * -1;
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }
    }
}
