/*
 * Adds offestValue to the main texture offset every physics step, so speed is per fixed step.
 */
using UnityEngine;

public class WaterSimpleScript : MonoBehaviour {

    Renderer rend;

    public Vector2 offestValue;                 

    // Use this for initialization
    void Start()
    {
        rend = renderer;      
    }

    void FixedUpdate()
    {
        rend.material.mainTextureOffset = rend.material.mainTextureOffset + offestValue;        
    }
}
