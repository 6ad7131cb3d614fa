/*
 * Starts a two-camera transition when this object enters a trigger tagged "PairedDoorRight". The
 * JointRoom two levels above that door has its transitioning flag set first, so repeated trigger
 * entries during the move start only one transition.
 */
using UnityEngine;

public class DoubleDoorCollider : MonoBehaviour {
    DoubleCameraController doubleCamera;
    GameObject jointRooms;
    JointRoom jR;

    void Start(){
        GameObject mainCamGameObj = Camera.main.gameObject;
        // The DoubleCameraController must sit on the object tagged MainCamera.
        doubleCamera = mainCamGameObj.GetComponent<DoubleCameraController>();
    }

    void OnTriggerEnter(Collider other){
        GameObject otherGameObj = other.gameObject;
        if (otherGameObj.CompareTag("PairedDoorRight")){
            // The door must sit two levels below the JointRoom in the hierarchy.
            jointRooms = otherGameObj.transform.parent.parent.gameObject;
            jR = jointRooms.GetComponent<JointRoom>();
            if (!jR.transitioning){
                jR.transitioning = true;
                doubleCamera.MoveCamera("Right", jR);
            }
        }
    }
}
