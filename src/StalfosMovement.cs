using UnityEngine;

/**
 * For movement choosing a direction and
 * moving towards new target position
 */
public class StalfosMovement: EnemyMovement
{
    protected override void Start()
    {
        base.Start();
        staggerable = true;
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
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * movementSpeed);
        Debug.DrawLine(transform.position, targetPosition);
    }
}
