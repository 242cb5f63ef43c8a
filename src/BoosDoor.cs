/*
 * Opens a two-leaf door when the player presses the action button inside its trigger while
 * GameManager.Instance.bossKey is set, and spends the key. Without the key, the player's TextBox
 * says a refusal. A sword entering the trigger hides ivy, pushes the player away and spawns
 * sparks. Update latches the press, and FixedUpdate swings the leaves and switches off the
 * BoxCollider once both the ivy and the opening have happened.
 */
using UnityEngine;

public class BoosDoor : MonoBehaviour
{
    public GameObject sparks, doorR, doorL, ivy;
    public float timer;
    bool open, ivyDestoyed, action, stepped;
    public void Update()
    {
        // A press is kept until a physics step has run, so OnTriggerStay sees it at any frame rate.
        action = Input.GetKeyDown(GameManager.Instance.actionButton) || action && !stepped;
        stepped = false;
    }
    public void FixedUpdate()
    {
        stepped = true;
        if(open)
        {
            // Each leaf turns one degree per fixed step until timer reaches 1.7 s. At Unity's
            // default 0.02 s step that is about 85 steps, so about 85 degrees.
            if(timer < 1.7)
            {
                timer += Time.fixedDeltaTime;
                doorR.transform.Rotate(0, -1f, 0);
                doorL.transform.Rotate(0, 1f, 0);
            }
        }
        // Both flags must be set before the BoxCollider goes off, and they can be set in either
        // order.
        if(ivyDestoyed == true && open == true)
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Sword")
        {
            ivy.SetActive(false);
            ivyDestoyed = true;
            // Only x and z of the direction from door to sword are used, so the push is
            // horizontal. VelocityChange makes it independent of the player's mass.
            Vector3 force = other.transform.position - transform.position;
            force.Normalize();     
            GameManager.Instance.player.GetComponent<Rigidbody>().AddForce(force.x * GameManager.Instance.knonkbackForce, 0, force.z * GameManager.Instance.knonkbackForce, ForceMode.VelocityChange);
            
        
            Instantiate(sparks, other.transform.position, transform.rotation);

            GameManager.Instance.player.GetComponent<TextBox>().Say("Can't \n Breake \n this!", 140, 1f);
        }
    }
    public void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player" && action && !open)
        {
            if(GameManager.Instance.bossKey == true)
            {
                // Clearing bossKey spends the key, and zeroing timer starts the swing from the
                // beginning.
                open = true;
                GameManager.Instance.bossKey = false;
                timer = 0;
            }
            else
            {
                GameManager.Instance.player.GetComponent<TextBox>().Say("I need \n the \n key", 135, 1f);

            }
        }
    }
}
