/*
 * Lets a bomb kill enemies that enter its 2D trigger. OnTriggerEnter2D picks an enemy type by tag
 * and acts only while the enemy's y lies strictly between the CheckMultiTouch checkDown and
 * checkUp markers. For each such hit it leaves a cadaver, adds that type's score from
 * CheckMultiTouch to the static Score.score, and destroys the enemy. Start must run first, because
 * it resets the shared combo counter and finds the CheckMultiTouch instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bomb : MonoBehaviour {
	/// <summary>
	/// Found in Start through the object tagged MultiTouch; every trigger case reads the band
	/// markers and the per-type scores from it.
	/// </summary>
	CheckMultiTouch checkMultiTouch;
	GameObject multi;

	// Use this for initialization
	void Start () {
		// Clears the combo counter shared with CheckMultiTouch, the same reset its own Start
		// performs.
		CheckHeart.comboInt = 0;
		// FindGameObjectWithTag returns null when no object has the tag, so a MultiTouch-tagged
		// object must exist before a bomb starts.
		multi = GameObject.FindGameObjectWithTag ("MultiTouch");
		checkMultiTouch = multi.GetComponent<CheckMultiTouch> ();
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		// Tags not listed here reach default and are ignored. The y test uses strict inequalities
		// on both sides, so an enemy exactly on a marker's y is left alive.
		switch (other.gameObject.tag) {
			case "Zombie":
			// checkUp sits 20 pixels above the top edge and checkDown 40 pixels below the bottom
			// (see CheckMultiTouch.Start), so only enemies on or near the screen are killed.
			if (other.gameObject.transform.position.y < checkMultiTouch.checkUp.transform.position.y) {
				if (other.gameObject.transform.position.y > checkMultiTouch.checkDown.transform.position.y) {
						// Random.Range with int bounds returns 0 to 359, giving the cadaver a
						// random whole-degree rotation about z.
						Instantiate (other.GetComponent<ZombieMovement> ().cadaver, other.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
					// Bomb kills add only the flat per-type score and leave CheckHeart.comboInt
					// unchanged, unlike taps in CheckMultiTouch.
					Score.score += checkMultiTouch.zombieScore;

						Destroy (other.gameObject);
				}
			}
				break;
			case "Dog":
			if (other.gameObject.transform.position.y < checkMultiTouch.checkUp.transform.position.y) {
				if (other.gameObject.transform.position.y > checkMultiTouch.checkDown.transform.position.y) {
						Instantiate (other.gameObject.GetComponent<DogBOSS> ().cadaver, other.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
					Score.score += checkMultiTouch.dogScore;

						Destroy (other.gameObject);
				}
			}
				break;
			case "ChildZombie":
			if (other.gameObject.transform.position.y < checkMultiTouch.checkUp.transform.position.y) {
				if (other.gameObject.transform.position.y > checkMultiTouch.checkDown.transform.position.y) {
						Instantiate (other.gameObject.GetComponent<ChildZombieBoss> ().cadaver, other.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
					Score.score += checkMultiTouch.childZombieScore;

						
							Destroy (other.gameObject);
				}
			}
				break;
			case "Ghosts":
			if (other.gameObject.transform.position.y < checkMultiTouch.checkUp.transform.position.y) {
				if (other.gameObject.transform.position.y > checkMultiTouch.checkDown.transform.position.y) {
						Instantiate (other.gameObject.GetComponent<GhostsBOSS> ().cadaver, other.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
					Score.score += checkMultiTouch.ghostsScore;

						Destroy (other.gameObject);
				}
			}
				break;
			// Objects with no tag take the ghost path: they are read through GhostsBOSS and score
			// ghostsScore, so such an object needs a GhostsBOSS component here.
			case "Untagged":
				if (other.gameObject.transform.position.y < checkMultiTouch.checkUp.transform.position.y) {
					if (other.gameObject.transform.position.y > checkMultiTouch.checkDown.transform.position.y) {
						Instantiate (other.gameObject.GetComponent<GhostsBOSS> ().cadaver, other.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
						Score.score += checkMultiTouch.ghostsScore;

						Destroy (other.gameObject);
					}
				}
				break;
			case "CapYellow":
			if (other.gameObject.transform.position.y < checkMultiTouch.checkUp.transform.position.y) {
				if (other.gameObject.transform.position.y > checkMultiTouch.checkDown.transform.position.y) {
						Instantiate (other.gameObject.GetComponent<CapYellowBOSS> ().cadaver, other.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
					Score.score += checkMultiTouch.capScore;

						Destroy (other.gameObject);
				}
			}
				break;
			// Second tag spelling handled exactly like CapYellow, with the same component and
			// capScore.
			case "CapYelloww":
			if (other.gameObject.transform.position.y < checkMultiTouch.checkUp.transform.position.y) {
				if (other.gameObject.transform.position.y > checkMultiTouch.checkDown.transform.position.y) {
						Instantiate (other.gameObject.GetComponent<CapYellowBOSS> ().cadaver, other.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
					Score.score += checkMultiTouch.capScore;

						Destroy (other.gameObject);
				}
			}
				break;
			case "MotherChild":
			if (other.gameObject.transform.position.y < checkMultiTouch.checkUp.transform.position.y) {
				if (other.gameObject.transform.position.y > checkMultiTouch.checkDown.transform.position.y) {
						Instantiate (other.gameObject.GetComponent<MotherChildBOSS> ().cadaver, other.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
					Score.score += checkMultiTouch.motherScore;

						Destroy (other.gameObject);
				}
			}
				break;
			case "Huge":
				if (other.gameObject.transform.position.y < checkMultiTouch.checkUp.transform.position.y) {
					if (other.gameObject.transform.position.y > checkMultiTouch.checkDown.transform.position.y) {
						// Huge leaves no cadaver; its animator flag isTouch is set and the object
						// is destroyed in the same call.
						other.gameObject.GetComponent<HugeBOSS> ().animr.SetBool ("isTouch", true);
						Score.score += checkMultiTouch.hugeScore;

						Destroy (other.gameObject);
					}
				}
				break;
		default:
			break;
		}


	}

}
