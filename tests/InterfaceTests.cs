/*
 * Exercises Interface's layout, textures, settings and GUI helpers, and Localizator's strings,
 * against the stub engine and the Resources folder beside the test binary. xUnit builds a new
 * instance for each test, so the constructor resets the shared statics (screen size, touches and
 * recorded drawing) and calls Interface.Reinit. PlayerPrefs values and files written here are not
 * reset, so they carry over within a run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class InterfaceTests {
	public InterfaceTests() {
		Screen.width = 1024;
		Screen.height = 640;
		Input.touches = new Touch[0];
		GUI.drawn.Clear();
		Interface.Reinit();
	}

	[Fact]
	public void Job13_Layout_ButtonSizeScreenAndStyles() {
		Assert.Equal(80, Interface.defaultButtonSizeX);
		Assert.False(Interface.BannerShow);
		Assert.Equal(new Rect(0, 0, 1024, 640), Interface.FullScreen);
		// This is integer division: 640 / 12 is 53.
		Assert.Equal(640 / 12, Interface.TextStyle.fontSize);
		Interface.FontColor = Color.black;
		Assert.Equal(Color.black, Interface.TextStyle.normal.textColor);
		Interface.FontColor = Color.white;
		Interface.UserFontName = "missing";
		Interface.Reinit();
		Interface.UserFontName = string.Empty;
		// A font name with no matching asset leaves the font null. The name is cleared so that
		// later Reinit calls load no font.
		Assert.Null(Interface.TextStyle.font);
	}

	[Fact]
	public void Job14_Art_TexturesByPrefixAndName() {
		Assert.Equal(new[] { "accel" }, Interface.GetTextures("a").Select(t => t.name));
		Assert.Equal("brake", Interface.GetTexture("brake").name);
		Assert.Throws<KeyNotFoundException>(() => Interface.GetTexture("none"));
	}

	[Fact]
	public void Job15_Settings_AccelerometerAndPlatform() {
		Interface.LoadControlsSettings();
		Assert.True(Interface.UseAccelerometer);
		// This setting stays in PlayerPrefs for the rest of the run.
		PlayerPrefs.SetInt("UseAccelerometer", 0);
		Interface.LoadControlsSettings();
		Assert.False(Interface.UseAccelerometer);
		Application.platform = RuntimePlatform.IPhonePlayer;
		Assert.False(Interface.IsClosable());
		Application.platform = RuntimePlatform.LinuxEditor;
		Assert.True(Interface.IsClosable());
	}

	[Fact]
	public void Job16_Gui_PartedRepeatAndShadowLabels() {
		Rect center = new Rect(400, 300, 100, 50);
		Texture2D art = Interface.GetTexture("accel");
		// The touch sits at x 281, one pixel inside 1.5 button widths (120) left of the centre's
		// left edge. After flipping, 640 - 320 gives GUI y 320, which lies within the centre's
		// rows 300 to 350.
		Input.touches = new[] { new Touch { position = new Vector2(400 - 1.5f * 80 + 1, 640 - 320) } };
		Assert.True(Interface.DrawPartedButton(center, art, art, art, "Go", 10));
		// The three parts are each drawn with the art, and the label goes on the centre rect.
		Assert.Equal(3, GUI.drawn.Count(d => d.texture == art));
		Assert.Contains(GUI.drawn, d => d.text == "Go" && d.rect.Equals(center));
		// At x 281 the touch misses the centre, which spans 400 to 500; moved to x 450 it hits.
		Assert.False(Interface.RepeatButton(center, art));
		Input.touches[0].position.x = 450;
		Assert.True(Interface.RepeatButton(center, art));
		string banner = Path.Combine(AppContext.BaseDirectory, "Resources", "banner.txt");
		File.WriteAllText(banner, "true");
		Interface.Reinit();
		File.WriteAllText(banner, "false");
		// The banner flag is read at Reinit, so rewriting the file to false afterwards leaves it
		// true now. The file still says false for later runs.
		Assert.True(Interface.BannerShow);
		Assert.True(Interface.RepeatButton(center, art));
		GUI.drawn.Clear();
		Interface.ShadowLabel(center, "a");
		Interface.ShadowLabel(center, "b", TextAnchor.UpperLeft);
		Interface.ShadowLabel(center, "c", Interface.TextStyle, Interface.ShadowTextStyle);
		for(int i = 0; i < 6; i += 2) {
			// Each ShadowLabel first draws a shadow offset by 0.003 of the screen (3.072 and
			// 1.92), then the text on the rect itself.
			Assert.Equal(new Rect(400 + 0.003f * 1024, 300 + 0.003f * 640, 100, 50), GUI.drawn[i].rect);
			Assert.Equal(Interface.ShadowColor, GUI.drawn[i].style.normal.textColor);
			Assert.Equal(center, GUI.drawn[i + 1].rect);
		}
		// drawn[3] is the text of the second call, which carries the anchor passed to it.
		Assert.Equal(TextAnchor.UpperLeft, GUI.drawn[3].style.alignment);
	}

	[Fact]
	public void Job17_Strings_FromFileOrTheKey() {
		Assert.Equal("You win!", Localizator.GetString("Win"));
		// A key the file lacks comes back unchanged.
		Assert.Equal("Unknown", Localizator.GetString("Unknown"));
	}
}
