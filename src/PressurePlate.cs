/*
 * One of two linked plates that open a blast door when both are held at the same time. Each plate
 * counts the players on itself and raises the shared JointRoom.platesSteppedOn when it goes from
 * empty to occupied. Update on each plate watches that count; at 2 it snaps player1 onto this
 * plate and player2 onto otherPlate, freezes both and opens the door. A plate that has seen a
 * player also starts the shared camera move, guarded by JointRoom.transitioning.
 */
using UnityEngine;

public class PressurePlate : MonoBehaviour {
    [SerializeField]
    private GameObject blastDoor;
    [SerializeField]
    private Sprite openDoorSprite; // open doorway
    [SerializeField]
    private AudioClip secret_found_audio_clip;
    private GameObject jointRooms;
    private JointRoom jR;
    public GameObject player1;
    public GameObject player2;
    public GameObject otherPlate;
    private SpriteRenderer spriteRender;
    private DoubleCameraController doubleCamera;
    private bool opened;
    private GameObject seenPlayer;
    private int playersOnPlate;

    void Start() {
        // The JointRoom is read from the grandparent and is shared by both plates.
        jointRooms = transform.parent.parent.gameObject;
        jR = jointRooms.GetComponent<JointRoom>();
        spriteRender = GetComponent<SpriteRenderer>();
        GameObject maincamera = Camera.main.gameObject;
        doubleCamera = maincamera.GetComponent<DoubleCameraController>();
    }

    void Update() {
        // Both plates run this check, so each opens its own blastDoor. The opened flag keeps it
        // from repeating while the count stays at 2.
        if (jR.platesSteppedOn == 2 && !opened) {
            Debug.Log("Both plates stepped");
            player1.GetComponent<ArrowKeyMovement>().FreezePlayer();
            player1.transform.position = transform.position;
            player1.GetComponent<Animator>().SetTrigger("face_right");

            player2.GetComponent<ArrowKeyMovement>().FreezePlayer();
            player2.transform.position = otherPlate.transform.position;
            player2.GetComponent<Animator>().SetTrigger("face_right");

            OpenBlastDoor();
        }
    }

    private void OnTriggerEnter(Collider other) {
        GameObject collidedWith = other.gameObject;
        if (collidedWith.CompareTag("Player")) {
            seenPlayer = collidedWith;
            Debug.Log(jR.platesSteppedOn);
            // The plate counts once, however many players stand on it. The exit below decrements
            // when the last one leaves, so the count follows the plates that are held.
            if (playersOnPlate++ == 0) {
                jR.platesSteppedOn++;
            }
            Debug.Log(jR.platesSteppedOn);
            spriteRender.color = Color.green;
        }
    }

    private void OnTriggerExit(Collider other) {
        GameObject collidedWith = other.gameObject;
        if (collidedWith.CompareTag("Player")) {
            // Example: with two players on the plate, the first to leave brings the count to 1 and
            // leaves platesSteppedOn alone. The second brings it to 0 and lowers platesSteppedOn
            // by one.
            if (--playersOnPlate == 0) {
                jR.platesSteppedOn--;
            }
            // Once the door is open, the plate stays green after players leave.
            if (!opened) {
                spriteRender.color = Color.red;
            }
        }
    }

    private void OpenBlastDoor() {
        Debug.Log("Blast doors opened");
        opened = true;
        if (blastDoor != null) {
            blastDoor.GetComponent<BoxCollider>().enabled = false;
            blastDoor.GetComponent<SpriteRenderer>().sprite = openDoorSprite;
            AudioSource.PlayClipAtPoint(secret_found_audio_clip, Camera.main.transform.position);
        }
        if (seenPlayer != null) { // move player if seen, if not let them get it on their own
            Debug.Log("Moving player to " + transform.position);
            // Only the first plate to get here starts the camera pan; the other finds
            // transitioning already true.
            if (!jR.transitioning) {
                jR.transitioning = true;
                doubleCamera.MoveCamera("Right", jR);
            }
        }
    }
}
