/*
 * Plays the "pull" clip at a speed set by the ship's Boost, so it runs backwards when the ship
 * reverses, and parks it at frame zero once boost stops.
 */
using UnityEngine;

public class BoatAnimation : MonoBehaviour
{
	public ShipPlayer ship;
	
	Animation anim;
    void Start ()
    {
		anim = gameObject.GetComponent<Animation>();
		anim.Play("pull");
    }

    void Update ()
    {
		if(Mathf.Abs(ship.Boost) > float.Epsilon) {
		// Boost 1 gives speed 1.0 and boost -1 gives -1.0.
		anim["pull"].speed = Mathf.Sign(ship.Boost)*0.5f + ship.Boost/2;
			if(!anim.isPlaying) {
				// Backward playback has to start from the clip's end.
				if(ship.Boost < 0)
					anim["pull"].time = anim["pull"].length;
				anim.Play("pull");
			}
		} else {
			if(anim["pull"].time < 2*Time.deltaTime) {
				anim["pull"].speed = 0;
				anim["pull"].time = 0;
			}
		}
    }
}
