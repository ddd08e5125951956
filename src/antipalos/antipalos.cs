/*
 * Tracks the opponent's lap through start-finish, middle1 and middle2 in order; on completion it
 * stores 1 under "antipalos", which the car script checks to decide a win.
 */
using UnityEngine;

public class antipalos : MonoBehaviour {

	public int pista;

	void Start () {
		PlayerPrefs.SetInt("antipalos",0);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter (Collider collision) {
		if (collision.gameObject.name == "start-finish") {
			if (pista == 0) {
				pista = 1;
			} else if (pista == 3) {
				PlayerPrefs.SetInt("antipalos",1);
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
