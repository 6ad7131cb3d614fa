/*
 * Reapplies direction × speed as the rigidbody velocity every frame. The object stays still until
 * SetDirection gives it a nonzero direction.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {
    public float speed = 1;
    private Vector2 direction;
    private Rigidbody rb;
    void Start() {
        rb = GetComponent<Rigidbody>();
    }

    void Update() {
        rb.velocity = direction * speed;
    }

    public void SetDirection(float x, float y) {
        direction = new Vector2(x, y);
    }
}
