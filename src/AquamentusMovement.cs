/*
 * Paces Aquamentus back and forth along the x axis and, on a timer, roars and fires a
 * three-fireball spread aimed at the Player object. Two countdowns drive it: directionChangeTimer
 * reverses the walk and attackTimer triggers an attack. Both are refilled with Random.Range(2, 4),
 * which for ints yields 2 or 3 seconds.
 */
using UnityEngine;

public class AquamentusMovement : EnemyMovement
{
    private float directionChangeTimer;
    private float attackTimer;
    private Animator animator;
    private GameObject fireballPrefab;
    private AudioClip roar;
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();

        // roar
        attackTimer = Random.Range(2, 4);
        // Set new direction
        directionChangeTimer = Random.Range(2, 4);
        direction = new Vector3(-1f, 0f, 0f);

        animator = GetComponent<Animator>();
        obstacleLayer = LayerMask.GetMask("Wall", "InnerWall");

        // Get prefab
        fireballPrefab = (GameObject)Resources.Load("Zelda/prefabs/Fireball");
        roar = Resources.Load<AudioClip>("Zelda/audio/AquamentusRoar");
    }

    // Update is called once per frame
    protected override void Move()
    {
        // Reverses when its timer runs out or when a raycast as long as the collider's width hits
        // a wall. The x < 71 check then overrides the flip, so left of that line it always heads
        // right.
        if (directionChangeTimer <= 0 || isWall(direction, box_col.size.x))
        {
            // Set new direction
            directionChangeTimer = Random.Range(2, 4);
            direction *= -1;

            if(transform.position.x < 71){
                direction = Vector3.right;
            }
        }
        if (attackTimer <= 0)
        {
            AudioSource.PlayClipAtPoint(roar, Camera.main.transform.position);

            attackTimer = Random.Range(2, 4);

            // Toggles the attacking flag rather than setting it, so the animation state flips on
            // each volley.
            animator.SetBool("attacking", !animator.GetBool("attacking"));

            Vector3 link_dir = (GameObject.Find("Player").transform.position - transform.position).normalized;

            GameObject f1 = Instantiate(fireballPrefab, transform, false);
            f1.GetComponent<Projectile>().SetDirection(link_dir.x, link_dir.y);

            GameObject f2 = Instantiate(fireballPrefab, transform, false);
            f2.GetComponent<Projectile>().SetDirection(link_dir.x, link_dir.y + 0.5f);

            GameObject f3 = Instantiate(fireballPrefab, transform, false);
            f3.GetComponent<Projectile>().SetDirection(link_dir.x, link_dir.y - 0.5f);
        }
        directionChangeTimer -= Time.deltaTime;
        attackTimer -= Time.deltaTime;
        transform.position += direction * Time.deltaTime * movementSpeed;
    }
}
