/*
 * Builds a quadratic Bezier arc from a start point to a target and can lay preview spheres along
 * it. The control point sits above the midpoint by half the distance. Start and target come from
 * the Transforms when they are assigned, otherwise from the stored positions. Update rebuilds the
 * curve when the target moves and repositions the spheres. Bezier3 evaluates the points.
 */
using UnityEngine;

public class SplineMove : MonoBehaviour {
	public Transform start;
	public Vector3 startPos;
	public Transform target;
	public Vector3 targetPos;
	public int SpheresCount;

	Vector3 targetLastPosition;
	Vector3 center;
	public Bezier3 curve;
	float timer;
	bool isPreviewEnabled;
	public GameObject spherePrefab;
	public bool displayPreview;
	GameObject[] spheres;
	// Use this for initialization
	void Start () {
	    // From the level with index 5 onward, the sphere count is forced to 40.
	    if(Application.loadedLevel >= 5)
	        SpheresCount = 40;
		if (start != null ) {
			startPos = start.position;
		} else if (startPos == Vector3.zero ) {
			startPos = transform.position;
		}

		if ( target != null ) {
			targetPos = target.position;
		}
	
		changeBezier();

		// Preview rendering logic
		if ( !displayPreview ) {
			isPreviewEnabled = false;
		} else {
			isPreviewEnabled = true;
			spheres = new GameObject[SpheresCount];
			for(int i = 0; i < SpheresCount; i++) {
				// Spheres wait far off-screen until the target first moves.
				spheres[i] = (GameObject)Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity);
			}
		}
		if ( target != null ) {
			targetLastPosition = target.position;
		}
		else {
			targetLastPosition = targetPos;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if ( target != null ) {
			targetPos = target.position;
		}
		if ( start != null && start.position != startPos ) {
			startPos = start.position;
		}

		// A move of the start alone does not rebuild the curve. While the preview is off,
		// targetLastPosition is not updated, so the curve is rebuilt every frame after the target
		// moves.
		if ( targetPos != targetLastPosition )
			changeBezier();

		if ( isPreviewEnabled ) {
			if ( targetPos != targetLastPosition ) {
				for(int i = 0; i < spheres.Length; i++) {
					
					spheres[i].transform.position = 
						curve.GetPoint(i*0.1f/(spheres.Length/10f));
				}
				
			}
			if ( target != null ) {
				targetLastPosition = target.position;
			}
			else {
				targetLastPosition = targetPos;
			}
		}
	}

	void changeBezier() {
		// Distance and midpoint use this object's position, not startPos. Moving from (0,0,0) to
		// (10,0,0) puts the control point at (5,5,0).
		Vector3 distance = targetPos - transform.position;
		Vector3 midpoint = Vector3.MoveTowards(transform.position, targetPos, distance.magnitude / 2);
		
		center = midpoint + Vector3.up * distance.magnitude / 2;
		
		curve = new Bezier3(startPos,
		                    center,
		                    targetPos);
	}

	public void ShowPreview() {
		if(spheres == null) {
			spheres = new GameObject[SpheresCount];
			for(int i = 0; i < SpheresCount; i++) {
				spheres[i] = (GameObject)Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity);
			}
		}
		isPreviewEnabled = true;
	}

	public void HidePreview() {
		isPreviewEnabled = false;
		// Needs spheres to exist, created either by Start with displayPreview on or by
		// ShowPreview.
		for(int i = 0; i < spheres.Length; i++) {
			spheres[i].transform.position 
				= new Vector3(-9999, -9999, -9999);
		}
	}
}

public class Bezier3 {
	public Vector3 a;
	public Vector3 b;
	public Vector3 c;
	
	public Bezier3(Vector3 a, Vector3 b, Vector3 c) {
		this.a = a;
		this.c = c;
		this.b = b;
	}
	
	/// <summary>
	/// Computes (1-t)^2*a + 2t(1-t)*b + t^2*c. t=0 gives a, t=1 gives c, and t=0.5 gives a/4 + b/2
	/// + c/4.
	/// </summary>
	public virtual Vector3 GetPoint(float t) {
	    var mt = 1 - t;
	    var mt2 = mt*mt;
	    var tt = t*t;
	    return new Vector3(
	        a.x*mt2 + b.x*2*t*mt + c.x*tt,
	        a.y*mt2 + b.y*2*t*mt + c.y*tt,
	        a.z*mt2 + b.z*2*t*mt + c.z*tt
	        );
	}
}
