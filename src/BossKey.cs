/*
 * Spins a pickup until the player presses the action button inside its sphere trigger. It then
 * sets GameManager.Instance.bossKey, reparents itself 0.7 above the player, and rises, spins and
 * shrinks until counter reaches get, when it is destroyed. FixedUpdate marks that a physics step
 * has run, and OnTriggerStay is called after that step while the latched press is still set.
 */
using UnityEngine;

public class BossKey : MonoBehaviour
{
    public bool collected;
    public float counter, get;
    bool action, stepped;
    private void Update()
    {
        // A press is kept until a physics step has run, so OnTriggerStay sees it at any frame rate.
        action = Input.GetKeyDown(GameManager.Instance.actionButton) || action && !stepped;
        stepped = false;
        if (!collected)
        {
            transform.Rotate(0, 5, 0);
        }
        if (collected == true)
        {
            counter += Time.deltaTime;
            transform.localPosition += new Vector3(0, 1f, 0) * Time.deltaTime;
            transform.Rotate(0, 12, 0);
            // At 0.6 per second, a unit scale reaches zero after about 1.67 s, so get decides how
            // far the shrink goes before Destroy.
            transform.localScale -= new Vector3(0.6f, 0.6f, 0.6f) * Time.deltaTime;
            if (counter >= get)
            {
                Destroy(gameObject);
            }
        }
    }
    private void FixedUpdate()
    {
        stepped = true;
    }
    public void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player" && action)
        {
            // Turning the collider off first ends trigger callbacks, so a held press grants the
            // key only once.
            gameObject.GetComponent<SphereCollider>().enabled = false;
            GameManager.Instance.bossKey = true;
            transform.parent = other.transform;
            transform.localPosition = new Vector3(0, 0.7f, 0);
            collected = true;
        }
    }
}
