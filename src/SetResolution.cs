/*
 * Switches the display to 1024 by 960 in windowed mode when the scene starts.
 */
using UnityEngine;

public class SetResolution : MonoBehaviour
{
    void Start(){
        Screen.SetResolution(1024, 960, false);
    }
}
