/*
 * Spins an arrow each frame and destroys it once its lifetime elapses or it touches a
 * Ground-tagged collider.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    public float arrowLifeTime;
    private float currentLifeTime;

    public Rigidbody rb;

    public void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    public void Update()
    {
        currentLifeTime += Time.deltaTime;
        // A fixed 2 degrees per frame, so spin speed follows frame rate.
        transform.Rotate(0, 0, 2);
        if (currentLifeTime >= arrowLifeTime)
        {
            Destroy(gameObject);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Ground")
        {
            Destroy(gameObject);
        }
    }
}
