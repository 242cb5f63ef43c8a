/*
 * Arrow target: it freezes the arrow by making its Rigidbody kinematic, reports a hit to the
 * linked TutorialDoor and spawns splinters at the arrow.
 */
using UnityEngine;

public class Dianna : MonoBehaviour
{
    public GameObject door, splinters;

    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Arrow")
        {
            other.GetComponent<Rigidbody>().isKinematic = true;
            // TutorialDoor.Hit lowers dianaGoalHits for any name other than "Dummy".
            door.GetComponent<TutorialDoor>().Hit("Diana");
            Instantiate(splinters, other.transform.position, other.transform.rotation);
        }
    }
}
