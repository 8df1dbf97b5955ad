/*
 * ParkingCollider tracks whether a Player-tagged collider is inside its trigger. ParkingController
 * wins the level once every listed collider reports contact and the rigidbody's speed is below
 * maxVelocity. It then mutes the ship, plays the win sound, freezes time and disables itself so
 * the win fires once.
 */
using UnityEngine;



public class ParkingCollider : MonoBehaviour {
	public bool IsCollided { get { return isCollided;} }
	
	bool isCollided;
	// Use this for initialization
	void Start () {
		isCollided = false;
	}
	
	void OnTriggerStay(Collider col) 
	{
		if(col.gameObject.tag == "Player") {
			isCollided = true;
		}
	}
	
	void OnTriggerExit(Collider col) 
	{
		if(col.gameObject.tag == "Player") {
			isCollided = false;
		}
	}
}

public class ParkingController : MonoBehaviour {
    public Rigidbody rbody;
    public ShipPlayer player;
    public ParkingCollider[] colliders;
    public float maxVelocity = 0.5f; // m/s

    void Start ()
    {
    }

    void Update ()
    {
        bool IsStandsOnPark = true;
        // An empty colliders array counts as parked, which leaves only the speed check.
        for (int i = 0; i < colliders.Length; i++) {
            if(!colliders[i].IsCollided)
                IsStandsOnPark = false;
        }
        var velocity= rbody.velocity.magnitude;
        
        if(IsStandsOnPark && velocity < maxVelocity) {
            player.MuteSound(true);
            SoundPlayer.PlaySound("win", 1);
            NGameMenu.Instance.OnWon();
			// timeScale 0 also halts physics, and this script does not reset it.
			Time.timeScale = 0;
			enabled = false;
        }
    }
}
