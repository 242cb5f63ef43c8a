/*
 * Training dummy: each sword entry spawns straw at strawSpawn and counts a hit on the linked
 * TutorialDoor. Arrows are only frozen, not counted.
 */
using UnityEngine;

public class Dummy : MonoBehaviour
{
    public GameObject door;
    public Transform strawSpawn;
    public GameObject straw;

    public void OnTriggerEnter(Collider other)
    {   
        if(other.tag == "Sword")
        {
            Instantiate(straw, strawSpawn.position, strawSpawn.rotation );
            // "Dummy" is the one caller name that Hit counts against dummyGoalHits.
            door.GetComponent<TutorialDoor>().Hit("Dummy");
        }
        if(other.tag == "Arrow")
        {
            other.GetComponent<Rigidbody>().isKinematic = true;
        }
    }
}
