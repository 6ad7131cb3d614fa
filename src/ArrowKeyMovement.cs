using UnityEngine;

// Movement for the player.

public class ArrowKeyMovement : MonoBehaviour
{
    // The regular field variables
    public float movement_speed = 4f;
    /// <summary>
    /// While false, Update returns early and input is ignored; FreezePlayer and UnfreezePlayer
    /// toggle it.
    /// </summary>
    public bool playerCanMove = true;
    private string lastDirection = "Down"; // Default direction

    // The subcomponents that this gameObject needs in order to function
    Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        // A frozen player skips everything, including the velocity write, so a velocity zeroed by
        // FreezePlayer stays zero.
        if (!playerCanMove) return;

        Vector2 inputVector = GetInput();

        // Snap to the gridlines as needed.
        if(rb.velocity.x == 0 && inputVector.x != 0)
        {
            transform.position = GridMovement.SnapToHorizontalGridline(transform.position);
        }
        if(rb.velocity.y == 0 && inputVector.y != 0)
        {
            transform.position = GridMovement.SnapToVerticalGridline(transform.position);
        }

        // Update the last direction Link moved.
        UpdateLastDirection(inputVector);

        // Move the Rigidbody.
        rb.velocity = inputVector * movement_speed;
    }

    private Vector2 GetInput()
    {
        float x = Input.GetAxisRaw("Horizontal");
        float y = Input.GetAxisRaw("Vertical");

        // Disallow movement in both directions - diagonal movement can mess with other parts of the system.
        if(Mathf.Abs(x) > 0)
        {
            // Horizontal input wins: holding Right and Up gives (1, 0).
            y = 0;
        }

        return new Vector2(x, y);
    }

    public string GetLastDirection()
    {
        return this.lastDirection;
    }

    private void UpdateLastDirection(Vector2 input)
    {
        // With no input the last facing is kept, so weapons still aim where the player last moved.
        if (input.x == 0 && input.y == 0) return; // Cannot be no input.
        if (input.x > 0) { lastDirection = "Right"; return; }
        if (input.x < 0) { lastDirection = "Left"; return; }
        if (input.y > 0) { lastDirection = "Up"; return; }
        if (input.y < 0) { lastDirection = "Down"; return; }
    }

    /// <summary>
    /// Zeroes velocity as well as blocking input, since Update no longer runs to overwrite it.
    /// </summary>
    public void FreezePlayer()
    {
        rb.velocity = Vector2.zero;
        playerCanMove = false;
    }

    public void UnfreezePlayer()
    {
        playerCanMove = true;
    }

    public void StopPlayer()
    {
        rb.velocity = Vector2.zero;
    }
}
