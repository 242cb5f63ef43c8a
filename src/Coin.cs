/*
 * Spins a coin until the player enters its sphere trigger. It then adds one to
 * GameManager.Instance.coins, attaches itself above the player, and rises, spins and shrinks until
 * counter reaches get, when it is destroyed.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    public bool collected;
    public float counter, get;
    void  Update()
    {
        if(!collected)
        {
            transform.Rotate(0, 5, 0);
        }
        if (collected == true)
        {
            counter += Time.deltaTime;
            transform.localPosition += new Vector3(0, 3, 0)*Time.deltaTime;
            transform.Rotate(0, 18, 0);
            transform.localScale -= new Vector3(0.7f, 0.7f, 0.7f) *Time.deltaTime;
            if(counter >= get)
            {
                Destroy(gameObject);
            }
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            // Disabling the collider before counting stops further trigger calls, so the coin is
            // counted once.
            gameObject.GetComponent<SphereCollider>().enabled = false;
            GameManager.Instance.coins++;
            transform.parent = other.transform;
            transform.localPosition = new Vector3(0, 0.7f, 0);
            collected = true;
        }
    }
}
