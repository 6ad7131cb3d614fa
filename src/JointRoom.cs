/*
 * Shared state for two linked rooms: a swap cooldown clock, a count of held pressure plates and a
 * camera-transition flag.
 */
using UnityEngine;

public class JointRoom : MonoBehaviour {
    private float lastSwap;
    public int platesSteppedOn;
    public bool transitioning;

    void Start() {
        lastSwap = Time.time;
    }

    public void SetLastSwap() {
        lastSwap = Time.time;
    }

    public bool CanSwap(float swapDelay) {
        return Time.time - lastSwap > swapDelay;
    }
}
