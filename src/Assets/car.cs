/*
 * Runs the player's side of a timed lap race against the opponent object. Update first counts
 * down, then turns touch or mouse presses on the gazi and freno colliders into forward or backward
 * force, keeps the opponent moving and swaps the engine clips. OnTriggerEnter moves pista through
 * start-finish, middle1 and middle2, and it ends the run at a finish or at akri. Two timers share
 * the round state: starttimer gives the elapsed time that is shown, and timer counts down to a
 * result message, after which every car is put back to its Start pose.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

	public void cache(){
		Debug.Log ("Called back from Unity");
	}
	public void play(){
		Debug.Log ("Called back from Unity");
	}

	private string zone;
	public float speed = 1f;
	public AudioClip rar;
	public AudioClip aaaa;
	public GameObject gazi;
	public GameObject freno;

	


	public GameObject antipalos;
	public float antspeed = 1f;
	public int pista; 
	public int aaa;
	/// <summary>
	/// Once below zero, timer gives five seconds of result message before the reset; setting it to
	/// 10000 moves the end out of reach in practice.
	/// </summary>
	private float timer = 10f;
	private bool over = true;
	/// <summary>
	/// Starts at 4 so the countdown shows 3, 2, 1; below 1 the race clock reads 1 - starttimer, so
	/// it begins at zero when the countdown ends.
	/// </summary>
	private float starttimer = 4f;
	private bool score;
	public bool end;
	private bool showPopUp = true;
	public bool end1;
	 public GameObject gameover; 
	  private TextMesh gameovertext;
	
	 public GameObject time; 
	private TextMesh timetext;
	
	 public GameObject speeds; 
	  private TextMesh speedstext;
	
	/// <summary>
	/// Both cars' start poses are recorded here so the reset branch in Update can restore them.
	/// </summary>
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		GetComponent<AudioSource>().clip = aaaa;
		GetComponent<AudioSource>().Play();
		arxi = transform.position;
		arxiq = transform.rotation;
		antarxi = antipalos.transform.position;
		antarxiq = antipalos.transform.rotation;
		
		gameovertext = gameover.transform.GetComponent<TextMesh> ();
		 timetext = time.transform.GetComponent<TextMesh> ();
		  speedstext = speeds.transform.GetComponent<TextMesh> ();


		zone = "YOUR_ZONE_ID";
	}
	private Vector3 arxi;
	private Quaternion arxiq;
	private Vector3 antarxi;
	private Quaternion antarxiq;
	private int abv;
	void Update () {
		
		if (starttimer >= 1f) {
			starttimer -= Time.deltaTime;
			gameovertext.text = Mathf.FloorToInt (starttimer).ToString ()+"...";
		} else { 
			// Elapsed time is truncated to milliseconds: with starttimer at -11.2345,
			// (starttimer-1)*-1000 is 12234.5, which floors to 12234 and gives 12.234.
			timetext.text = "Time: " + (Mathf.FloorToInt ((starttimer-1f)* -1000f )/ 1000f).ToString (); 
			starttimer -= Time.deltaTime;
			if (starttimer < 1f && starttimer > 0f) {
				gameovertext.text = "Go! Go! Go!";
			} else if (starttimer <= 0f && starttimer > -1f) {
				gameovertext.text = string.Empty;
			}
			if (timer >= 0f) {
				timer -= Time.deltaTime;
			} else if (timer < 0f && timer > -5f) {
				timer -= Time.deltaTime;
				if (over) {
					gameovertext.text = "Game Over\nStarting Again... Get Ready";
				} else if (score) {
					gameovertext.text = "GREAT!!! You Are a Winner!\nPlay again";
				} else {
					gameovertext.text = "Try Again...";
				}
			} else {
				// Past -5 the round resets: poses, velocities, timers, both cars' lap progress and
				// the opponent's finish flag are restored, so the countdown starts again on the
				// next frame.
				PlayerPrefs.SetInt("antipalos",0);
				transform.position = arxi;
				transform.rotation = arxiq;
				GetComponent<Rigidbody>().velocity  = Vector3.zero;
				antipalos.transform.position = antarxi;
				antipalos.transform.rotation = antarxiq;
				antipalos.GetComponent<Rigidbody>().velocity = Vector3.zero;
				starttimer = 4f;
				timer = 10000f;
				over = true;
				score = false;
				end = false;
				end1 = false;
				pista = 0;
				antipalos.GetComponent<antipalos> ().pista = 0;
				
				 // Calls a static Java method named cache through the current Android activity on
				 // each reset.
				 using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
				 using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				 {				
					jo.CallStatic("cache");
					Debug.Log ("Called back from Unity");

				}				
			}
			speed = GetComponent<Rigidbody>().velocity.magnitude;
			antspeed = antipalos.GetComponent<Rigidbody>().velocity.magnitude;
			speedstext.text = "Speed: " + (Mathf.FloorToInt (speed).ToString ())+"McQn's";
			// The opponent is pushed along its local left axis only while slower than 1200.
			if (antspeed < 1200f) {
				antipalos.GetComponent<Rigidbody>().AddRelativeForce (Vector3.left * 70000f);
			}
			// After the first pass of start-finish, dropping below 200 leaves three seconds before
			// the run ends; end1 latches so 3 is set once, and reaching 200 again pushes timer
			// back out to 10000. The end flag keeps a finished run's timer from being overwritten.
			if (speed < 200f && pista > 0 && !end && !end1 ) {
				timer = 3f;
				end1 = true;
			} else if (speed >= 200f && !end) {
				timer = 10000f;
				end1 = false;
			}
			//ANDROID
			if (Input.touchCount == 2) {

				// With two fingers only the second touch is tested, at twice the one-finger force.
				Touch t1 = Input.GetTouch (1);

				if (t1.phase == TouchPhase.Stationary) {
					Ray ray1 = Camera.main.ScreenPointToRay (Input.GetTouch (1).position);
					RaycastHit col1;

					if (gazi.GetComponent<Collider> () && gazi.GetComponent<Collider> ().Raycast (ray1, out col1, 100f)) {
						// The clip is swapped only while the idle clip aaaa plays, so a held press
						// does not restart rar every frame.
						if (GetComponent<AudioSource> ().clip == aaaa) {
							GetComponent<AudioSource> ().Stop ();
							GetComponent<AudioSource> ().clip = rar;
							GetComponent<AudioSource> ().Play ();
						}
						if (speed < 1800f) {
							GetComponent<Rigidbody> ().AddRelativeForce (Vector3.left * 200000f);
						}
					}

					if (freno.GetComponent<Collider> () && freno.GetComponent<Collider> ().Raycast (ray1, out col1, 100f)) {
						GetComponent<Rigidbody> ().AddRelativeForce (Vector3.right * 200000f);
					}

				}
			}
			if (Input.touchCount == 1) {

				Touch t1 = Input.GetTouch (0);

				if (t1.phase == TouchPhase.Stationary) {
					Ray ray1 = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
					RaycastHit col1;

					if (gazi.GetComponent<Collider> () && gazi.GetComponent<Collider> ().Raycast (ray1, out col1, 100f)) {
						if (GetComponent<AudioSource> ().clip == aaaa) {
							GetComponent<AudioSource> ().Stop ();
							GetComponent<AudioSource> ().clip = rar;
							GetComponent<AudioSource> ().Play ();
						}
						if (speed < 1800f) {
							GetComponent<Rigidbody> ().AddRelativeForce (Vector3.left * 100000f);
						}
					}


					if (freno.GetComponent<Collider> () && freno.GetComponent<Collider> ().Raycast (ray1, out col1, 100f)) {
						GetComponent<Rigidbody> ().AddRelativeForce (Vector3.right * 100000f);
					}
				} 

				// Press and release swap the clips whatever was touched: rar on press, aaaa on
				// release.
				if (t1.phase == TouchPhase.Began) {
					GetComponent<AudioSource> ().Stop ();
					GetComponent<AudioSource> ().clip = rar;
					GetComponent<AudioSource> ().Play ();
				}

				if (Input.GetTouch (0).phase == TouchPhase.Ended) {
					GetComponent<AudioSource> ().Stop ();
					GetComponent<AudioSource> ().clip = aaaa;
					GetComponent<AudioSource> ().Play ();
				}



			}
			//MOUSE
			if (Input.GetMouseButtonDown (0)) {
				GetComponent<AudioSource> ().Stop ();
				GetComponent<AudioSource> ().clip = rar;
				GetComponent<AudioSource> ().Play ();
			}

			if (Input.GetMouseButtonUp (0)) {
				GetComponent<AudioSource> ().Stop ();
				GetComponent<AudioSource> ().clip = aaaa;
				GetComponent<AudioSource> ().Play ();
			}

			// Mouse acts on every held frame, not just Stationary ones, and its brake works only
			// below 1800.
			if (Input.GetMouseButton (0)) {

				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit col;

				if (gazi.GetComponent<Collider> () && gazi.GetComponent<Collider> ().Raycast (ray, out col, 100f)) {
					if (GetComponent<AudioSource> ().clip == aaaa) {
						GetComponent<AudioSource> ().Stop ();
						GetComponent<AudioSource> ().clip = rar;
						GetComponent<AudioSource> ().Play ();
					}
					if (speed < 1800f) {
						GetComponent<Rigidbody> ().AddRelativeForce (Vector3.left * 100000f);
					}
				}

				if (freno.GetComponent<Collider> () && freno.GetComponent<Collider> ().Raycast (ray, out col, 100f) && speed < 1800f) {
					GetComponent<Rigidbody> ().AddRelativeForce (Vector3.right * 80000f);				
				}
			
			}
			
		}
		
	}
	

	/// <summary>
	/// Checkpoints count only in order; each name advances pista only from the step before it.
	/// </summary>
	void OnTriggerEnter (Collider collision) {
		if (collision.gameObject.name == "akri" && !end) {
			end = true;
			timer = -0.1f;
		}
		if (collision.gameObject.name == "start-finish") {
			if (pista == 0) {
				pista = 1;
			} else if (pista == 3) {
				end = true;
				timer = -0.1f;
				// A stored best of 0 counts as no best yet; the saved value is the same
				// millisecond time shown on screen.
				float besttime = PlayerPrefs.GetFloat("besttime");
				if (besttime == 0f || besttime > (Mathf.FloorToInt ((starttimer-1f)* -1000f ) / 1000f)) {
					PlayerPrefs.SetFloat("besttime",(Mathf.FloorToInt ((starttimer - 1f) * -1000f) / 1000f)); 
					// A win needs the opponent not to have finished first; either branch clears
					// over, so any finish shows a result instead of Game Over.
					if (PlayerPrefs.GetInt("antipalos") == 0 ) {
						score = true;
					} else  {
						score = false;
					}
					over = false;
				} else {
					if (PlayerPrefs.GetInt("antipalos") == 0) {
						score = true;
					} else {
						score = false;
					}
					over = false;
				}
				pista = 0;
			}
		}
		if (collision.gameObject.name == "middle1") {
			if (pista == 1) {
				pista = 2;
			}
		}
		if (collision.gameObject.name == "middle2") {
			if (pista == 2) {
				pista = 3;
			}
		}
		
	}
}
