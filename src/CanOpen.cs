/*
 * When Open is called, plays a door sound and swaps a door's child tiles. It hides every direct
 * child named "Tile_WALL", shows every child named "Tile_NONE", and turns on any "WeaponsDisabler"
 * object nested under those floor tiles.
 */
using UnityEngine;

public class CanOpen : MonoBehaviour {
    AudioClip open_door_sound;

    private void Start() {
        // The clip is loaded in Start, so a call to Open before Start has run would play a clip
        // that is not yet set.
        open_door_sound = Resources.Load<AudioClip>("Zelda/audio/DoorClose");
    }
    // Replace the wall tiles with the floor tiles
    public void Open(){
        AudioSource.PlayClipAtPoint(open_door_sound, Camera.main.transform.position);
        // Iterating a Transform visits only direct children; the WeaponsDisabler search below goes
        // one level deeper.
        foreach (Transform tile in transform){
            if (tile.name == "Tile_WALL"){
                tile.gameObject.SetActive(false);
            }else if (tile.name == "Tile_NONE"){
                tile.gameObject.SetActive(true);
                foreach(Transform disabler in tile.transform){
                    if (disabler.name == "WeaponsDisabler"){
                        disabler.gameObject.SetActive(true);
                    }
                }
            }
        }
    }
}
