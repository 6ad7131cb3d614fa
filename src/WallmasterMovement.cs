/*
 * Moves a wallmaster along a three-leg path, two units out from a wall, three units across and two
 * units back in, and then destroys it. Move dispatches on the state string, which advances Out,
 * Across, In as each target is reached. SetTargets builds all three targets from the current
 * position, side and direction_across, so SetDirection and SetSide must come first. Touching the
 * Player grabs it and carries it along until the last leg ends, when the Player is placed in
 * another room.
 */
using UnityEngine;

public class WallmasterMovement : EnemyMovement
{
    private Vector3 target_out;
    private Vector3 target_across;
    private Vector3 target_in;
    private Animator animator;

    [SerializeField]
    private string direction_across = "Up";

    [SerializeField]
    private string side = "Left";

    /// <summary>
    /// Any value other than Out or Across is handled as In.
    /// </summary>
    private string state = "Out";
    private Room room;

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    protected override void Move()
    {
        // Move out from wall
        if (state == "Out")
        {
            MoveOut();
            return;
        }

        // Move horizontally or vertically
        if (state == "Across")
        {
            MoveAcross();
            return;
        }

        // Move in to the wall
        MoveIn();
    }

    // Close relative to target position and move towards target
    private void MoveOut()
    {
        // Snaps onto the target and switches state without moving further this frame, so the next
        // leg starts from an exact point.
        if (Vector3.Distance(transform.position, target_out) < 0.01f)
        {
            Debug.Log("Reached target_out - moving across");
            transform.position = target_out;
            state = "Across";
            return;
        }

        transform.position = Vector3.MoveTowards(transform.position, target_out, Time.deltaTime * movementSpeed);
        Debug.DrawLine(transform.position, target_out);
    }

    // If close to target position, move towards target position
    private void MoveAcross()
    {
        if (Vector3.Distance(transform.position, target_across) < 0.01f)
        {
            Debug.Log("Reached target_across - moving in");
            transform.position = target_across;
            state = "In";
            return;
        }

        transform.position = Vector3.MoveTowards(transform.position, target_across, Time.deltaTime * movementSpeed);
        Debug.DrawLine(transform.position, target_across);
    }

    // Close to target, destroy wallmaster
    private void MoveIn()
    {
        if (Vector3.Distance(transform.position, target_in) < 0.01f)
        {
            Debug.Log("Reached target_in - terminating");
            // hasLink is set only by OnCollisionEnter, so the teleport applies only when this
            // wallmaster caught the Player. It puts the Player at a fixed offset from the Room
            // (2,0) object, restores input and moves the camera to a fixed position.
            if (animator.GetBool("hasLink"))
            {
                GameObject player = GameObject.Find("Player");
                GameObject goal = GameObject.Find("Room (2,0)");
                player.transform.position = goal.transform.position + new Vector3(8f, 3f, 0f);
                player.GetComponent<ArrowKeyMovement>().UnfreezePlayer();
                player.GetComponent<InputToAnimator>().enabled = true;

                Camera.main.transform.position = new Vector3(39.5f, 6.53f, -4.52f);
            }
            Destroy(gameObject);
            // Releases its slot in the room's visible-enemy count, which SpawnWallmaster checks
            // against its limit of four.
            room.RemoveVisibleEnemy();
        }

        transform.position = Vector3.MoveTowards(transform.position, target_in, Time.deltaTime * movementSpeed);
        Debug.DrawLine(transform.position, target_in);
    }

    // Find out & across and in targets based on provided directions
    public void SetDirection(string initial_direction)
    {
        direction_across = initial_direction;
    }
    public void SetSide(string initial_side)
    {
        side = initial_side;
    }
    /// <summary>
    /// Until this runs, all three targets are zero vectors, so the wallmaster would head for the
    /// world origin.
    /// </summary>
    public void SetTargets()
    {
        SetTargetOut();
        SetTargetAcross();
        SetTargetIn();
    }

    // Targets assigned based on calculated side direction
    private void SetTargetOut()
    {
        // Side names the wall it comes from: Left steps out by +x and back in by −x, Right the
        // reverse, Top out by −y and in by +y, and any other side out by +y and in by −y.
        if (side == "Left")
        {
            target_out = new Vector3(transform.position.x + 2f, transform.position.y, transform.position.z);
        }
        else if (side == "Right")
        {
            target_out = new Vector3(transform.position.x - 2f, transform.position.y, transform.position.z);
        }
        else if (side == "Top")
        {
            target_out = new Vector3(transform.position.x, transform.position.y - 2f, transform.position.z);
        }
        else
        {
            target_out = new Vector3(transform.position.x, transform.position.y + 2f, transform.position.z);
        }
    }
    private void SetTargetAcross()
    {
        // For example, side Left and direction Up from (8, 2, 0) give out (10, 2, 0), across (10,
        // 5, 0) and in (8, 5, 0). Any value other than Up, Down or Right moves left.
        if (direction_across == "Up")
        {
            target_across = new Vector3(target_out.x, target_out.y + 3f, target_out.z);
        }
        else if (direction_across == "Down")
        {
            target_across = new Vector3(target_out.x, target_out.y - 3f, target_out.z);
        }
        else if (direction_across == "Right")
        {
            target_across = new Vector3(target_out.x + 3f, target_out.y, target_out.z);
        }
        else
        {
            target_across = new Vector3(target_out.x - 3f, target_out.y, target_out.z);
        }
    }
    private void SetTargetIn()
    {
        if (side == "Left")
        {
            target_in = new Vector3(target_across.x - 2f, target_across.y, target_across.z);
        }
        else if (side == "Right")
        {
            target_in = new Vector3(target_across.x + 2f, target_across.y, target_across.z);
        }
        else if (side == "Top")
        {
            target_in = new Vector3(target_across.x, target_across.y + 2f, target_across.z);
        }
        else
        {
            target_in = new Vector3(target_across.x, target_across.y - 2f, target_across.z);
        }
    }
    public void SetRoom(Room wallmasterRoom)
    {
        room = wallmasterRoom;
    }

    // On Link collision, move to spawn with Link and then reset back to spawn
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Marks the capture in the animator, stops the Player's input and animation driver,
            // pulls it onto the wallmaster and takes one health point.
            animator.SetBool("hasLink", true);
            GameObject link = collision.gameObject;
            ArrowKeyMovement linkArrowKeyInput = link.GetComponent<ArrowKeyMovement>();
            link.GetComponent<InputToAnimator>().enabled = false;
            linkArrowKeyInput.FreezePlayer();
            link.transform.position = transform.position;
            link.GetComponent<HasHealth>().AlterHealth(-1);
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Keeps the Player pinned to the wallmaster every physics step of contact, which is
            // how it is carried along the path.
            collision.gameObject.transform.position = transform.position;
        }
    }

}
