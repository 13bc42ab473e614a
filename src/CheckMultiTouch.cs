/*
 * Turns screen touches into kills, pickups and hold interactions while the background canvas is on
 * sorting layer "2". Start places the band markers that Bomb also reads, loads sound, vibration
 * and kill-count settings from PlayerPrefs, and resets the combo. Each frame, a touch that begins
 * probes four points around the finger through AddRayCast and handles the first tagged object
 * found. That handling can spawn effects, add score with a combo bonus, update static counters in
 * CheckHeart, Score and ShopBrainManager, and persist counts. Combo numbers are placed over the
 * kill through Convert.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CheckMultiTouch : MonoBehaviour {
	/// <summary>
	/// Static flag that this class only ever clears, once no finger is on the screen.
	/// </summary>
	public static bool isTouchHuge;
	/// <summary>
	/// Update handles touches only while this is false, and resets it to false whenever the touch
	/// count drops to zero.
	/// </summary>
	bool isTouch;
	float x, y;
	/// <summary>
	/// Per-type kill scores, read both by tap handling here and by Bomb.OnTriggerEnter2D.
	/// </summary>
	public int capScore, ghostsScore, motherScore, childZombieScore, hugeScore, zombieScore, dogScore;
	/// <summary>
	/// Sound setting from PlayerPrefs: 0 plays sounds, any other value disables the AudioSource. It
	/// is reread before each sound, so a change takes effect mid-scene.
	/// </summary>
	int btbSoundint;
	/// <summary>
	/// Clips 0 to 2 are picked at random for kills, 3 is used for Child and 4 for Time and Brain,
	/// so at least five clips are needed.
	/// </summary>
	public AudioClip[] audiClip;
	AudioSource audiSour;
	int vibrateInt;
	public GameObject BGCanvas;
	/// <summary>
	/// Lifetime kill counts stored under the keys "Object0" and "Object1", incremented and saved on
	/// each tapped Zombie or Dog.
	/// </summary>
	public int zombieInt, dogInt;
	/// <summary>
	/// Starts at its Inspector value, is shown in bonusTxt and grows by one per Brain tap; it is
	/// not saved.
	/// </summary>
	public int bonus;
	public Text bonusTxt;
	/// <summary>
	/// Both markers are looked up by tag in Start, which replaces any Inspector assignment.
	/// </summary>
	public GameObject checkDown, checkUp;
	/// <summary>
	/// Combo popups indexed by comboInt % 10, so ten entries are needed.
	/// </summary>
	public RectTransform[] combo;
	/// <summary>
	/// Buffer that AddRayCast overwrites with the four probe points; its length must be exactly
	/// four to match hitAround.
	/// </summary>
	public Vector3[] circleRaycastVt;
	/// <summary>
	/// Distance in world units from the touch to each of the four probe points.
	/// </summary>
	public float offset;
	RaycastHit2D hitt;
	/// <summary>
	/// Holds the four probe results of the current touch, in the order +x, -x, +y, -y.
	/// </summary>
	RaycastHit2D[] hitAround;
	// Use this for initialization
	void Start () {
            hitAround = new RaycastHit2D[4];
		CheckHeart.comboInt = 0;
		checkDown = GameObject.FindGameObjectWithTag ("CheckDown");
		checkUp = GameObject.FindGameObjectWithTag ("CheckUp");
		// The screen point (0, height + 20) sits 20 pixels above the top edge; ScreenToWorldPoint
		// maps it into world space for the upper band limit.
		checkUp.transform.localPosition = Camera.main.ScreenToWorldPoint (new Vector3(0, Screen.height + 20, 0));
		// Places the lower band limit 40 pixels below the bottom edge of the screen.
		checkDown.transform.localPosition = Camera.main.ScreenToWorldPoint (new Vector3(0, -40, 0));
			vibrateInt = PlayerPrefs.GetInt ("vibrateInt");
			BGCanvas = GameObject.FindGameObjectWithTag ("BGCanvas");
		bonusTxt.text = bonus.ToString ();
		btbSoundint = PlayerPrefs.GetInt ("BtbSoundInt");
		audiSour = GetComponent<AudioSource> ();
		// A saved value of 1 silences the source from the start; Update re-enables it later
		// whenever it reads 0.
		if (btbSoundint == 1) {
			audiSour.enabled = false;
		}
		zombieInt = PlayerPrefs.GetInt ("Object0");
		dogInt = PlayerPrefs.GetInt ("Object1");
	}

	// Update is called once per frame
	void Update () {
            // All touch handling is skipped unless the background canvas uses sorting layer "2".
            if (BGCanvas.GetComponent<Canvas> ().sortingLayerName == "2") {
			if (Input.touchCount > 0 && !isTouch) {
				for (int i = 0; i < Input.touchCount; i++) {
							// Tpos.z is forced to 0 so the 2D raycast queries the gameplay plane.
							Vector3 Tpos = Camera.main.ScreenToWorldPoint (Input.GetTouch (i).position);
					Tpos.z = 0;
							// A zero-direction ray acts as a point query at the finger; only the
							// hold and release checks below use this hit.
							RaycastHit2D hit = Physics2D.Raycast (Tpos, Vector2.zero, Mathf.Infinity);
					if (Input.GetTouch (i).phase == TouchPhase.Began) {
								// Fills hitAround with hits at +offset and -offset on x and y around
								// the touch.
								AddRayCast (Tpos, circleRaycastVt, hitAround, offset);
						// If a touch begins and none of the four probes touches a collider, the
						// tap counts as a miss and the combo resets to zero.
						if (hitAround[0].collider == null && hitAround[1].collider == null && hitAround[2].collider == null && hitAround[3].collider == null) {								
							CheckHeart.comboInt = 0;
						}
									// Probes are checked in order, and each handled branch breaks
									// out, so at most one object is affected per touch even when
									// several probes hit the same object. Probes that hit tags not
									// listed here are skipped.
									for (int j = 0; j < hitAround.Length; j++) {
						if (hitAround[j].collider!=null) {
							if (hitAround [j].collider.gameObject.tag == "Time") {
								// A Time pickup adds 5 to the shared CheckHeart timer.
								CheckHeart.timerDefault += 5;
									btbSoundint = PlayerPrefs.GetInt ("BtbSoundInt");
									if (btbSoundint == 0) {
										audiSour.enabled = true;
										audiSour.clip = audiClip [4];
										audiSour.Play ();

									} else {
										audiSour.enabled = false;

									}
								Destroy (hitAround [j].collider.gameObject);
								break;
							}
							if (hitAround [j].collider.gameObject.tag == "Brain") {
								// Brain pickups are ignored in the scene named "Level". There is
								// no break on that path, so later probes are still checked.
								if (SceneManager.GetActiveScene ().name != "Level") {
									btbSoundint = PlayerPrefs.GetInt ("BtbSoundInt");
									if (btbSoundint == 0) {
										audiSour.enabled = true;
										audiSour.clip = audiClip [4];
										audiSour.Play ();
											
									} else {
										audiSour.enabled = false;
										
									}
									ShopBrainManager.countBrainHit++;
									bonus++;
										bonusTxt.text = bonus.ToString ();
									// The brain count is saved at once, so it is kept even if the
									// scene ends early.
									PlayerPrefs.SetInt ("countBrainHit", ShopBrainManager.countBrainHit);
										Destroy (hitAround[j].collider.gameObject);
									break;
								}
							} else if (hitAround [j].collider.gameObject.tag == "CapYellow") {
								Instantiate (hitAround[j].collider.gameObject.GetComponent<CapYellowBOSS> ().cadaver, hitAround[j].collider.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
								Instantiate (hitAround[j].collider.gameObject.GetComponent<CapYellowBOSS> ().blood, hitAround[j].collider.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
								// The combo counter is raised before the check, so the first kill
								// after a miss (combo 1) adds no score. With capScore 10 and a
								// combo of 3, the score grows by 13.
								CheckHeart.comboInt++;
								if (CheckHeart.comboInt > 1) {
									
									Score.score = Score.score + capScore + CheckHeart.comboInt;
									// Wraps the combo into the ten popups. For example, combo 12
									// uses slot 2 and shows the text "12".
									int a = CheckHeart.comboInt % 10;
									combo [a].gameObject.transform.GetChild (0).GetComponent<Text> ().text = CheckHeart.comboInt.ToString ();
										Convert (hitAround[j].collider.gameObject, combo [a]);
									combo [a].gameObject.SetActive (true);
								}
									btbSoundint = PlayerPrefs.GetInt ("BtbSoundInt");
									if (btbSoundint == 0) {
										audiSour.enabled = true;
										audiSour.clip = audiClip [Random.Range (0, 3)];
										audiSour.Play ();

									} else {
										audiSour.enabled = false;

									}
								Destroy (hitAround[j].collider.gameObject);
								break;
							} else if (hitAround [j].collider.gameObject.tag == "Ghosts") {
								Instantiate (hitAround[j].collider.gameObject.GetComponent<GhostsBOSS> ().cadaver, hitAround[j].collider.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
								Instantiate (hitAround[j].collider.gameObject.GetComponent<GhostsBOSS> ().blood, hitAround[j].collider.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
									btbSoundint = PlayerPrefs.GetInt ("BtbSoundInt");
									if (btbSoundint == 0) {
										audiSour.enabled = true;
										audiSour.clip = audiClip [Random.Range (0, 3)];
										audiSour.Play ();

									} else {
										audiSour.enabled = false;

									}
								CheckHeart.comboInt++;
								if (CheckHeart.comboInt > 1) {
									
									Score.score = Score.score + ghostsScore + CheckHeart.comboInt;
									int a = CheckHeart.comboInt % 10;
									combo [a].gameObject.transform.GetChild (0).GetComponent<Text> ().text = CheckHeart.comboInt.ToString ();
										Convert (hitAround[j].collider.gameObject, combo [a]);
									combo [a].gameObject.SetActive (true);
								}

								Destroy (hitAround[j].collider.gameObject);
								break;
							} else if (hitAround [j].collider.gameObject.tag == "MotherChild") {
								Instantiate (hitAround[j].collider.gameObject.GetComponent<MotherChildBOSS> ().cadaver, hitAround[j].collider.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
								Instantiate (hitAround[j].collider.gameObject.GetComponent<MotherChildBOSS> ().blood, hitAround[j].collider.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
								// Spawns the child at the mother's tranformShowChild point, with
								// this object's rotation.
								Instantiate (hitAround[j].collider.gameObject.GetComponent<MotherChildBOSS> ().child, hitAround[j].collider.gameObject.GetComponent<MotherChildBOSS> ().tranformShowChild.position, transform.rotation);
									CheckHeart.comboInt++;
									btbSoundint = PlayerPrefs.GetInt ("BtbSoundInt");
									if (btbSoundint == 0) {
										audiSour.enabled = true;
										audiSour.clip = audiClip [Random.Range (0, 3)];
										audiSour.Play ();

									} else {
										audiSour.enabled = false;

									}
								// The combo is raised at 265 and again here, so a MotherChild kill
								// adds two to the combo before the score check.
								CheckHeart.comboInt++;
								if (CheckHeart.comboInt > 1) {
									
									Score.score = Score.score + motherScore + CheckHeart.comboInt;
									int a = CheckHeart.comboInt % 10;
									combo [a].gameObject.transform.GetChild (0).GetComponent<Text> ().text = CheckHeart.comboInt.ToString ();
										Convert (hitAround[j].collider.gameObject, combo [a]);
									combo [a].gameObject.SetActive (true);
								}

								Destroy (hitAround[j].collider.gameObject);
								break;
							}
							else if (hitAround [j].collider.gameObject.tag == "ChildZombie") {
									btbSoundint = PlayerPrefs.GetInt ("BtbSoundInt");
									if (btbSoundint == 0) {
										audiSour.enabled = true;
										audiSour.clip = audiClip [Random.Range (0, 3)];
										audiSour.Play ();

									} else {
										audiSour.enabled = false;

									}
								Instantiate (hitAround[j].collider.gameObject.GetComponent<ChildZombieBoss> ().cadaver, hitAround[j].collider.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
								Instantiate (hitAround[j].collider.gameObject.GetComponent<ChildZombieBoss> ().blood, hitAround[j].collider.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
								// ChildZombie adds a flat score and leaves the combo unchanged.
								Score.score += childZombieScore;
								Destroy (hitAround[j].collider.gameObject);
								break;
							}
							else if (hitAround [j].collider.gameObject.tag == "Child") {
									vibrateInt = PlayerPrefs.GetInt ("vibrateInt");
									if (vibrateInt == 0) {
										Handheld.Vibrate ();
									}

									btbSoundint = PlayerPrefs.GetInt ("BtbSoundInt");
									if (btbSoundint == 0) {
										audiSour.enabled = true;
										audiSour.clip = audiClip [3];
										audiSour.Play ();

									} else {
										audiSour.enabled = false;

									}
								Instantiate (hitAround[j].collider.gameObject.GetComponent<ChildBOSS> ().cadaver, hitAround[j].collider.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
								Instantiate (hitAround[j].collider.gameObject.GetComponent<ChildBOSS> ().blood, hitAround[j].collider.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
								CheckHeart.myheart = 3;
								Destroy (hitAround[j].collider.gameObject);
									break;
							}
							else if (hitAround [j].collider.gameObject.tag == "Zombie") {
								zombieInt++;
								PlayerPrefs.SetInt ("Object0", zombieInt);
									btbSoundint = PlayerPrefs.GetInt ("BtbSoundInt");
									if (btbSoundint == 0) {
										audiSour.enabled = true;
										audiSour.clip = audiClip [Random.Range (0, 3)];
										audiSour.Play ();

									} else {
										audiSour.enabled = false;

									}
								Instantiate (hitAround[j].collider.gameObject.GetComponent<ZombieMovement> ().cadaver, hitAround[j].collider.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
								Instantiate (hitAround[j].collider.gameObject.GetComponent<ZombieMovement> ().blood, hitAround[j].collider.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
								CheckHeart.comboInt++;
								if (CheckHeart.comboInt > 1) {
									int a = CheckHeart.comboInt % 10;
									combo [a].gameObject.transform.GetChild (0).GetComponent<Text> ().text = CheckHeart.comboInt.ToString ();
										Convert (hitAround[j].collider.gameObject, combo [a]);
									combo [a].gameObject.SetActive (true);
								}

								// Unlike the other branches, Zombie adds score even at combo 1.
								// For example, zombieScore 5 at combo 1 adds 6.
								Score.score = Score.score + zombieScore + CheckHeart.comboInt;


								Destroy (hitAround[j].collider.gameObject);
								break;
							}
							else if (hitAround [j].collider.gameObject.tag == "Dog") {
									btbSoundint = PlayerPrefs.GetInt ("BtbSoundInt");
									if (btbSoundint == 0) {
										audiSour.enabled = true;
										audiSour.clip = audiClip [Random.Range (0, 3)];
										audiSour.Play ();

									} else {
										audiSour.enabled = false;

									}
								dogInt++;
								PlayerPrefs.SetInt ("Object1", dogInt);
								Instantiate (hitAround[j].collider.gameObject.GetComponent<DogBOSS> ().cadaver, hitAround[j].collider.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
								Instantiate (hitAround[j].collider.gameObject.GetComponent<DogBOSS> ().blood, hitAround[j].collider.gameObject.transform.position, Quaternion.Euler (0f, 0f, Random.Range (0, 360)));
								CheckHeart.comboInt++;
								if (CheckHeart.comboInt > 1) {
									
									Score.score = Score.score + dogScore + CheckHeart.comboInt;
									int a = CheckHeart.comboInt % 10;
									combo [a].gameObject.transform.GetChild (0).GetComponent<Text> ().text = CheckHeart.comboInt.ToString ();
										Convert (hitAround[j].collider.gameObject, combo [a]);
									combo [a].gameObject.SetActive (true);
								}

								Destroy (hitAround[j].collider.gameObject);
								break;
							}

							}
						}
					}
					// Holding a finger still on a Huge object stops it (speed 0) and sets its
					// isTouch flag. Lifting the finger, below, restores speed 1.8. Both checks use
					// the centre hit, not the probes.
					if (Input.GetTouch (i).phase == TouchPhase.Stationary && hit.collider != null) {
						if (hit.collider.gameObject.tag=="Huge") {
							hit.collider.gameObject.GetComponent<HugeBOSS> ().animr.SetBool ("isTouch", true);
							hit.collider.gameObject.GetComponent<HugeBOSS> ().speed = 0f;
						}
					}
					if (Input.GetTouch (i).phase == TouchPhase.Ended && hit.collider != null) {
						if (hit.collider.gameObject.tag=="Huge") {
							hit.collider.gameObject.GetComponent<HugeBOSS> ().animr.SetBool ("isTouch", false);
							hit.collider.gameObject.GetComponent<HugeBOSS> ().speed = 1.8f;
						}
					}
				}
			} else if(Input.touchCount==0){
				// Flags are cleared only when no finger remains on the screen.
				isTouchHuge = false;
				isTouch = false;
			}
		}

	}
	/// <summary>
	/// Moves a UI element over a world object by mapping the object through the viewport into the
	/// canvas's anchored coordinates. It needs an object tagged "Canvas" that has a RectTransform.
	/// </summary>
	public void Convert(GameObject WorldObject,RectTransform UI_Element)
	{	
		GameObject canvas = GameObject.FindGameObjectWithTag ("Canvas");
		RectTransform CanvasRect = canvas.GetComponent<RectTransform>();

		// Viewport coordinates run from 0 to 1 across the camera view. Scaling them by the canvas
		// size and subtracting half the width (and 0.45 of the height) gives offsets from the
		// canvas centre.
		Vector2 ViewportPosition = Camera.main.WorldToViewportPoint(WorldObject.transform.position);
		Vector2 WorldObject_ScreenPosition=new Vector2(
			((ViewportPosition.x*CanvasRect.sizeDelta.x)-(CanvasRect.sizeDelta.x*0.5f)),
			((ViewportPosition.y*CanvasRect.sizeDelta.y)-(CanvasRect.sizeDelta.y*0.45f)));
		//set
		UI_Element.anchoredPosition=WorldObject_ScreenPosition;
		// Shifts elements right of x = 100 left by 80. For example, with an 800x1280 canvas and
		// viewport (0.75, 0.5), x = 600 - 400 = 200 becomes 120, and y = 640 - 576 = 64.
		if (UI_Element.anchoredPosition.x > 100) {
			UI_Element.anchoredPosition = new Vector3 (UI_Element.anchoredPosition.x - 80, UI_Element.anchoredPosition.y);
		}

	}
	/// <summary>
	/// Writes four probe points at +x, -x, +y and -y of the touch into inputAround, then
	/// point-raycasts each one into hit. inputAround needs at least four entries for the writes,
	/// and hit must be at least as long as inputAround.
	/// </summary>
	void AddRayCast(Vector3 inputTouch,Vector3[] inputAround, RaycastHit2D[] hit,float offset)
	{
	inputAround [0] = new Vector3 (inputTouch.x + offset, inputTouch.y, 0);
	inputAround [1] = new Vector3 (inputTouch.x - offset, inputTouch.y, 0);
		
	inputAround [2] = new Vector3 (inputTouch.x, inputTouch.y + offset, 0);
	inputAround [3] = new Vector3 (inputTouch.x, inputTouch.y - offset, 0);
		for (int i = 0; i < inputAround.Length; i++) {
			hit[i] = Physics2D.Raycast (inputAround[i], Vector2.zero, Mathf.Infinity);
			// Debug rays from this object to each probe, drawn with infinite duration. They are
			// visible only in the editor Scene view.
			Debug.DrawRay (transform.position,inputAround[i] - transform.position,Color.yellow,Mathf.Infinity);
		}
	}
}
