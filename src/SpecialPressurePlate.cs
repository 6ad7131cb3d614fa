using UnityEngine;
using System.Collections;

/// <summary>
/// One of two plates sharing a count on the JointRoom two levels up; when both are held, the doors
/// open and the closing scene plays.
/// </summary>
public class SpecialPressurePlate : MonoBehaviour
{
    public GameObject player1;
    public GameObject player2;
    public GameObject otherPlate;
    public GameObject[] doors;
    GameObject jointRooms;

    SpriteRenderer spriteRender;
    JointRoom jR;
    bool opened = false;
    int playersOnPlate = 0;
    public GameObject halfFade;
    public GameObject fullFade;
    public GameObject finalCamera;
    public GameObject finalFrame;
    GameObject UIBars;

    void Start(){
        // Expects a parent and a grandparent, with JointRoom on the grandparent.
        jointRooms = transform.parent.parent.gameObject;
        jR = jointRooms.GetComponent<JointRoom>();
        spriteRender = GetComponent<SpriteRenderer>();
        UIBars = GameObject.Find("ScorePanel");
    }

    void Update(){
        // Each plate runs this check, and the first to open sets the opened flag on both plates.
        // The count only reaches 2 when both plates are held.
        if(jR.platesSteppedOn == 2 && !opened){
            Debug.Log("Both plates stepped");
            player1.GetComponent<ArrowKeyMovement>().FreezePlayer();
            player2.GetComponent<ArrowKeyMovement>().FreezePlayer();
            StartCoroutine(OpenBlastDoor());
        }
    }

    void OnTriggerEnter(Collider other){
        if(other.gameObject.CompareTag("Player")){
            // The plate counts once, however many players stand on it.
            if(playersOnPlate++ == 0){
                jR.platesSteppedOn = jR.platesSteppedOn + 1;
            }
            Debug.Log(jR.platesSteppedOn);
            spriteRender.color = Color.green;
        }
    }

    void OnTriggerExit(Collider other){
        if(other.gameObject.CompareTag("Player")){
            if(--playersOnPlate == 0){
                jR.platesSteppedOn = jR.platesSteppedOn - 1;
            }
            Debug.Log(jR.platesSteppedOn);
            // Once open, the plate stays green after players step off.
            if(!opened){
                spriteRender.color = Color.red;
            }
        }
    }

    /// <summary>
    /// The order is doors, half fade, full fade, then the camera and frame swap while the screen is
    /// covered, then the fades come off in reverse and the cutscene starts.
    /// </summary>
    IEnumerator OpenBlastDoor(){
        // Set on both plates before the first yield so no Update can start a second run.
        opened = true;
        otherPlate.GetComponent<SpecialPressurePlate>().opened = true;
        foreach(GameObject door in doors){
            door.SetActive(false);
        }
        yield return new WaitForSeconds(1f);
        halfFade.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        fullFade.SetActive(true);
        UIBars.SetActive(false);
        finalCamera.SetActive(true);
        finalFrame.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        fullFade.SetActive(false);
        yield return new WaitForSeconds(0.25f);
        halfFade.SetActive(false);
        GameObject.Find("JointRoom").GetComponent<FinalCutScene>().Cutscene();
    }
}
