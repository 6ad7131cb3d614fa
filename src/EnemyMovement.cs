using UnityEngine;

// Parent class for all basic enemy movement

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public abstract class EnemyMovement : MonoBehaviour
{
    /// <summary>
    /// Unit step of the current move; subclasses read it for wall checks and facing.
    /// </summary>
    public Vector3 direction;
    [SerializeField]
    protected int maxStride = 10;
    public float movementSpeed;

    // Keep track of normal movement speed to revert after being staggered by hit
    public float normalSpeed;
    public float knockbackMovementSpeed;
    /// <summary>
    /// Off by default; subclasses set it to true to accept knockback.
    /// </summary>
    protected bool staggerable = false;
    [SerializeField]
    protected bool staggered = false;
    [SerializeField]
    protected float frozenDuration = 0;
    protected Vector3 targetPosition;
    protected int obstacleLayer;
    protected BoxCollider box_col;
    protected Rigidbody rb;
    protected float enemyEdge;

    // Move function to implement in each subclass
    protected abstract void Move();

    // Start is called before the first frame update
    protected virtual void Start()
    {
        box_col = GetComponent<BoxCollider>();
        rb = GetComponent<Rigidbody>();
        // Set raycast distance to slightly over size of enemy sprite
        enemyEdge = box_col.bounds.extents.x + 0.1f;
        // Find target layer
        obstacleLayer = LayerMask.GetMask("Wall", "InnerWall", "Water", "DoorForceField");
        // Set target block
        targetPosition = getNewTargetPosition();
        // Taken after subclass fields are set but before subclass Start code runs, so a speed set
        // after base.Start is not captured.
        normalSpeed = movementSpeed;
        knockbackMovementSpeed = movementSpeed * 6;
    }

    void Update()
    {
        Move();
        // Draw lines between targets
        Debug.DrawLine(transform.position, targetPosition);
    }

    public Vector2 GetDirection()
    {
        return direction;
    }

    public void SetFrozen(float duration)
    {
        frozenDuration = duration;
    }
    
    protected virtual Vector3 getNewTargetPosition()
    {
        // If staggered, reset movement speed
        if (staggered)
        {
            staggered = false;
            // Speed is restored on the next target pick, so a stagger lasts one stride.
            movementSpeed = normalSpeed;
        }

        Vector3[] directions = { new Vector2(0, 1), new Vector2(0, -1), new Vector2(-1, 0), new Vector2(1, 0) };
        // Choose a random direction
        int i = Random.Range(0, directions.Length);

        // Walks the four directions from a random start; with walls on all four it stays put.
        int tried = 0;
        while(isWall(directions[i], 0.5f)){
            Debug.Log("Finding new target...");
            i++;
            i %= directions.Length;
            if (++tried == directions.Length) return transform.position;
        }
        direction = directions[i];
        // Rounded to whole tiles. A stride of 0 gives the current tile, so a new target is picked
        // on the next move.
        return Vector3Int.RoundToInt(transform.position + direction * Random.Range(0, maxStride));
    }

    protected bool isWall(Vector2 dir, float dist = 0.5f)
    {
        return Physics.Raycast(transform.position, dir, dist, obstacleLayer);
    }
    
    /// <summary>
    /// Only a hit along the current axis (non-zero dot product) pushes the enemy back 3 tiles at
    /// six times its speed.
    /// </summary>
    public void KnockBack(Vector3 weaponDirection)
    {
        // Ignore knockback if not staggerable
        if (!staggerable)
        {
            return;
        }
        
        if (Vector3.Dot(weaponDirection, direction) != 0)
        {
            Debug.Log("Knockback " + Vector3.Dot(weaponDirection, direction));
            direction = weaponDirection;
            targetPosition = Vector3Int.RoundToInt(transform.position + weaponDirection * 3);
            staggered = true;
            movementSpeed = knockbackMovementSpeed;
        }
        
    }
    
}
