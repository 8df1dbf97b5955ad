using UnityEngine;

public class NavArrow: MonoBehaviour {
	public GameObject target;
	public Renderer renderer;
	public float near = 20f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The arrow hides within `near` units of the target, but it keeps aiming at it.
		if(Vector3.Distance(target.transform.position, transform.position) > near) {
			renderer.enabled = true; 
		} else {
			renderer.enabled = false;
		}
		
		transform.LookAt(target.transform.position);
	}
}
