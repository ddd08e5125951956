/*
 * Each frame the camera turns toward the car and eases a 5×deltaTime share toward a point fixed in
 * the car's frame.
 */
using UnityEngine;

public class camera : MonoBehaviour {

	public GameObject car;
	private Vector3 thePosition;
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	
		thePosition = car.transform.TransformPoint(2.072477f, -0.02666138f, 1.954361f);

		transform.LookAt(car.transform, Vector3.up);

		transform.position = Vector3.Lerp(transform.position, thePosition, Time.deltaTime * 5f);
  

}
}
