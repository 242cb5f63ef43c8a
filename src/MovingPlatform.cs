/*
 * Turns the platform one degree per frame about y. It parents the player while inside the trigger
 * so the player rides and turns with it, and leaving returns the player to the scene root.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    public void Update()
    {
        transform.Rotate(0, 1, 0);
    }
    public void OnTriggerEnter(Collider other)
    {
            if (other.tag == "Player")
            {
                other.transform.parent = transform;
            }
        
    }

    public void OnTriggerExit(Collider other)
    {
            if (other.tag == "Player")
            {
                other.transform.parent = null;
            }
    }

}
