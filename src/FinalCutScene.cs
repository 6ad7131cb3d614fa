/*
 * Plays the ending sequence. Cutscene starts a coroutine that walks link down and ghostLink up by
 * three units each over 3.5 seconds. It then activates the white and black overlay objects in
 * order with short pauses, and finally shows the end message. The overlay and message objects are
 * only switched on here, never off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinalCutScene : MonoBehaviour
{
    public GameObject link;
    public GameObject ghostLink;
    public GameObject halfFadeWhite;
    public GameObject fullFadeWhite;
    public GameObject halfFadeBlack;
    public GameObject fullFadeBlack;
    public GameObject endMessage;
    
    public void Cutscene()
    {
        StartCoroutine(CutsceneGraphics());
    }

    IEnumerator CutsceneGraphics()
    {
        // Link and Link Silhouette walking in their respective corners
        Vector3 stopPos1 = new Vector3(link.transform.position.x, link.transform.position.y - 3.0f, 
            link.transform.position.z);
        Vector3 stopPos2 = new Vector3(ghostLink.transform.position.x,
            ghostLink.transform.position.y + 3.0f, ghostLink.transform.position.z);
        // Waits for the walk to finish before the fades begin. From the start to the end message
        // takes about 3.5 + 0.5 + 0.25 + 1 + 0.25 + 0.75 = 6.25 s, plus frame rounding.
        yield return StartCoroutine(MoveTwoObjectsOverTime(link.transform.position, stopPos1, ghostLink.transform.position, stopPos2, 3.5f, link.transform, ghostLink.transform));
        
        // White flash of varying intensity
        yield return new WaitForSeconds(0.5f);
        halfFadeWhite.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        fullFadeWhite.SetActive(true);
        yield return new WaitForSeconds(1f);
        
        // Black flash of varying intensity
        halfFadeBlack.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        fullFadeBlack.SetActive(true);
       
        yield return new WaitForSeconds(0.75f);
        // End message
        endMessage.SetActive(true);
    }

    /// <summary>
    /// Moves both transforms linearly in step. With a duration of 3.5 s, for example, progress is
    /// 0.5 after 1.75 s and each object is halfway.
    /// </summary>
    IEnumerator MoveTwoObjectsOverTime(Vector3 iP1, Vector3 fP1, Vector3 iP2, Vector3 fP2, float duration_sec, 
        Transform tran1, Transform tran2)
    {
        float initial_time = Time.time;
        float progress = (Time.time - initial_time) / duration_sec;
        
        while (progress < 1f)
        {
            progress = (Time.time - initial_time) / duration_sec;
            Vector3 newP1 = Vector3.Lerp(iP1, fP1, progress);
            Vector3 newP2 = Vector3.Lerp(iP2, fP2, progress);
            tran1.position = newP1;
            tran2.position = newP2;
            yield return null;
        }

        // Progress can overshoot 1 on the last frame, and Lerp clamps it. These lines still snap
        // both objects to their exact end points after the loop.
        tran1.position = fP1;
        tran2.position = fP2;
    }
}
