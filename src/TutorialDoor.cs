using UnityEngine;

public class TutorialDoor : MonoBehaviour
{
    public GameObject doorR, doorL;
    public float timer;
    public bool open;

    [Header("Goals")]
    public int dianaGoalHits, dummyGoalHits;

    private void FixedUpdate()
    {
        if (open)
        {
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
        if (other.tag == "Player" && Input.GetKeyDown(GameManager.Instance.actionButton) && !open)
        {
            if (GameManager.Instance.key == true)
            {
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
