using UnityEngine;

public class PauseUnpauseRoom : MonoBehaviour
{
    private Room room;
    
    private void Start() {
        // Searches for Room starting at the parent and moving upward.
        room = transform.parent.gameObject.GetComponentInParent<Room>();
        Debug.Log(room);
    }

    /// <summary>
    /// Toggles rather than sets, so each exit flips the pause state.
    /// </summary>
    private void OnTriggerExit(Collider other) {
        // Make sure it's a player
        if (other.gameObject.tag != "Player"){
            return;
        }

        // When the player leaves this collider, toggle the room's paused state
        if (room != null){
            if (room.paused){
                room.UnpauseRoom();
            }else{
                room.PauseRoom();
            }
        }
    }
}
