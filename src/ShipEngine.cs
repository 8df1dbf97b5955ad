/*
 * Simulates a boat on a Rigidbody. Each FixedUpdate converts velocity to local axes, then applies
 * thrust from boost, turning torque from steer, sideways drag, a visual roll of the mesh and an
 * upward lift force. Subclasses set boost and steer, and Update only switches the wake emitter on
 * or off.
 */
using UnityEngine;


[RequireComponent (typeof (Rigidbody))]
public class ShipEngine : MonoBehaviour {
	public float maxSpeed = 10;
	public float accel = 100;
	public float mobility = 10;
	public float waterLevel;
	public float draft;
	
	public float dragMult = 0.1f;
	public float waterFriction = 200;
	
	public ParticleEmitter waterTrail;
	public float minSpeedToTrailing;
	
	public float forwardRoll;
	public float backRoll;
	public float sidewayRoll;
	public Transform centerOfMass;
	public Transform shipMeshTform;
	
	Vector3 startShipMeshEuler;
	
	protected float boost;
	protected float steer;
	
	protected Transform tform;
	protected Rigidbody rbody;
	
	/// <summary>
	/// Refreshed first in every FixedUpdate. UpdateSail, UpdateSteering and UpdateDrag read it, so
	/// it must be set before they run.
	/// </summary>
	private Vector3 relativeVelocity;
	
	
	protected virtual void Start () {
		tform = transform;
		rbody = rigidbody;
		startShipMeshEuler = shipMeshTform.localEulerAngles;
		// The marker's localPosition is used directly, so it matches only when the marker is a
		// direct child of the ship.
		if (centerOfMass){
			rbody.centerOfMass = centerOfMass.localPosition;
		}
	}
	
	protected virtual void Update () {
		UpdateWaterTrail();
	}
	
	protected virtual void UpdateWaterTrail ()
	{
		if (waterTrail){
			if (rbody.velocity.magnitude > minSpeedToTrailing){
				waterTrail.emit = true;
			} else {
				waterTrail.emit = false;
			}
		}
	}
	
	protected virtual void UpdateRoll ()
	{
		if (boost > 0){
			shipMeshTform.localRotation = Quaternion.Lerp(shipMeshTform.localRotation,
				Quaternion.Euler(startShipMeshEuler.x - backRoll, startShipMeshEuler.y, startShipMeshEuler.z - (sidewayRoll * steer)), Time.deltaTime);
		} else if (boost < 0){
			shipMeshTform.localRotation = Quaternion.Lerp(shipMeshTform.localRotation,
				Quaternion.Euler(startShipMeshEuler.x + forwardRoll, startShipMeshEuler.y, startShipMeshEuler.z - (sidewayRoll * steer)), Time.deltaTime);
		} else {
			shipMeshTform.localRotation = Quaternion.Lerp(shipMeshTform.localRotation,
				Quaternion.Euler(startShipMeshEuler.x, startShipMeshEuler.y, startShipMeshEuler.z - (sidewayRoll * steer)), Time.deltaTime);
		}
		// Also eases the hull's pitch and roll back toward level, keeping only the yaw.
		tform.rotation = Quaternion.Lerp(tform.rotation, Quaternion.Euler(0,tform.eulerAngles.y,0), Time.deltaTime);
	}
	
	protected virtual void FixedUpdate () {
		relativeVelocity = tform.InverseTransformDirection(rbody.velocity);
		UpdateSail();
		UpdateSteering();
		UpdateDrag();
		UpdateRoll();
		ApplyGravity();
	}
	
	protected virtual void UpdateSail ()
	{
		float force = accel * rigidbody.mass * boost * Time.deltaTime;
		float friction = waterFriction * rigidbody.mass * Time.deltaTime;

		// Thrust stops once speed reaches maxSpeed, but the friction below still applies.
		if(rigidbody.velocity.magnitude < maxSpeed)
			rbody.AddForce( tform.forward * force);
		// Friction opposes the velocity and grows with speed. At 5 m/s it is
		// waterFriction*mass*dt*0.5.
		rbody.AddForce(
			-rbody.velocity.normalized * friction * (relativeVelocity.magnitude * 0.1f));
	}
	
	protected virtual void UpdateSteering ()
	{
		// The sign of the forward speed flips the torque, so the same steer turns the other way
		// when the ship moves backwards.
		rbody.AddTorque( Mathf.Sign(relativeVelocity.z) * mobility * steer * tform.up * Time.deltaTime, ForceMode.Acceleration);
	}
	
	protected virtual void UpdateDrag ()
	{
		rbody.AddForce(-tform.right * relativeVelocity.x * dragMult);
	}
	
	protected virtual void ApplyGravity ()
	{
		float newGravity = 0;
		if (tform.position.y < waterLevel){
			// Worked example with waterLevel 0, draft 1 and y -0.5: |0.5/-1| = 0.5, which clamps
			// to 2, giving a lift of twice gravity and a net 1 g upward. Above waterLevel the
			// factor is 0 and only normal gravity acts.
			newGravity = Mathf.Abs((waterLevel - tform.position.y)/(waterLevel - Mathf.Abs(draft)));
			newGravity = Mathf.Clamp(newGravity, 2f, 3f);
		}
		rbody.AddForce(-Physics.gravity * rbody.mass * newGravity);
	}
	
	protected virtual void ApplyGravityPoints ()
	{

	}
}
