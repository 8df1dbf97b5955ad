/*
 * Counts collisions with objects that carry ObjectTag and destroys each one, then switches the UI
 * to Win once the count reaches the number of tagged objects found at start.
 */
using UnityEngine;

public class Collectioner : MonoBehaviour {
	public GameObject Explosion;
	public string ObjectTag;
	public bool ShowInfo;
	public int TotalCount;
	public int CurrentCount;
	
	// Use this for initialization
	void Start () {
		// Counts only the tagged objects present when Start runs.
		TotalCount = GameObject.FindGameObjectsWithTag(ObjectTag).Length;
	}
	
	// Update is called once per frame
	void Update () {
		if(ShowInfo)
			UserInterface.Instance.LeftUpText = CurrentCount + "/" + TotalCount;
	
		// The Mode check stops Win from being set again every frame.
		if(CurrentCount >= TotalCount && UserInterface.Instance.Mode != InterfaceMode.Win)
			UserInterface.Instance.Mode = InterfaceMode.Win;
	}
	
	void OnCollisionEnter( Collision other ) {
		if ( other.gameObject.tag == ObjectTag ) {
			if ( Explosion != null ) {
				Instantiate(Explosion,other.transform.position,other.transform.rotation);
			}
			
			CurrentCount++;
			
			Destroy(other.gameObject);
		}
	}
}
