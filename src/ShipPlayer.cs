/*
 * Player-controlled ship. In the editor, boost and steer come from the Vertical and Horizontal
 * axes. On a device, steer comes from accelerometer tilt and boost from touching the brake or
 * accelerate area in the bottom corners of the screen. Engine volume fades in while boosting and
 * out while idle.
 */
using System;
using UnityEngine;

public class ShipPlayer : ShipEngine {

	public Texture				accelTexture;
	public Texture				brakeTexture;
	public GUIStyle				buttonStyle;

	private Rect				brakeRect;
	private Rect				accelRect;
	public float				soundInertia = 0.5f;
	public bool					canControl = true;

	public float				Boost {get{return boost;}}
	void Awake() {
		// Starting at 0 lets the engine sound fade in.
		audio.volume = 0;
	}

	public void MuteSound(bool doMute) {
		audio.mute = doMute;
	}
	
	protected override void Start ()
	{
		base.Start();
		InitGUI();
	}

	protected override void Update ()
	{
		base.Update();
		RecieveInputs();
		UpdateSound();
	}

	void UpdateSound() {
		if (Mathf.Abs(boost) > float.Epsilon)
			audio.volume += soundInertia * Time.deltaTime;
		else
			audio.volume -= soundInertia * Time.deltaTime;
		
		audio.volume = Mathf.Clamp(audio.volume, 0, 1);
	}
	
	void RecieveInputs ()
	{
		// With canControl false, boost and steer keep their last values.
		if(!canControl)
			return;
		if(UnityEngine.Application.isEditor) {
			boost = Input.GetAxis("Vertical");
			steer = Input.GetAxis("Horizontal");
		}
		else {
			steer = Input.acceleration.x;
			// Tilt below 0.1 in either direction counts as none, so small shakes do not steer.
			if(Mathf.Abs(steer) < 0.1f)
				steer = 0;
			boost = 0;
			if(Input.touchCount > 0) {
				// Touch y counts from the bottom and GUI rects count from the top, so y is
				// flipped. Only the first touch is checked.
				var pos = new Vector2(Input.touches[0].position.x, Screen.height - Input.touches[0].position.y); 
				if(accelRect.Contains(pos))
					boost = 1;
				else if(brakeRect.Contains(pos))
					boost = -1;
			}
		}
	}

	protected virtual void InitGUI() {
		float width  = Interface.FullScreen.width;
		float height = Interface.FullScreen.height;
		// Each area covers 30% of the FullScreen width and height in a bottom corner.
		brakeRect = new Rect(0, height*0.7f, width*0.3f, height*0.3f);
		accelRect = new Rect(width*0.7f, height*0.7f, width*0.3f, height*0.3f);
	}

	void OnGUI() {
		if(!canControl)
			return;
		// The return values are ignored. These buttons are only drawn, and presses are read from
		// touches in RecieveInputs.
		GUI.Button(brakeRect, brakeTexture, buttonStyle);
		GUI.Button(accelRect, accelTexture, buttonStyle);
	}
}
