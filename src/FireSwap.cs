/*
 * Keeps a pair of fire objects in opposite active states and flips each fire's grate collider on
 * every swap. Both fires stamp each other's lastSwap, so they share one cooldown.
 */
using UnityEngine;

public class FireSwap : MonoBehaviour {
    public GameObject pairedFire;
    public float swapDelay = 1f;
    private float lastSwap;
    public GameObject grate;

    // Start is called before the first frame update
    void Start() {
        lastSwap = Time.time;
    }

    public void Swap() {
        // The cooldown is in seconds. With swapDelay 1 and lastSwap 3.0, a call at 3.5 is ignored
        // and a call at 4.1 swaps.
        if (Time.time - lastSwap > swapDelay) {
            Debug.Log("Swapping fires");
            bool status = pairedFire.activeInHierarchy;
            gameObject.SetActive(status);
            pairedFire.SetActive(!status);
            SetLastSwap();
            pairedFire.GetComponent<FireSwap>().SetLastSwap();
            SwapGrate();
            pairedFire.GetComponent<FireSwap>().SwapGrate();
        }
    }

    public void SetLastSwap() {
        lastSwap = Time.time;
    }

    public void SwapGrate() {
        bool status = grate.GetComponent<BoxCollider>().enabled;
        grate.GetComponent<BoxCollider>().enabled = !status;
    }
}
