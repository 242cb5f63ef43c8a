/*
 * Keeps a trigger under the player at height killBoxPosition, following the player's x and z every
 * frame. Entering it sets currentHP to 0, which GameManager's next Update treats as a death and
 * respawn.
 */
using UnityEngine;

public class KillBox : MonoBehaviour
{
    public GameObject target;
    public float killBoxPosition;

    public void Update()
    {
        target = GameObject.FindGameObjectWithTag("Player");
        if(target != null)
        {
            transform.position = new Vector3(target.transform.position.x, killBoxPosition, target.transform.position.z);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            GameManager.Instance.currentHP = 0;
        }
    }
}
