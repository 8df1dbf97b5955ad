using UnityEngine;

public class LifetimeDestroyer : MonoBehaviour {
    public float LifeTime;

    private float timer;

	// Update is called once per frame
	void Update () {
	    // The timer is checked before it grows, so the object goes one frame after LifeTime is
	    // passed. With LifeTime 0, it goes on the second frame.
	    if( timer > LifeTime )
	        Destroy(gameObject);
        else
            timer += Time.deltaTime;
	}
}
