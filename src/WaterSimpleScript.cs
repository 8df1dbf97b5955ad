using UnityEngine;

public class WaterSimpleScript : MonoBehaviour {
    Renderer rend;
    public Vector2 offestValue;
    // Use this for initialization
    void Start () {
        rend = renderer;
    }
    
    // Update is called once per frame
    void FixedUpdate () {
        // Added per physics step, so the scroll speed depends on the fixed timestep, not the frame
        // rate.
        rend.material.mainTextureOffset += offestValue;
    }
}
