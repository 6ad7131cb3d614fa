using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reveals child lines named "1", "2", and so on, in order, the first time a player enters.
/// </summary>
public class WriteMessage : MonoBehaviour
{
    Room room;
    public bool written = false;
    void Start()
    {
        room = transform.parent.gameObject.GetComponent<Room>();
    }

    void OnTriggerEnter(Collider other){
        if(other.gameObject.tag == "Player" && written == false){
            StartCoroutine(SlowWrite());
        }
    }

    IEnumerator SlowWrite(){
        // Set before the wait so a second trigger during the delay starts nothing.
        written = true;
        yield return new WaitForSeconds(0.5f);
        //Get the number of strings to write based on number of children elements
        int numStringsToWrite = transform.childCount;
        //Iterate by index, get the child based on the index string, set it to active
        for(int i = 1; i<= numStringsToWrite; i++){
            string childName = i.ToString();
            foreach(Transform child in transform){
               if(child.name == childName){
                   child.gameObject.SetActive(true);
                   // 0.1 s between lines.
                   yield return new WaitForSeconds(0.1f);
               }
            }
        }
    }
}
