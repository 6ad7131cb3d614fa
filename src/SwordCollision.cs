/*
 * Sword projectile behaviour: on any physical collision it knocks back and damages an Enemy,
 * bursts into four shard prefabs at its position and destroys itself. Trigger contacts with Fire
 * objects call Swap, and the projectile goes on.
 */
using UnityEngine;

public class SwordCollision : MonoBehaviour
{
    [SerializeField]
    private int damage = 1;
    /// <summary>
    /// Sword sets this when it fires the projectile; it is passed on to KnockBack.
    /// </summary>
    public Vector3 direction;
    private GameObject top_left;
    private GameObject top_right;
    private GameObject bottom_left;
    private GameObject bottom_right;

    private void Start()
    {
        top_left = (GameObject) Resources.Load("Zelda/prefabs/ShardTopLeft");
        top_right = (GameObject) Resources.Load("Zelda/prefabs/ShardTopRight");
        bottom_left = (GameObject) Resources.Load("Zelda/prefabs/ShardBottomLeft");
        bottom_right = (GameObject) Resources.Load("Zelda/prefabs/ShardBottomRight");
    }

    private void OnCollisionEnter(Collision collision)
    {
        GameObject gameObject = collision.gameObject;
        Debug.Log(collision.gameObject.name);
        if(gameObject.CompareTag("Enemy"))
        {
            collision.gameObject.GetComponent<EnemyMovement>().KnockBack(direction);
            // The damage defaults to 1 and can be changed in the Inspector through SerializeField.
            collision.gameObject.GetComponent<HasHealth>().AlterHealth(-damage);
        }
        SpawnShards();
        Destroy(this.gameObject);
    }

    private void SpawnShards(){
        // z is forced to 0, so the shards always appear on the z = 0 plane.
        Vector3 pos = new Vector3(transform.position.x, transform.position.y, 0);
        Quaternion rotate = Quaternion.identity;
        Instantiate(top_left, pos, rotate);
        Instantiate(top_right, pos, rotate);
        Instantiate(bottom_left, pos, rotate);
        Instantiate(bottom_right, pos, rotate);
    }
    private void OnTriggerEnter(Collider other){
        GameObject gameObject = other.gameObject;
        if(gameObject.CompareTag("Fire")){
            gameObject.GetComponent<FireSwap>().Swap();
        }
    }
}
