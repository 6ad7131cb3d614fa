/*
 * Rolls a ball from the horizontal and vertical input axes by adding acceleration to its Rigidbody
 * velocity each frame. It calls every registered delegate with each collision it enters.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZALVATOFunBallController : MonoBehaviour
{
    public delegate void VoidFunctionCollisionParam(Collision coll);

    /// <summary>
    /// Other code adds handlers to this list, and they run in list order on every OnCollisionEnter.
    /// </summary>
    public List<VoidFunctionCollisionParam> collision_callbacks = new List<VoidFunctionCollisionParam>();

    /// <summary>
    /// Units per second squared: with full right input and 1, velocity x grows by about 1 each
    /// second.
    /// </summary>
    public float acceleration = 1f;
    Rigidbody rb;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // This assignment replaces any other constraints on the Rigidbody, leaving only the z
        // position frozen.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
    }

    // Update is called once per frame
    void Update()
    {
        // Multiplying by Time.deltaTime makes the speed-up independent of frame rate.
        rb.velocity += new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")) * acceleration * Time.deltaTime;
    }

    void OnCollisionEnter(Collision collision)
    {
        foreach (VoidFunctionCollisionParam callback_func in collision_callbacks) {
            callback_func(collision);
        }
    }
}
