/*
 * Each valid line sets the axes that Input.GetAxis returns and then advances the engine. Print
 * empties AudioSource.played after each report, so each report lists only the sounds since the
 * previous one.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The host: sizes the screen, builds the level, then reads "VERTICAL HORIZONTAL SECONDS" lines (the
// keyboard axes) and runs 50 frames a second, printing the state every 50 frames.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
Screen.width = 1024;
Screen.height = 640;
Application.isEditor = true;
Level.Build();
int frame = 0;
string line;
while((line = Console.ReadLine()) != null) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	float vertical = 0, horizontal = 0, seconds = 0;
	// A line that cannot be read leaves the axes as the last good line set them.
	if(words.Length != 3 || !float.TryParse(words[0], out vertical) || !float.TryParse(words[1], out horizontal) || !float.TryParse(words[2], out seconds)) {
		Console.WriteLine("cannot read \"" + line + "\": expected VERTICAL HORIZONTAL SECONDS");
		continue;
	}
	Input.axes["Vertical"] = vertical;
	Input.axes["Horizontal"] = horizontal;
	// Seconds become whole frames: 0.5 gives 25, and 0.01 rounds to 0. The frame count carries
	// across lines, so reports fall on every 50th frame overall.
	for(int i = 0; i < Math.Round(seconds * 50); i++) {
		Engine.RunFrame();
		if(++frame % 50 == 0)
			Print();
	}
}

void Print() {
	Vector3 p = Level.Boat.transform.position;
	Console.WriteLine("t={0,5:0.00} pos=({1:0.0}, {2:0.0}) speed={3:0.00} hp={4:0} hud={5} mode={6} volume={7:0.00} sounds={8}",
		Time.timeSinceLevelLoad, p.x, p.z, Level.Ship.rigidbody.velocity.magnitude, Level.Hp, UserInterface.Instance.LeftUpText,
		UserInterface.Instance.Mode, Level.Ship.audio.volume, string.Join(",", AudioSource.played.Select(s => s.clip.name).Distinct()));
	AudioSource.played.Clear();
}
