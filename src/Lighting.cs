/*
 * Kills enemies that touch a dropped lighting item. Each enemy tag leads to one case that spawns
 * that enemy's cadaverLighting prefab at its position, adds the matching score from
 * CheckMultiTouch to Score.score and destroys the enemy. The "Huge" case sets the enemy animator's
 * isTouch flag instead of spawning a prefab, then destroys it. Any other tag is ignored.
 */
using UnityEngine;

public class Lighting : MonoBehaviour
{
    CheckMultiTouch checkMultiTouch;
    GameObject multi;


    void Start ()
    {
        // Resets the shared combo counter whenever a lighting item appears.
        CheckHeart.comboInt = 0;
        multi = GameObject.FindGameObjectWithTag("MultiTouch");
        // Scores come from the object tagged "MultiTouch", so that object must exist when the item
        // is dropped.
        checkMultiTouch = multi.GetComponent<CheckMultiTouch>();
    }

	void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.gameObject.tag)
        {
            case "Zombie":
                {
                    Instantiate(other.gameObject.GetComponent<ZombieMovement>().cadaverLighting, other.gameObject.transform.position, transform.rotation);
                    Score.score += checkMultiTouch.zombieScore;
                    Destroy(other.gameObject);
                }
                break;
            case "Dog":
                {
                    Instantiate(other.gameObject.GetComponent<DogBOSS>().cadaverLighting, other.gameObject.transform.position, transform.rotation);
                    Score.score += checkMultiTouch.dogScore;
                    Destroy(other.gameObject);
                }
                break;
            // Untagged objects are treated as ghosts and read a GhostsBOSS component.
            case "Untagged":
                {
                    // Random.Range with int bounds excludes the maximum, so the cadaver gets a
                    // rotation of 0 to 359 degrees.
                    Instantiate(other.gameObject.GetComponent<GhostsBOSS>().cadaverLighting, other.gameObject.transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)));
                    Score.score += checkMultiTouch.ghostsScore;
                    Destroy(other.gameObject);
                }
                break;
            case "CapYelloww":
                {
                    Instantiate(other.gameObject.GetComponent<CapYellowBOSS>().cadaverLighting, other.gameObject.transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)));
                    Score.score += checkMultiTouch.capScore;
                    Destroy(other.gameObject);
                }
                break;
            // Child zombies are worth the same zombieScore as adult zombies.
            case "ChildZombie":
                {
                    Instantiate(other.gameObject.GetComponent<ChildZombieBoss>().cadaverLighting, other.gameObject.transform.position, transform.rotation);
                    Score.score += checkMultiTouch.zombieScore;
                    Destroy(other.gameObject);
                }
                break;
            case "Ghosts":
                {
                    Instantiate(other.gameObject.GetComponent<GhostsBOSS>().cadaverLighting, other.gameObject.transform.position, transform.rotation);
                    Score.score += checkMultiTouch.ghostsScore;
                    Destroy(other.gameObject);
                }
                break;
            case "CapYellow":
                {
                    Instantiate(other.gameObject.GetComponent<CapYellowBOSS>().cadaverLighting, other.gameObject.transform.position, transform.rotation);
                    
                    Score.score += checkMultiTouch.capScore;
                    Destroy(other.gameObject);
                }
                break;
            case "MotherChild":
                {
                    Instantiate(other.gameObject.GetComponent<MotherChildBOSS>().cadaverLighting, other.gameObject.transform.position, transform.rotation);
                    Score.score += checkMultiTouch.motherScore;
                    Destroy(other.gameObject);
                }
                break;
            case "Huge":
                {
                    // The animator flag is set just before the object is destroyed in the same
                    // call.
                    other.gameObject.GetComponent<HugeBOSS>().animr.SetBool("isTouch", true);
                    Score.score += checkMultiTouch.hugeScore;
                    Destroy(other.gameObject);
                }
                break;

            default:
                break;
        }
    }
}
