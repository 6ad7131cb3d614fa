/*
 * Moves the main camera and the player between rooms, either by a smooth slide through a door or
 * by a faded jump into and out of the bow room. Start caches the player's components and three
 * fade images by name, and every coroutine here relies on those references. MoveCamera, BowExit
 * and BowEntrance each start a coroutine and return at once. The coroutines move transforms over
 * several frames. Each one ends by re-enabling animator input, unfreezing movement and clearing
 * the player collider's inTransition flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class CameraController : MonoBehaviour {
    /// <summary>
    /// Filled in Start from the object named "Player", so none of these are set until Start has
    /// run.
    /// </summary>
    ArrowKeyMovement playerMovement; 
    GameObject player;
    PlayerCollider playerCollider;

    // Camera fade visuals
    GameObject fullFade;
    /// <summary>
    /// The three fade images are looked up by name in Start and toggled only by the bow-room
    /// coroutines.
    /// </summary>
    GameObject halfFade;
    GameObject extendedBar;

    // Player animator
    Animator playerAnimator;
    InputToAnimator inputToAnimator;

    public float duration = 3f;
    
    // Set up the necessary references
    void Start(){
        // GameObject.Find matches by name, so the player object must be named exactly "Player" and
        // be active when Start runs.
        player = GameObject.Find("Player");
        playerMovement = player.GetComponent<ArrowKeyMovement>();
        playerCollider = player.GetComponent<PlayerCollider>();
        playerAnimator = player.GetComponent<Animator>();
        inputToAnimator = player.GetComponent<InputToAnimator>();
        fullFade = GameObject.Find("FullFade");
        halfFade = GameObject.Find("HalfFade");
        extendedBar = GameObject.Find("ExtendedBar");
    }

    // Runs any logic needed when a door is walked through
    public void MoveCamera(string direction){
        // Returns immediately; the camera and player keep moving over the next few seconds while
        // the coroutine runs.
        StartCoroutine(MoveCameraOneRoomInDirection(direction));
    }

    // Move the camera to the new room.
    // This involes moving both the camera and the player
    // gradually to a newly calculated position
    IEnumerator MoveCameraOneRoomInDirection(string direction) {
        // The target positions start as copies of the current ones, and only the axis of travel is
        // changed below.
        Vector3 initial_position = transform.position;
        Vector3 final_position = new Vector3(initial_position.x, initial_position.y, initial_position.z);

        Vector3 initial_player = player.transform.position;
        Vector3 final_player1 = new Vector3(initial_player.x, initial_player.y, initial_player.z);
        Vector3 final_player2 = new Vector3(initial_player.x, initial_player.y, initial_player.z);

        // Move player a bit away from the door, up, and then back after the camera moves, looks more natural
        if (direction == "Right"){
            // Example for "Right": a camera at x = 0 ends at x = 16, and a player at x = 5 stops
            // first at 6.43 and then at 7.86.
            final_position = new Vector3(initial_position.x + 16f, initial_position.y, initial_position.z);
            final_player1 = new Vector3(initial_player.x + 1.43f, initial_player.y, initial_player.z);
            final_player2 = new Vector3(initial_player.x + 2.86f, initial_player.y, initial_player.z);
        }
        else if (direction == "Left"){
            final_position = new Vector3(initial_position.x - 16f, initial_position.y, initial_position.z);
            final_player1 = new Vector3(initial_player.x - 1.43f, initial_player.y, initial_player.z);
            final_player2 = new Vector3(initial_player.x - 2.86f, initial_player.y, initial_player.z);
        }
        else if (direction == "Up"){
            // Vertical moves shift the camera 11 units instead of 16, while the player's two steps
            // stay 1.43 and 2.86.
            final_position = new Vector3(initial_position.x, initial_position.y + 11f, initial_position.z);
            final_player1 = new Vector3(initial_player.x, initial_player.y + 1.43f, initial_player.z);
            final_player2 = new Vector3(initial_player.x, initial_player.y + 2.86f, initial_player.z);
        }
        else if (direction == "Down"){
            final_position = new Vector3(initial_position.x, initial_position.y - 11f, initial_position.z);
            final_player1 = new Vector3(initial_player.x, initial_player.y - 1.43f, initial_player.z);
            final_player2 = new Vector3(initial_player.x, initial_player.y - 2.86f, initial_player.z);
        }
        else{
            Debug.LogWarning("Camera direction not legal");
            yield return null;
        }
        
        // Each yield waits for its phase to finish, so the three phases run one after another:
        // player 0.5 s, camera 2.5 s, player 0.5 s, for 3.5 s in all.
        yield return StartCoroutine(MoveObjectOverTime(initial_player, final_player1, 0.5f, player.transform));

        yield return StartCoroutine(MoveObjectOverTime(initial_position, final_position, 2.5f, transform));

        yield return StartCoroutine(MoveObjectOverTime(final_player1, final_player2, 0.5f, player.transform));

        // Control is only handed back after the last phase, so the player cannot act while any
        // part of the slide is still running.
        inputToAnimator.enabled = true;
        playerMovement.UnfreezePlayer();
        playerCollider.inTransition = false;
    }

    // Move a transform from one position to another over a duration of seconds
    IEnumerator MoveObjectOverTime(Vector3 initial_pos, Vector3 dest_pos, float duration_sec, Transform tran) {
        // Progress is elapsed time divided by duration; with duration_sec = 0.5, after 0.25 s the
        // progress is 0.5 and the transform is halfway. Vector3.Lerp clamps progress above 1, so a
        // late frame cannot overshoot.
        float initial_time = Time.time;
        float progress = (Time.time - initial_time) / duration_sec;
        while(progress < 1){
            progress = (Time.time - initial_time) / duration_sec;
            Vector3 new_position = Vector3.Lerp(initial_pos, dest_pos, progress);
            tran.position = new_position;
            yield return null;
        }
        // Setting the exact destination after the loop keeps the end position independent of frame
        // timing.
        tran.position = dest_pos;
    }
    
    // The following functions are for the bow room
    // These functions move the player back out of the room
    public void BowExit() {
        StartCoroutine(MoveBackFromBowRoom());
    }
    /// <summary>
    /// Fade-out sequence: the half fade comes first, then the full fade hides the jump, and the
    /// images are removed in reverse order at 0.25 s steps.
    /// </summary>
    IEnumerator MoveBackFromBowRoom() {
        playerMovement.FreezePlayer();
        Image full = fullFade.GetComponent<Image>();
        Image half = halfFade.GetComponent<Image>();
        Image extended = extendedBar.GetComponent<Image>();
        half.enabled = true;

        yield return new WaitForSeconds(0.25f);

        full.enabled = true;
        // The camera jumps back by (16, 11) in one step; this is the exact inverse of the shift in
        // MoveToBowRoom.
        transform.position = new Vector3(transform.position.x - 16f, transform.position.y - 11f, transform.position.z);
        // The player is placed at a fixed world position, not one relative to the camera.
        player.transform.position = new Vector3(22f, 58f, 0f);
        // The extended bar is hidden when leaving the bow room and shown again on entry.
        extended.enabled = false;

        yield return new WaitForSeconds(0.25f);

        playerAnimator.SetTrigger("face_down");

        full.enabled = false;

        yield return new WaitForSeconds(0.25f);

        half.enabled = false;
        inputToAnimator.enabled = true;
        playerMovement.UnfreezePlayer();
        playerCollider.inTransition = false;
    }

    // These functions move the player into the bow room
    public void BowEntrance() {
        StartCoroutine(MoveToBowRoom());
    }
    IEnumerator MoveToBowRoom() {
        playerMovement.FreezePlayer();
        Image full = fullFade.GetComponent<Image>();
        Image half = halfFade.GetComponent<Image>();
        Image extended = extendedBar.GetComponent<Image>();
        half.enabled = true; 

        yield return new WaitForSeconds(0.25f);

        full.enabled = true;
        // Example: a camera at (10, 20) moves to (26, 31).
        transform.position = new Vector3(transform.position.x + 16f, transform.position.y + 11f, transform.position.z);
        player.transform.position = new Vector3(35f, 76f, 0f);
        extended.enabled = true;

        yield return new WaitForSeconds(0.25f);

        playerAnimator.SetTrigger("face_down");

        full.enabled = false;

        yield return new WaitForSeconds(0.25f);

        half.enabled = false;

        Vector3 final_position = new Vector3(35f, 74f, 0f);
        // This coroutine is not awaited, so the 0.5 s walk runs alongside the 0.5 s wait below and
        // both end together.
        StartCoroutine(MoveObjectOverTime(player.transform.position, final_position, 0.5f, player.transform));
        // isAttacking is held true during the walk-in and cleared when the wait ends.
        inputToAnimator.isAttacking = true;

        yield return new WaitForSeconds(0.5f);

        inputToAnimator.isAttacking = false;
        inputToAnimator.enabled = true;
        playerMovement.UnfreezePlayer();
        playerCollider.inTransition = false;
    }
}
