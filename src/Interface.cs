/*
 * Holds screen-derived GUI layout, text styles and interface textures, and offers drawing helpers.
 * The static constructor runs Init on first use. Init reads a banner flag from a text resource,
 * sizes buttons from the shorter screen side, reserves a strip at the bottom for the banner and
 * shrinks FullScreen to match. It then builds the styles and loads the textures. Setting FontColor
 * or ShadowColor rebuilds the styles, and Reinit repeats the whole setup against the current
 * screen size.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public static class Interface {
	public static bool Inited = false; 
	/// <summary>
	/// Maps asset name to texture. LoadResources fills it, and GetTexture and GetTextures read it.
	/// </summary>
	private static Dictionary<string, Texture2D> textures = null;
	public static bool BannerShow = false;
	public static bool UseAccelerometer = false;
	private static float _defaultButtonSizeX;
	private static float _defaultButtonSizeY;
	private static float _bannerSizeX;
	private static float _bannerSizeY;
	/// <summary>
	/// Set only when the banner is shown. Init does not reset it when the banner is off.
	/// </summary>
	private static Rect _bannerRect = new Rect(0, 0, 0, 0);
	private static Rect fullScreen;
	public static float defaultButtonSizeX {
		get {return _defaultButtonSizeX;}
	}
	
	public static float defaultButtonSizeY {
		get {return _defaultButtonSizeY;}
	}
	
	public static float bannerSizeX {
		get {return _bannerSizeX;}
	}
	
	public static float bannerSizeY {
		get {return _bannerSizeY;}
	}
	
	public static Rect bannerRect {
		get {return _bannerRect;}
	}
	
	public static Rect FullScreen
	{
		get{return fullScreen;}
	}
	
	public static string BundleID;
	/// <summary>
	/// Shadow offset as a fraction of screen size. On a 1000-pixel-wide screen, 0.003 moves the
	/// shadow 3 pixels right.
	/// </summary>
	public static float ShadowShift = 0.003f;
	public static GUIStyle					defaultStyle;
	public static GUIStyle					TextStyle;
	public static GUIStyle					ShadowTextStyle;
	
	private static Color fontColor = Color.white;
	private static Color shadowColor = Color.black;
		
	/// <summary>
	/// Assigning either color rebuilds all three styles and replaces the GUIStyle objects in the
	/// public fields. Code that still holds the old styles keeps the old color.
	/// </summary>
	public static Color FontColor
	{
		get {
			return fontColor;
		}
		set {
			fontColor = value;
			InitStyles();
		}		
	}
	
	public static Color ShadowColor
	{
		get {
			return shadowColor;
		}
		set {
			shadowColor = value;
			InitStyles();
		}		
	}
	
	/// <summary>
	/// Font size equals the shorter screen side divided by this value, so 640 / 12 gives 53. A
	/// change takes effect only on the next InitStyles.
	/// </summary>
	public static float FontCoeff = 12;
	
	/// <summary>
	/// A non-empty name loads Resources/Fonts/&lt;name&gt; and takes priority over the Korean font.
	/// </summary>
	public static string UserFontName = string.Empty;
	
	public static string KoreanFontName = "font";
	
	/// <summary>
	/// Runs on first access to Interface, so sizes come from the screen dimensions at that moment.
	/// </summary>
	static Interface() {
		Init();
	}
	
	private static void Init() {
		Inited = true;
		BannerShow = GetBannerFromFile();
		// A 480x800 screen gives buttons of 60x60 and a banner height of 480*50/320 = 75. With the
		// banner shown, FullScreen becomes 480x725 and the banner occupies y 725..800.
		float maxButtonSize = Mathf.Min(Screen.width, Screen.height);
		_defaultButtonSizeX = maxButtonSize / 8;
		_defaultButtonSizeY = maxButtonSize / 8;
		
		if(BannerShow) {
			_bannerSizeX = Screen.width;
			_bannerSizeY = maxButtonSize*50/320;
			_bannerRect = new Rect(0, Screen.height - _bannerSizeY, _bannerSizeX, _bannerSizeY);
			
			fullScreen = new Rect(0, 0, Screen.width, Screen.height - _bannerSizeY);
		} else {
			fullScreen = new Rect(0, 0, Screen.width, Screen.height);
		}
		
		InitStyles();
		// The dictionary must be replaced before LoadResources, because Add throws on a duplicate
		// name when Reinit runs again.
		textures = new Dictionary<string, Texture2D>();	
		LoadResources();
	}
	
	private static void InitStyles() {
		float maxButtonSize = Mathf.Min(Screen.width, Screen.height);
		defaultStyle = new GUIStyle();
		TextStyle = new GUIStyle();
		TextStyle.normal.textColor = FontColor;
		TextStyle.fontStyle = FontStyle.Bold;
		TextStyle.alignment = TextAnchor.MiddleCenter;
		TextStyle.fontSize = (int)(maxButtonSize/FontCoeff);
		
		ShadowTextStyle = new GUIStyle();
		ShadowTextStyle.fontStyle = FontStyle.Bold;
		ShadowTextStyle.alignment = TextAnchor.MiddleCenter;
		ShadowTextStyle.fontSize = (int)(maxButtonSize/FontCoeff);
		ShadowTextStyle.normal.textColor = ShadowColor;
		
		// If the named font fails to load, the styles keep the default font and the Korean branch
		// is not tried.
		if (UserFontName != string.Empty)
		{		
			Font font = Resources.Load("Fonts/"+UserFontName) as Font;
			if(font != null)
			{
				TextStyle.font = font;
				ShadowTextStyle.font = font;
				defaultStyle.font = font;
			}
		}
		else if (Localizator.defaultLanguage == SystemLanguage.Korean)
		{
			Font font = Resources.Load("Fonts/"+KoreanFontName) as Font;
			if(font != null)
			{
				TextStyle.font = font;
				ShadowTextStyle.font = font;
				defaultStyle.font = font;
			}			
		}
	}
	
	private static bool GetBannerFromFile() {
		
		try {
			// A missing "banner" asset or text that is not a boolean ends in the catch, which
			// turns the banner off.
			TextAsset ta = (TextAsset)Resources.Load("banner");
			return bool.Parse (ta.text);
		}
        catch {
            Debug.LogError("Banner file not found");
            return false;
        }
    }
	
	/// <summary>
	/// On failure BundleID keeps its previous value.
	/// </summary>
	private static void SetBundleFromFile() {
		try {
			TextAsset ta = (TextAsset)Resources.Load("bundle");
			BundleID = ta.text;
		}
        catch {
            Debug.Log("Can't read bundle id!");
		}
	}
	
	/// <summary>
	/// Recomputes sizes, styles and textures from the current screen size.
	/// </summary>
	public static void Reinit() {
		Init();
	}
	
	static void LoadResources() {
		UnityEngine.Object[] loadedButtons = Resources.LoadAll("Images/Interface/UI");
		// The foreach casts every loaded object to Texture2D, so the folder must hold only
		// textures, each with a unique name.
		foreach(Texture2D button in loadedButtons) {
			textures.Add(button.name, button);
		}
	}
	
	/// <summary>
	/// Scans all keys in dictionary order and returns an empty array when nothing matches. An empty
	/// prefix matches every texture.
	/// </summary>
	public static Texture2D[] GetTextures(string firstLetters) {
		List<Texture2D> ret = new List<Texture2D> ();
		foreach(string key in textures.Keys) {
			if(key.StartsWith(firstLetters)) {
				ret.Add(textures[key]);
			}
		}
		return ret.ToArray();
	}
	
	public static Texture2D GetTexture(string name) {
		// An unknown name throws KeyNotFoundException.
		return textures[name];
	}
	
	public static bool IsClosable() {
		// Returns false only when running on the iPhone player.
		return Application.platform != RuntimePlatform.IPhonePlayer;
	}
	
	public static void LoadControlsSettings() {
        // The default of 1 turns the accelerometer on when no preference is stored.
        if (PlayerPrefs.GetInt("UseAccelerometer", 1) == 0)
            UseAccelerometer = false;
		else
            UseAccelerometer = true;

	}

	static Rect GetShadowRect(Rect rect) {
		return new Rect(rect.x + ShadowShift*Screen.width, 
						rect.y + ShadowShift*Screen.height, 
						rect.width, 
						rect.height
						);
	}

	/// <summary>
	/// The shadow is drawn first so the main text paints over it. This overload copies both styles
	/// instead of changing the shared ones.
	/// </summary>
	public static void ShadowLabel(Rect rect, string text, TextAnchor anchor) {
		GUI.Label(GetShadowRect(rect), text, new GUIStyle(ShadowTextStyle) {alignment = anchor});
		GUI.Label(rect, text, new GUIStyle(TextStyle) {alignment = anchor});
	}

	public static void ShadowLabel(Rect rect, string text) {
        GUI.Label(GetShadowRect(rect), text, ShadowTextStyle);
        GUI.Label(rect, text, TextStyle);
    }

	public static void ShadowLabel(Rect rect, string text, GUIStyle style, GUIStyle shadow_style) {
		GUI.Label(GetShadowRect(rect), text, shadow_style);
		GUI.Label(rect, text, style);
	}

	/// <summary>
	/// Draws a left cap 1.5 button-widths wide, the center part, a right cap rightWidth wide and
	/// the label, then places an invisible button over them. The hit area reaches 1.5 button-widths
	/// past the center on each side, whatever rightWidth is.
	/// </summary>
	public static bool DrawPartedButton(Rect centerRect, Texture2D leftPart, Texture2D rightPart, Texture2D centerPart, string text, float rightWidth) {

		// left button
		GUI.DrawTexture(new Rect(centerRect.x - defaultButtonSizeX*1.5f, centerRect.y, defaultButtonSizeX*1.5f, centerRect.height), leftPart);

		// Right button
		GUI.DrawTexture(new Rect(centerRect.x + centerRect.width, centerRect.y, rightWidth, centerRect.height), rightPart);
		
		// center button
		GUI.DrawTexture(centerRect, centerPart);

		// Text
		ShadowLabel(centerRect, text);

		// Bigger pressable button
		Rect pressbutton = new Rect(centerRect.x - defaultButtonSizeX*1.5f, centerRect.y, 
		                            centerRect.width +  defaultButtonSizeX*3, centerRect.height);
		 // defaultStyle has no background, so only the textures drawn above show.
		 return GUI.Button(pressbutton, string.Empty, defaultStyle);
	}

	public static bool RepeatButton(Rect rect, Texture2D texture) {
		if(GUI.RepeatButton(rect, texture, defaultStyle))
			return true;
		// Touches catch held presses that GUI.RepeatButton misses. Touch y is bottom-up, so the
		// rect is flipped against the screen's height.
		foreach(var t in Input.touches) {
			if(t.position.x >= rect.x)
			if(t.position.x <= rect.x + rect.width)
			if(t.position.y >= Screen.height - rect.y - rect.height)
			if(t.position.y <= Screen.height - rect.y)
				return true;
		}
		return false;
	}

    public static bool Button(Rect rect, Texture2D texture, bool onEnd = true)
	{
		return GUI.Button(rect, texture, defaultStyle);
	}
}
