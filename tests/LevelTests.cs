/*
 * Tests that drive a simulated host frame by frame through the example level. The constructor
 * rewrites the static Screen, Application and Input values, then calls Interface.Reinit and
 * Level.Build, so each test starts from a rebuilt level. Each test then sets inputs or moves
 * objects directly and calls Engine.RunFrame in loops. Afterwards it checks the Level objects, the
 * scene list, the GUI.drawn draw records and the AudioSource.played log.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the host as the example does: a 1024×640 screen and the example's level.
/// </summary>
public class LevelTests {
	/// <summary>
	/// xUnit makes a fresh instance for each test, so this runs before every test; the tests change
	/// touches, axes, acceleration, the editor flag and the level index, so all of these are reset
	/// before Interface.Reinit and Level.Build run.
	/// </summary>
	public LevelTests() {
		Screen.width = 1024;
		Screen.height = 640;
		Application.isEditor = true;
		Application.platform = RuntimePlatform.LinuxEditor;
		Application.loadedLevel = 0;
		Input.axes.Clear();
		Input.touches = new Touch[0];
		Input.acceleration = Vector3.zero;
		Interface.Reinit();
		Level.Build();
	}

	/// <summary>
	/// Durations are counted in frames rather than seconds; for example, 50 frames of throttle is
	/// the span after which Job1 checks the forward drift.
	/// </summary>
	static void Run(int frames) {
		for(int i = 0; i < frames; i++)
			Engine.RunFrame();
	}

	/// <summary>
	/// Each axis is compared to two decimal places, so the small float error that comes from
	/// rotation math does not fail the test the way exact vector equality would.
	/// </summary>
	static void AssertNear(Vector3 expected, Vector3 actual) {
		Assert.Equal(expected.x, actual.x, 2);
		Assert.Equal(expected.y, actual.y, 2);
		Assert.Equal(expected.z, actual.z, 2);
	}

	/// <summary>
	/// Touch positions are measured from the bottom of the screen while guiY is measured from the
	/// top, so the value is flipped: on the 640-high screen, guiY 630 gives a touch at y 10, and x
	/// 1000 or x 10 picks the right or left side.
	/// </summary>
	static Touch[] TouchAt(float x, float guiY) {
		return new[] { new Touch { position = new Vector2(x, Screen.height - guiY) } };
	}

	[Fact]
	public void Job1_Drive_ThrottleMovesForwardAndRaisesVolume() {
		// Full throttle for 50 frames must move the boat 0.5 to 2 units along z with no sideways
		// drift and set the engine volume to exactly 0.5.
		Input.axes["Vertical"] = 1;
		Run(50);
		Assert.InRange(Level.Boat.transform.position.z, 0.5f, 2);
		Assert.Equal(0, Level.Boat.transform.position.x, 3);
		Assert.Equal(0.5f, Level.Ship.audio.volume, 3);
	}

	[Fact]
	public void Job1_Drive_SteeringFlipsInReverse() {
		// When reversing with right steer, the yaw wraps into 180 to 359, which is a negative
		// turn, so the steering direction is opposite to forward driving.
		Input.axes["Vertical"] = -1;
		Input.axes["Horizontal"] = 1;
		Run(100);
		Assert.InRange(Level.Boat.transform.eulerAngles.y, 180, 359);
	}

	[Fact]
	public void Job1_Drive_SideDragLeavesATurnedBoatOnCourse() {
		// The boat is rotated to face +x and already moving along +x; after 50 frames z must still
		// be 0, so the drag on sideways velocity must not bend its path.
		Level.Boat.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
		Level.Ship.rigidbody.velocity = new Vector3(5, 0, 0);
		Run(50);
		Assert.Equal(0, Level.Boat.transform.position.z, 3);
	}

	[Fact]
	public void Job1_Drive_DeviceTiltAndTouches() {
		// On a device, steering comes from tilt: 0.09 leaves the yaw at exactly 0, while 0.5 turns
		// the boat. A touch at the bottom right sets Boost to 1 and draws the accelerator texture,
		// and one at the bottom left sets it to -1. Once canControl is false, touches are ignored:
		// Boost keeps -1 and the texture is no longer drawn.
		Application.isEditor = false;
		Input.acceleration = new Vector3(0.09f, 0, 0);
		Run(25);
		Assert.Equal(0, Level.Boat.transform.eulerAngles.y);
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Run(25);
		Assert.InRange(Level.Boat.transform.eulerAngles.y, 0.1f, 90);
		Input.touches = TouchAt(1000, 630);
		Run(1);
		Assert.Equal(1, Level.Ship.Boost);
		Assert.Contains(GUI.drawn, d => d.texture == Level.Ship.accelTexture);
		Input.touches = TouchAt(10, 630);
		Run(1);
		Assert.Equal(-1, Level.Ship.Boost);
		Level.Ship.canControl = false;
		Input.touches = TouchAt(1000, 630);
		Run(1);
		Assert.Equal(-1, Level.Ship.Boost);
		Assert.DoesNotContain(GUI.drawn, d => d.texture == Level.Ship.accelTexture);
	}

	[Fact]
	public void Job2_Rowing_SpeedReverseAndIdle() {
		// One frame at half throttle sets the pull speed to 0.75. Reverse gives -1, and after four
		// frames the clip time is near its end (0.9 to 1). Sixty idle frames bring both speed and
		// time back to 0.
		AnimationState pull = Level.Boat.GetComponent<Animation>()["pull"];
		Input.axes["Vertical"] = 0.5f;
		Run(1);
		Assert.Equal(0.75f, pull.speed);
		Input.axes["Vertical"] = -1;
		Run(4);
		Assert.Equal(-1, pull.speed);
		Assert.InRange(pull.time, 0.9f, 1);
		Input.axes["Vertical"] = 0;
		Run(60);
		Assert.Equal(0, pull.speed);
		Assert.Equal(0, pull.time);
	}

	[Fact]
	public void Job3_Spray_RampsAndClamps() {
		ParticleSystem spray = Level.Boat.GetComponent<ParticleSystem>();
		// Throttle ramps the emission up to 500 after 50 frames and to the 2000 cap after 250
		// frames; 250 idle frames bring it back to 0.
		Input.axes["Vertical"] = 1;
		Run(50);
		Assert.Equal(500, spray.emissionRate, 1);
		Run(200);
		Assert.Equal(2000, spray.emissionRate);
		Input.axes["Vertical"] = 0;
		Run(250);
		Assert.Equal(0, spray.emissionRate);
	}

	[Fact]
	public void Job4_Collect_CountsExplodesAndWins() {
		// Putting the boat on a coin collects it within one frame: the counter shows 1/3, one
		// Explosion clone appears at the coin and the coin leaves the scene. The loop checks the
		// mode is still Game before each later coin, so Win can only come from the last one. The
		// explosion is still there after 40 more frames and gone by 60.
		GameObject coin = Level.Coins[0];
		Level.Boat.transform.position = coin.transform.position;
		Run(1);
		Assert.Equal("1/3", UserInterface.Instance.LeftUpText);
		GameObject explosion = Engine.scene.Single(g => g.name == "Explosion(Clone)");
		Assert.Equal(coin.transform.position, explosion.transform.position);
		Assert.DoesNotContain(coin, Engine.scene);
		foreach(GameObject other in Level.Coins.Skip(1)) {
			Assert.Equal(InterfaceMode.Game, UserInterface.Instance.Mode);
			Level.Boat.transform.position = other.transform.position;
			Run(1);
		}
		Assert.Equal(InterfaceMode.Win, UserInterface.Instance.Mode);
		Run(40);
		Assert.Contains(explosion, Engine.scene);
		Run(20);
		Assert.DoesNotContain(explosion, Engine.scene);
	}

	/// <summary>
	/// The first frame places the boat 5 units short of the rock so that it starts outside; then it
	/// jumps onto the rock with the given z speed, so the next frame registers a contact at that
	/// speed.
	/// </summary>
	static void Hit(float speed) {
		Level.Boat.transform.position = Level.Rock.transform.position - new Vector3(0, 0, 5);
		Run(1);
		Level.Boat.transform.position = Level.Rock.transform.position;
		Level.Ship.rigidbody.velocity = new Vector3(0, 0, speed);
		Run(1);
	}

	[Fact]
	public void Job5_Hull_DamageShrinksBarAndLoses() {
		// A hit at speed 3 leaves 91 hp; the bar shrinks with its left edge fixed, and the cap
		// stays flush against its right end. Neither the 0.9 hit nor the hit on the Boarder-tagged
		// rock takes hp below 91. A hit at speed 12 drops hp to 0, hides the bar, mutes the
		// engine, plays only the lose clip and switches to Lose.
		Run(1);
		Assert.Equal("Health", Level.Hull.text.text);
		Transform bar = Level.Hull.middleHealthBar.transform, cap = Level.Hull.rightHealthBar.transform;
		float left = bar.position.x - bar.localScale.x / 2;
		Hit(3);
		Assert.Equal(91, Level.Hp, 0);
		Assert.Equal(left, bar.position.x - bar.localScale.x / 2, 4);
		Assert.Equal(bar.position.x + (bar.localScale.x + cap.localScale.x) / 2, cap.position.x, 4);
		Hit(0.9f);
		Level.Rock.tag = "Boarder";
		Hit(10);
		Assert.Equal(91, Level.Hp, 0);
		Assert.True(Level.Hull.healthBar.activeSelf);
		Level.Rock.tag = "Untagged";
		Hit(12);
		Assert.Equal(0, Level.Hp);
		Assert.False(Level.Hull.healthBar.activeSelf);
		Assert.True(Level.Ship.audio.mute);
		Assert.Equal("lose", AudioSource.played.Single().clip.name);
		Assert.Equal(InterfaceMode.Lose, UserInterface.Instance.Mode);
	}

	[Fact]
	public void Job6_Dock_SlowInBothTriggersWins() {
		// First the boat sits past the front trigger, at 0.75 of the front-to-back distance beyond
		// it. Between the triggers, moving at speed 2 leaves the game running and silent; stopped,
		// it wins within six frames, plays only the win clip, mutes the engine and freezes time.
		Vector3 front = Level.Dock[0].transform.position, back = Level.Dock[1].transform.position;
		Level.Boat.transform.position = front + (front - back) * 0.75f;
		Run(5);
		Level.Boat.transform.position = (front + back) / 2;
		Level.Ship.rigidbody.velocity = new Vector3(0, 0, 2);
		Run(1);
		Assert.Equal(InterfaceMode.Game, UserInterface.Instance.Mode);
		Assert.Empty(AudioSource.played);
		Level.Ship.rigidbody.velocity = Vector3.zero;
		Run(1);
		Run(5);
		Assert.Equal(InterfaceMode.Win, UserInterface.Instance.Mode);
		Assert.Equal("win", AudioSource.played.Single().clip.name);
		Assert.True(Level.Ship.audio.mute);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Job7_Hud_DrawsCountAndEndWord() {
		// The pickup count is drawn full-screen and anchored upper-left; the end word appears
		// centred only after OnLost or OnWon, and a later OnWon replaces it.
		Run(1);
		Assert.Contains(GUI.drawn, d => d.text == "0/3" && d.rect.Equals(Interface.FullScreen) && d.style.alignment == TextAnchor.UpperLeft);
		Assert.DoesNotContain(GUI.drawn, d => d.text == "You lose!");
		NGameMenu.Instance.OnLost();
		Run(1);
		Assert.Contains(GUI.drawn, d => d.text == "You lose!" && d.rect.Equals(Interface.FullScreen) && d.style.alignment == TextAnchor.MiddleCenter);
		NGameMenu.Instance.OnWon();
		Run(1);
		Assert.Contains(GUI.drawn, d => d.text == "You win!");
	}

	[Fact]
	public void Job8_Arrow_HidesNearFacesTargetAndBobs() {
		// The arrow starts visible and facing Dock[0] from its starting point. After 75 frames its
		// height is exactly 1, and moving the dock to (0,0,10) hides it on the next frame.
		Renderer arrow = Level.Arrow.GetComponent<Renderer>();
		Vector3 from = Level.Arrow.transform.position;
		Run(1);
		Assert.True(arrow.enabled);
		AssertNear((Level.Dock[0].transform.position - from).normalized, Level.Arrow.transform.forward);
		Run(74);
		Assert.Equal(5 - 4, Level.Arrow.transform.position.y, 3);
		Level.Dock[0].transform.position = new Vector3(0, 0, 10);
		Run(1);
		Assert.False(arrow.enabled);
	}

	[Fact]
	public void Job9_Scenery_RotatesAndScrolls() {
		// With the orbit stopped, the rotator turns the buoy 90 degrees in place. In bounds-centre
		// mode it pivots around (-4,0,20) and ends at (-4,0,21). With only the orbit at speed 90,
		// the buoy moves from (-5,0,20) to (-23,0,71). The water offset reaches 1.5 over these 150
		// frames and stays there while timeScale is 0.
		Transform buoy = Level.Buoy.transform;
		RotateAroundScript around = Level.Buoy.GetComponent<RotateAroundScript>();
		around.Speed = 0;
		Run(50);
		AssertNear(new Vector3(-5, 0, 20), buoy.position);
		Assert.Equal(90, buoy.eulerAngles.y, 1);
		Level.Buoy.GetComponent<RotatorScript>().BoundsCenterMode = true;
		Level.Buoy.AddComponent<Renderer>().bounds.center = new Vector3(-4, 0, 20);
		Run(50);
		AssertNear(new Vector3(-4, 0, 21), buoy.position);
		Level.Buoy.GetComponent<RotatorScript>().Speed = 0;
		buoy.position = new Vector3(-5, 0, 20);
		around.Speed = 90;
		Run(50);
		AssertNear(new Vector3(-23, 0, 71), buoy.position);
		Material water = Engine.scene.Single(g => g.name == "Water").GetComponent<Renderer>().material;
		Assert.Equal(1.5f, water.mainTextureOffset.x, 3);
		Time.timeScale = 0;
		Run(10);
		Assert.Equal(1.5f, water.mainTextureOffset.x, 3);
	}

	[Fact]
	public void Job10_Fade_ClearsBy2sAndStopsAt3s() {
		Run(1);
		// The only full-screen textured draw is the fade overlay. Its alpha is near 1 on the first
		// frame and near 0 after 101 frames, and it stops being drawn by 151.
		Texture2D black = (Texture2D)GUI.drawn.Single(d => d.texture != null && d.rect.Equals(Interface.FullScreen)).texture;
		Assert.InRange(black.GetPixel(0, 0).a, 0.9f, 1);
		Run(100);
		Assert.InRange(black.GetPixel(0, 0).a, 0, 0.01f);
		Run(50);
		Assert.DoesNotContain(GUI.drawn, d => d.texture == black);
	}

	[Fact]
	public void Job11_Arc_CurveAndPreview() {
		Application.loadedLevel = 5;
		Run(1);
		Vector3 target = Level.Rock.transform.position;
		// The curve runs from the origin to the rock, with b at the midpoint raised by half the
		// distance; for example, a rock at (0,0,10) gives b = (0,5,5).
		AssertNear(Vector3.zero, Level.Spline.curve.GetPoint(0));
		AssertNear(target, Level.Spline.curve.GetPoint(1));
		AssertNear(target / 2 + Vector3.up * target.magnitude / 2, Level.Spline.curve.b);
		Level.Spline.ShowPreview();
		Level.Rock.transform.position += new Vector3(1, 0, 0);
		// The preview follows the moved rock: sphere 20 of 40 sits at t = 0.5, and hiding the
		// preview parks every sphere at x = -9999.
		Run(1);
		GameObject[] spheres = Engine.scene.Where(g => g.name == "Sphere(Clone)").ToArray();
		Assert.Equal(40, spheres.Length);
		AssertNear(Level.Spline.curve.GetPoint(0.5f), spheres[20].transform.position);
		Level.Spline.HidePreview();
		Assert.All(spheres, s => Assert.Equal(-9999, s.transform.position.x));
		Application.loadedLevel = 0;
		SplineMove arc = Level.Spline.gameObject.AddComponent<SplineMove>();
		arc.target = Level.Rock.transform;
		arc.spherePrefab = Level.Spline.spherePrefab;
		arc.SpheresCount = 25;
		Run(1);
		arc.ShowPreview();
		Level.Rock.transform.position += new Vector3(1, 0, 0);
		Run(1);
		// The second arc's 25 spheres are listed after the first 40, and its last sphere sits at t
		// = 24/25.
		spheres = Engine.scene.Where(g => g.name == "Sphere(Clone)").Skip(40).ToArray();
		AssertNear(arc.curve.GetPoint(24 / 25f), spheres[24].transform.position);
	}

	[Fact]
	public void Job12_Random_PicksInRangeAndNullOutside() {
		int[] items = { 1, 2, 3 };
		for(int i = 0; i < 30; i++) {
			// Rnd must return a member of the sequence it is called on, including a filtered one.
			Assert.Contains(items.Rnd(), items);
			Assert.InRange(items.Where(x => x > 1).Rnd(), 2, 3);
		}
		Assert.Same(Level.Rock, new RandomFactory { Objects = new[] { Level.Rock } }.GetRandom());
		// On a one-object factory, Get(1) is past the end and gives null; an empty factory's
		// GetRandom also gives null.
		Assert.Null(new RandomFactory { Objects = new[] { Level.Rock } }.Get(1));
		Assert.Null(new RandomFactory { Objects = new GameObject[0] }.GetRandom());
	}

	[Fact]
	public void Job18_Sounds_PlaysTheNamedClip() {
		SoundPlayer.PlaySound("win", 1);
		// A known name logs one playback at the requested volume, while an unknown name logs
		// nothing.
		SoundPlayer.PlaySound("missing", 1);
		Assert.Equal(("win", 1f), (AudioSource.played.Single().clip.name, AudioSource.played[0].volume));
	}
}
