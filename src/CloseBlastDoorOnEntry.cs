/*
 * Walks the player through a blast door and then shuts it. When the player enters this trigger,
 * their movement and animator input are locked. A coroutine then walks them 2 units along the
 * serialized direction. After that, it swaps in the closed sprite, makes the collider solid, plays
 * a sound and hands control back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CloseBlastDoorOnEntry : MonoBehaviour{
    /// <summary>
    /// Scaled by 2 to give the walk distance, so a unit vector gives a 2-unit walk; a zero vector
    /// ends the walk at once.
    /// </summary>
    [SerializeField] private Vector3 direction;
    [SerializeField] private Sprite blastDoorSprite;

    private AudioClip close_blast_door_audio_clip;

    private void Start() {
        close_blast_door_audio_clip = Resources.Load<AudioClip>("Zelda/audio/DoorClose");   
    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player"){
            other.gameObject.GetComponent<ArrowKeyMovement>().FreezePlayer();
            other.gameObject.GetComponent<InputToAnimator>().enabled = false;
            StartCoroutine(MovePlayerAndCloseDoor(other.gameObject, direction));
        }
    }

    IEnumerator MovePlayerAndCloseDoor(GameObject player, Vector3 direction){
        player.GetComponent<ArrowKeyMovement>().FreezePlayer();
        // Example: a player at (5, 3, 0) with direction (0, 1, 0) walks to (5, 5, 0).
        Vector3 destination = player.transform.position + direction * 2.0f;
        // The speed is 2 units per second, so a 2-unit walk takes about one second. The loop stops
        // within 0.01 units, and the next line snaps the player exactly onto the destination.
        while (Vector3.Distance(player.transform.position, destination) > 0.01f){
            // The player is re-frozen and animator input disabled on every frame of the walk.
            player.GetComponent<ArrowKeyMovement>().FreezePlayer();
            player.GetComponent<InputToAnimator>().enabled = false;
            player.transform.position = Vector3.MoveTowards(player.transform.position, destination, Time.deltaTime * 2.0f);
            yield return null;
        }
        player.transform.position = destination;

        GetComponent<SpriteRenderer>().sprite = blastDoorSprite;
        // Turning off isTrigger makes the door block the player instead of reporting entries.
        GetComponent<BoxCollider>().isTrigger = false;

        AudioSource.PlayClipAtPoint(close_blast_door_audio_clip, Camera.main.transform.position);

        // Control returns only after the door has closed behind the player.
        player.GetComponent<ArrowKeyMovement>().UnfreezePlayer();
        player.GetComponent<InputToAnimator>().enabled = true;
    }
}
