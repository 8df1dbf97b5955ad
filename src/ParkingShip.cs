/*
 * Tracks the ship's health. Impacts faster than minSpeed cost hp, except impacts with objects
 * tagged "Boarder". The middle bar then shrinks toward its left edge and the right cap follows its
 * end. At zero health the bar hides, the engine sound mutes and the level is lost.
 */
using UnityEngine;

public class ParkingShip : MonoBehaviour {
	public GameObject healthBar;
	public GUITexture middleHealthBar;
	public GUITexture rightHealthBar;
	public GUIText text;
	public GUIText textBG;

	public float maxHp = 100;
	public float speed;
	public float minSpeed = 1;
	public float minDamage = 5;
	public float damageScale = 1;
	private float hp;

	private Vector3 initialHealthScale;
	private Vector3 initialHealthPosition;

	void Start () {
		text.text = Localizator.GetString("Health");
		textBG.text = Localizator.GetString("Health");
		hp = maxHp;

		initialHealthScale = middleHealthBar.transform.localScale;
		initialHealthPosition = middleHealthBar.transform.position;
	}
	
	void Update () {
		// The public speed mirrors the velocity magnitude every frame.
		speed = rigidbody.velocity.magnitude;
	}
	
	void OnCollisionEnter( Collision col ) {
		var colVel = col.relativeVelocity.magnitude;
		if (col.gameObject.tag == "Boarder")
			return;

		if (colVel > minSpeed && hp > 0) {
			// Damage grows with the square of the excess speed. With minSpeed 1, minDamage 5 and
			// damageScale 1, a 4 m/s impact costs 5 + 9 = 14 hp.
			hp -= minDamage + damageScale * (colVel-minSpeed) * (colVel-minSpeed); 
			hp = Mathf.Max(hp, 0);

			// Accurately change health status billboard
			var newScale = initialHealthScale;
			newScale.x = initialHealthScale.x * hp / maxHp;
			middleHealthBar.transform.localScale = newScale;

			var newPos = initialHealthPosition;
			// The bar is positioned by its center, so moving it left by half the lost width keeps
			// its left edge fixed.
			newPos.x -= (initialHealthScale.x - newScale.x)/2;
			middleHealthBar.transform.position = newPos;

			newPos = rightHealthBar.transform.position;
			// Places the right cap so that it touches the middle bar's new right end.
			newPos.x = middleHealthBar.transform.position.x +
					   (middleHealthBar.transform.localScale.x +
					    rightHealthBar.transform.localScale.x)/2;
			rightHealthBar.transform.position = newPos;

			// The ship dies once hp reaches 0. Later hits do nothing.
			if (hp < float.Epsilon)
			{
                healthBar.SetActive(false);
                // Play death sound
                audio.mute = true;
                SoundPlayer.PlaySound("lose", 1);
                NGameMenu.Instance.OnLost();
			}
		}
	}
}
