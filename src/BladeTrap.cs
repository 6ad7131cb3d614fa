using UnityEngine;

/// <summary>
/// Trap that charges along a set axis when it sees the player, then slowly returns home.
/// </summary>
public class BladeTrap : MonoBehaviour
{
    [SerializeField]
    private Vector3 vertical_cast;
    [SerializeField]
    private Vector3 horizontal_cast;
    private bool returning = false;
    private bool in_position = true;
    private float horiz_cast_dist = 11f;
    private float vert_cast_dist = 6f;
    private float movementSpeed = 5f; // Speed in units per second
    private int playerLayer;
    private Vector3 target_position;
    private Vector3 initial_position;

    // Start is called before the first frame update
    void Start()
    {
        playerLayer = LayerMask.GetMask("Player");
        initial_position = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (returning)
        {
            // Returns at a quarter of the charge speed, 1.25 units per second.
            transform.position = Vector3.MoveTowards(transform.position, initial_position, Time.deltaTime * movementSpeed/4);
            // If close enough to initial position, stop moving
            if(Vector3.Distance(transform.position, initial_position) < 0.03f){
                // Snaps into place so the next raycast starts from the exact home position.
                transform.position = initial_position;
                returning = false;
                in_position = true;
            }
            return;
        } 
        if (in_position)
        {
            // Look for player
            if (Physics.Raycast(transform.position, horizontal_cast, horiz_cast_dist, playerLayer))
            {
                in_position = false;
                // A charge covers 5.5 of the cast vector, about half the 11-unit sight range when
                // the vector is a unit vector.
                target_position = transform.position + horizontal_cast * 5.5f;
            }
            // Checked after the horizontal cast, so if both hit, the vertical target wins.
            if (Physics.Raycast(transform.position, vertical_cast, vert_cast_dist, playerLayer))
            {
                in_position = false;
                target_position = transform.position + vertical_cast * 3f;
            }
        } 
        else
        {
            // Move towards target position
            // If reaching max flying distance, return
            if(Vector3.Distance(transform.position, target_position) < 0.1f)
            {
                // Going back is handled next frame by the returning branch.
                returning = true;
                return;
            }
            transform.position = Vector3.MoveTowards(transform.position, target_position, Time.deltaTime * movementSpeed);
        }
        
    }

    // Return when colliding with another trap
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Trap")
        {
            // Two traps meeting both head home; the returning branch moves toward
            // initial_position, not this target.
            target_position = initial_position;
            returning = true;
        }
    }
}
