using UnityEngine;

public class Besttime : MonoBehaviour {

	private TextMesh besttext;
	void Start () {
		besttext = GetComponent<TextMesh> ();

	}
	
	// Update is called once per frame
	void Update () {
		// Polled every frame; shows 0 until a finish is recorded.
		besttext.text = "Best Time: " + PlayerPrefs.GetFloat("besttime");
	}
}
