/*
 * Moves a gel one tile at a time in short hops, using the inherited random target only to choose
 * the hop direction. Move picks a new target when a wall is ahead or the target is reached, and
 * starts a hop coroutine whenever none is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GelMovement : EnemyMovement
{
    private bool hopping = false;

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        // Set after base.Start, so the normalSpeed and knockbackMovementSpeed computed there come
        // from the inspector value, not 5.15.
        movementSpeed = 5.15f;
    }

    // Update is called once per frame
    protected override void Move()
    {
        if (isWall(direction))
        {
            targetPosition = getNewTargetPosition();

        } else if (Vector3.Distance(transform.position, targetPosition) < 0.01f)
        {
            transform.position = targetPosition;
            targetPosition = getNewTargetPosition();
        }
        if (!hopping)
        {
            hopping = true;
            StartCoroutine(hopDirection(direction));
        }
        Debug.DrawLine(transform.position, targetPosition);
    }
    
    protected IEnumerator hopDirection(Vector3 unitDir)
    {
        Vector3 destinationTile = Vector3Int.RoundToInt(transform.position + unitDir);
        Debug.DrawLine(transform.position, destinationTile, Color.red);

        // Go to next tile
        while (Vector3.Distance(transform.position, destinationTile) > 0.1f)
        {
            Debug.DrawLine(transform.position, destinationTile, Color.red);
            transform.position = Vector3.MoveTowards(transform.position, destinationTile, Time.deltaTime * movementSpeed);
            yield return null;
        }

        transform.position = destinationTile;
        // Random pause of 0 to 1 second between hops before the next one may start.
        yield return new WaitForSeconds(Random.Range(0f, 1f));
        hopping = false;
    }
}
