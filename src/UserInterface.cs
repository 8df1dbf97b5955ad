using UnityEngine;

/// <summary>
/// The HUD: LeftUpText at the top left, and the Win or Lose word centred once the game ends.
/// </summary>
public class UserInterface : MonoBehaviour {
	public static UserInterface Instance;
	public string LeftUpText;
	public InterfaceMode Mode;

	void Awake () {
		Instance = this;
	}

	void OnGUI () {
		Interface.ShadowLabel(Interface.FullScreen, LeftUpText, TextAnchor.UpperLeft);
		if(Mode == InterfaceMode.Win || Mode == InterfaceMode.Lose)
			Interface.ShadowLabel(Interface.FullScreen, Localizator.GetString(Mode.ToString()));
	}
}
