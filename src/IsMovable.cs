/*
 * Lets the player push a block one unit in any enabled direction once the room's enemies are gone,
 * then opens an optional secret door. OnCollisionStay times how long the player presses into a
 * permitted face. At the threshold, moveDirection slides the block and opens the door. The moved
 * flag allows a single push, and Update restores the block to its origin while the parent Room is
 * paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IsMovable : MonoBehaviour {
    /// <summary>
    /// Seconds of unbroken pushing needed before the block moves.
    /// </summary>
    private float contactTimeThreshold = 0.3f;
    // which directions can this block move?
    [SerializeField]
    private bool up;
    [SerializeField]
    private bool down;
    [SerializeField]
    private bool left;
    [SerializeField]
    private bool right;
    [SerializeField]
    private GameObject secretDoor;
    [SerializeField]
    private Sprite openDoorSprite; // open doorway
    [SerializeField]
    private AudioClip secret_found_audio_clip;
    private bool moved;
    private Room room;
    private float contactTime;
    private Vector3 origin;

    void Start() {
        // The Room is read from the grandparent transform, not the direct parent.
        room = transform.parent.parent.gameObject.GetComponent<Room>();
        origin = transform.position;
    }

    void Update() {
        // This runs every frame while paused, so a pushed block returns to its origin and can be
        // pushed again after the Room is unpaused.
        if (room.paused) {
            contactTime = 0;
            moved = false;
            transform.position = origin;
        }
    }

    private void OnCollisionStay(Collision collision) {
        // Pushing is refused while any enemy is alive or after the one allowed move.
        if (room.GetAliveEnemies() > 0 || moved) {
            return;
        }
        if (collision.gameObject.tag == "Player") {
            GameObject player = collision.gameObject;
            Debug.Log(player.GetComponent<Rigidbody>().velocity);
            // check direction
            if (up && Vector3.Distance(player.transform.position, transform.position + Vector3.down * 0.5f) < 0.55f) { // player is touching top of block
                // check if player is pressing in that direction
                if (Input.GetAxisRaw("Vertical") <= 0) {
                    // Releasing the key or pressing the other way resets the timer, so the
                    // threshold needs continuous pressure on one face.
                    contactTime = 0;
                    return;
                }
                contactTime += Time.deltaTime;
                // Setting moved before the coroutine starts stops later stay callbacks from
                // launching a second slide.
                if (contactTime >= contactTimeThreshold) {
                    moved = true;
                    // The block moves the way the player pushes. This case needs the player about
                    // half a unit below the block and pressing up.
                    StartCoroutine(moveDirection(Vector3.up));
                }
            }
            else if (down && Vector3.Distance(player.transform.position, transform.position + Vector3.up * 0.5f) < 0.55f) { // player is touching below block
                if (Input.GetAxisRaw("Vertical") >= 0) {
                    contactTime = 0;
                    return;
                }
                contactTime += Time.deltaTime;
                if (contactTime >= contactTimeThreshold) {
                    moved = true;
                    StartCoroutine(moveDirection(Vector3.down));
                }
            }
            else if (left && Vector3.Distance(player.transform.position, transform.position + Vector3.right * 0.5f) < 0.5f) { // player is to right of block
                // The side faces use a 0.5 distance limit, slightly tighter than the 0.55 used for
                // top and bottom.
                if (Input.GetAxisRaw("Horizontal") >= 0) {
                    contactTime = 0;
                    return;
                }
                contactTime += Time.deltaTime;
                    
                if (contactTime >= contactTimeThreshold) {
                    moved = true;
                    StartCoroutine(moveDirection(Vector3.left));
                }
            }
            else if (right && Vector3.Distance(player.transform.position, transform.position + Vector3.left * 0.5f) < 0.5f) { // player is to left of block
                if (Input.GetAxisRaw("Horizontal") <= 0) {
                    contactTime = 0;
                    return;
                }
                contactTime += Time.deltaTime;
                    
                if (contactTime >= contactTimeThreshold) {
                    moved = true;
                    StartCoroutine(moveDirection(Vector3.right));
                }
            }
        }
    }

    private void openSecretDoor() {
        // Without a secretDoor, the push just moves the block with no sound or door change.
        if (secretDoor != null) {
            secretDoor.GetComponent<BoxCollider>().enabled = false;
            secretDoor.GetComponent<SpriteRenderer>().sprite = openDoorSprite;
            AudioSource.PlayClipAtPoint(secret_found_audio_clip, Camera.main.transform.position);
        }
    }

    private IEnumerator moveDirection(Vector3 direction) {
        // The destination is fixed one unit from the start. At 2 units per second the slide takes
        // about half a second.
        Vector3 destination = transform.position + direction; // save location
        while (Vector3.Distance(transform.position, destination) > 0.01f) {
                transform.position = Vector3.MoveTowards(transform.position, destination, Time.deltaTime * 2f);
                yield return null;
            }
        // Snapping removes the leftover distance of up to 0.01 before the door opens.
        transform.position = destination;
        openSecretDoor();
    }
}
