/*
 * Switches the HUD's Mode to Win or Lose, so UserInterface.Instance must already be awake.
 */
using UnityEngine;

public class NGameMenu : MonoBehaviour {
	public static NGameMenu Instance;

	void Awake () {
		Instance = this;
	}

	public void OnWon () {
		UserInterface.Instance.Mode = InterfaceMode.Win;
	}

	public void OnLost () {
		UserInterface.Instance.Mode = InterfaceMode.Lose;
	}
}
