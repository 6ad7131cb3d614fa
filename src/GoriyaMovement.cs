/*
 * Walks a Goriya between random grid targets like the base enemy and keeps its animator facing in
 * step with direction. Every 6 to 11 seconds it throws a boomerang. The boomerang child is created
 * once in Start and reused, shown only while GoriyaThrow's flight coroutine runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoriyaMovement : EnemyMovement
{
    private Animator animator;
    private float attackTimer;
    private GameObject boomerang;

    // Start is called before the first frame update
    protected override void Start()
    {
        staggerable = true;
        base.Start();
        animator = GetComponent<Animator>();
        attackTimer = Random.Range(6, 12);
        boomerang = Instantiate((GameObject)Resources.Load("Zelda/prefabs/GoriyaBoomerang"), transform, false);
        boomerang.transform.parent = transform;
        boomerang.SetActive(false);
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

        // Set animator direction
        if (direction == Vector3.up)
        {
            animator.SetInteger("direction", 0);
        } else if (direction == Vector3.down)
        {
            animator.SetInteger("direction", 1);
        } else if (direction == Vector3.left)
        {
            animator.SetInteger("direction", 2);
        } else if (direction == Vector3.right)
        {
            animator.SetInteger("direction", 3);
        }
        
        attackTimer -= Time.deltaTime;
        // throw boomerang
        if (attackTimer <= 0)
        {
            StartCoroutine(ThrowBoomerang());
        }
        
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * movementSpeed);
    }
    
    private IEnumerator ThrowBoomerang()
    {
        // Stops walking for the throw and resets the timer at once, so Move does not start a
        // second throw on the next frame; walking resumes at speed 2 once the boomerang is back.
        movementSpeed = 0f;
        attackTimer = Random.Range(6, 12);
        boomerang.SetActive(true);
        yield return StartCoroutine(boomerang.GetComponent<GoriyaThrow>().boomerangFlight(transform.position, direction));
        boomerang.transform.position = transform.position;
        boomerang.SetActive(false);
        movementSpeed = 2f;
    }
}
