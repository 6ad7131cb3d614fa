using UnityEngine;

public class InputToAnimator : MonoBehaviour
{
    private Animator animator;
    public bool isAttacking;

    // Start is called before the first frame update
    void Start() {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update() {
        animator.SetFloat("horizontal_input", Input.GetAxisRaw("Horizontal")); // -1, 0, 1
        // only allow vertical_input if not horizontal
        if (animator.GetFloat("horizontal_input") != 0) {
            animator.SetFloat("vertical_input", 0);
        } else {
            animator.SetFloat("vertical_input", Input.GetAxisRaw("Vertical")); // -1, 0, 1
        }
        // With no input and no attack, the animation is frozen on its current frame instead of
        // switching state.
        if (Input.GetAxisRaw("Horizontal") == 0 && Input.GetAxisRaw("Vertical") == 0 && !isAttacking) {
            // idle
            animator.speed = 0; // freeze animation
        } else {
            animator.speed = 1;
        }
    }
}
