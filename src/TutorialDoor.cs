/*
 * Training-gated door. Dianna and Dummy call Hit to count down dianaGoalHits and dummyGoalHits.
 * When the player presses the action button in the trigger while holding GameManager.Instance.key,
 * the door opens only if both counts are at or below zero, and it spends the key. Otherwise the
 * player's TextBox names what is missing. The press is latched in Update until a FixedUpdate runs,
 * and FixedUpdate swings the leaves.
 */
using UnityEngine;

public class TutorialDoor : MonoBehaviour
{
    public GameObject doorR, doorL;
    public float timer;
    public bool open;
    bool action, stepped;

    [Header("Goals")]
    public int dianaGoalHits, dummyGoalHits;

    private void Update()
    {
        // A press is kept until a physics step has run, so OnTriggerStay sees it at any frame rate.
        action = Input.GetKeyDown(GameManager.Instance.actionButton) || action && !stepped;
        stepped = false;
    }
    private void FixedUpdate()
    {
        stepped = true;
        if (open)
        {
            // Each leaf turns 2.7 degrees per step until timer reaches 0.65 s. At a 0.02 s step
            // that is 33 steps, about 89 degrees.
            if (timer < 0.65f)
            {
                timer += Time.fixedDeltaTime;
                doorR.transform.Rotate(0, -2.7f, 0);
                doorL.transform.Rotate(0, 2.7f, 0);
            }
        }
    }
    public void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player" && action && !open)
        {
            if (GameManager.Instance.key == true)
            {
                // Counts can drop below zero, so extra hits never block the door. Disabling the
                // collider below ends further trigger checks.
                if (dianaGoalHits <= 0 && dummyGoalHits <= 0)
                {
                    gameObject.GetComponent<BoxCollider>().enabled = false;
                    open = true;
                    GameManager.Instance.key = false;
                    timer = 0;
                }
                else
                {
                    other.GetComponent<TextBox>().Say("I need\nto train\nmore", 135, 1f);
                }
            }
            else
            {
                other.GetComponent<TextBox>().Say("Where's\nmy\nkey?", 135, 1f);
            }
        }
    }

    /// <summary>
    /// Any caller other than "Dummy" counts as a target hit, and neither count stops at zero.
    /// </summary>
    public void Hit(string caller)
    {
        if (caller == "Dummy")
        {
            dummyGoalHits--;
        }
        else
        {
            dianaGoalHits--;
        }
    }
}
