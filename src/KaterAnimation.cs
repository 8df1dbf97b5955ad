/*
 * Ramps the motor spray emission up while the ship boosts in either direction and down when it
 * idles. The rate changes by motorSprayInertia per second and is clamped to 0..maxSprayRate.
 */
using UnityEngine;

public class KaterAnimation : MonoBehaviour
{
	public ShipPlayer ship;
	public ParticleSystem motorSpray;
	public float motorSprayInertia = 500;
	public float maxSprayRate = 2000;
    void Start ()
    {
    }

    void UpdateSpray ()
    {
		if(Mathf.Abs(ship.Boost) > float.Epsilon)
			motorSpray.emissionRate += motorSprayInertia * Time.deltaTime;
		else
			motorSpray.emissionRate -= motorSprayInertia * Time.deltaTime;
		
		motorSpray.emissionRate = Mathf.Clamp(motorSpray.emissionRate, 0, maxSprayRate);
    }

    void Update ()
    {
		UpdateSpray();
    }
}
