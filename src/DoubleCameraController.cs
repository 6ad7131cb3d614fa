/*
 * Moves two cameras and the two players tagged "Player" one room to the right in step. The players
 * take a short step, then both cameras slide, then the players take a second step. The players'
 * final x positions are aligned so both end side by side. Both players stay frozen and in
 * transition until all three phases end. The JointRoom's transitioning flag is then cleared so
 * DoubleDoorCollider can start another move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoubleCameraController : MonoBehaviour {
    GameObject[] players;
    Camera[] cameras;
    GameObject otherCam;

    void Start(){
        // The code indexes players[0] and players[1], so exactly these two tagged objects are
        // moved, in whatever order the lookup returns them.
        players = GameObject.FindGameObjectsWithTag("Player");
        cameras = FindObjectsOfType<Camera>();
        // The first camera found that is not this one is used as the other camera.
        Camera other = cameras[0].gameObject == gameObject ? cameras[1] : cameras[0];
        otherCam = other.gameObject;
    }

    public void MoveCamera(string direction, JointRoom jR){
        StartCoroutine(MoveCamerasOneRoomInDirection(direction, jR));
    }

    IEnumerator MoveCamerasOneRoomInDirection(string direction, JointRoom jR) {
        Vector3 iPCam1 = transform.position;
        Vector3 iPCam2 = otherCam.transform.position;

        Vector3 fPCam1 = new Vector3(iPCam1.x, iPCam1.y, iPCam1.z);
        Vector3 fPCam2 = new Vector3(iPCam2.x, iPCam2.y, iPCam2.z);

        Vector3 iPlay1 = players[0].transform.position;
        Vector3 iPlay2 = players[1].transform.position;

        Vector3 fPlay1First = new Vector3(iPlay1.x, iPlay1.y, iPlay1.z);
        Vector3 fPlay1Last  = new Vector3(iPlay1.x, iPlay1.y, iPlay1.z);
        Vector3 fPlay2First = new Vector3(iPlay2.x, iPlay2.y, iPlay2.z);
        Vector3 fPlay2Last  = new Vector3(iPlay2.x, iPlay2.y, iPlay2.z);

        // Only "Right" is handled. Each camera moves 16 units, and each player moves 2.43 units
        // and then 3.98 units from its start.
        if (direction == "Right"){
            fPCam1 = new Vector3(iPCam1.x + 16f, iPCam1.y, iPCam1.z);
            fPlay1First  = new Vector3(iPlay1.x + 2.43f, iPlay1.y, iPlay1.z);
            fPlay1Last = new Vector3(iPlay1.x + 3.98f, iPlay1.y, iPlay1.z);

            fPCam2 = new Vector3(iPCam2.x + 16f, iPCam2.y, iPCam2.z);
            fPlay2First = new Vector3(iPlay2.x + 2.43f, iPlay2.y, iPlay2.z);
            fPlay2Last  = new Vector3(iPlay2.x + 3.98f, iPlay2.y, iPlay2.z);

            // Both players take the x of whichever ends farther right. Example: P1 at x = 10 and
            // P2 at x = 12 give last positions of 13.98 and 15.98, so P1 is moved to P2's 14.43
            // and 15.98. Their y values are kept, and equal x values change nothing.
            if (fPlay1Last.x > fPlay2Last.x){
               fPlay2First.x = fPlay1First.x;
               fPlay2Last.x = fPlay1Last.x;
            }else if (fPlay1Last.x < fPlay2Last.x){
               fPlay1First.x = fPlay2First.x;
               fPlay1Last.x = fPlay2Last.x;
            }

            Debug.Log("Moving P1 to " + fPlay1Last);
            Debug.Log("Moving P2 to " + fPlay2Last);
        }
        else{
            Debug.LogWarning("Camera direction not legal / not implemented");
            yield return null;
        }
        
        // Players are locked for the move, and inTransition is cleared and control given back once
        // all three phases finish.
        foreach (GameObject player in players){
            player.GetComponent<PlayerCollider>().inTransition = true;
            player.GetComponent<ArrowKeyMovement>().FreezePlayer();
        }

        // The phases run in order, 0.5 s for the players, 2.5 s for the cameras and 0.5 s for the
        // players, because each yield waits for its coroutine.
        yield return StartCoroutine(MoveTwoObjectsOverTime(iPlay1, fPlay1First, iPlay2, fPlay2First, 0.5f, players[0].transform, players[1].transform));
        yield return StartCoroutine(MoveTwoObjectsOverTime(iPCam1, fPCam1, iPCam2, fPCam2, 2.5f, transform, otherCam.transform));

        yield return StartCoroutine(MoveTwoObjectsOverTime(fPlay1First, fPlay1Last, fPlay2First, fPlay2Last, 0.5f, players[0].transform, players[1].transform));
        foreach (GameObject player in players){
            player.GetComponent<PlayerCollider>().inTransition = false;
            player.GetComponent<ArrowKeyMovement>().UnfreezePlayer();
        }
        // Clearing the flag last lets the door trigger start a new transition only once everything
        // has settled.
        jR.transitioning = false;
    }

    // Move a transform from one position to another over a duration of seconds
    IEnumerator MoveTwoObjectsOverTime(Vector3 iP1, Vector3 fP1, Vector3 iP2, Vector3 fP2, float duration_sec, Transform tran1, Transform tran2) {
        // Both transforms share one clock, so they stay in step. Example: with 2.5 s, after 1.25 s
        // each transform is halfway.
        float initial_time = Time.time;
        float progress = (Time.time - initial_time) / duration_sec;
        while(progress < 1){
            progress = (Time.time - initial_time) / duration_sec;
            Vector3 new_position_p1 = Vector3.Lerp(iP1, fP1, progress);
            Vector3 new_position_p2 = Vector3.Lerp(iP2, fP2, progress);
            tran1.position = new_position_p1;
            tran2.position = new_position_p2;
            yield return null;
        }
        // Snapping both transforms to the end makes the final positions exact, whatever the frame
        // timing.
        tran1.position = fP1;
        tran2.position = fP2;
    }
}
