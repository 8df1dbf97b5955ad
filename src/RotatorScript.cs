using UnityEngine;

public class RotatorScript : MonoBehaviour {
	public  bool BoundsCenterMode;
	public float Speed = 1;
	public  Vector3 RotateVector = Vector3.up;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (BoundsCenterMode) {
			// Spins around the renderer's visual centre instead of the pivot. This mode needs a
			// renderer on the object.
			transform.RotateAround(renderer.bounds.center, RotateVector, Speed * Time.deltaTime);
		} else {
			transform.RotateAround(transform.position, RotateVector, Speed * Time.deltaTime);
		}
	}
}
