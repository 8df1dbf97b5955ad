/*
 * Fades a one-pixel black texture, stretched over Interface.FullScreen, toward clear during the
 * first three seconds after a level loads. Each OnGUI call lerps the pixel further, so the fade
 * compounds.
 */
using UnityEngine;

public class FadeIn : MonoBehaviour {
	Texture2D black;
	// Use this for initialization
	void Start () {
		black = new Texture2D(1,1);
		black.SetPixels(new Color[] {Color.black});
		black.Apply();
	}
	
	void OnGUI() {
		if(Time.timeSinceLevelLoad < 3) {
			GUI.DrawTexture(Interface.FullScreen, black, ScaleMode.StretchToFill, true);
			black.SetPixel(0,0, Color.Lerp(black.GetPixel(0,0), Color.clear, Time.timeSinceLevelLoad/2));
			black.Apply();
		}
	}	
}
