using UnityEngine;

// NOTE: can be attached to an enemy, so that when the player touches it, they take damage
// Requires a BoxCollider
[RequireComponent(typeof(BoxCollider))]
public class ChangeHealthOnTouch : MonoBehaviour
{
    public int healthDelta = -1;

    /// <summary>
    /// Applies healthDelta once each time contact begins with an object that has HasHealth; other
    /// objects are ignored.
    /// </summary>
    private void OnCollisionEnter(Collision collision) {
        HasHealth target = collision.gameObject.GetComponent<HasHealth>();
        if (target == null) { return; }
        target.AlterHealth(healthDelta);
    }
}
