/*
 * Spins a projectile about its z axis and destroys it after bulletLifeTime seconds; its travel
 * comes from the impulse Turret gives it at spawn. Touching the player knocks them back, subtracts
 * bulletDamage from currentHP and shows "Ouch!". Ground or shield contact just destroys it.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float bulletLifeTime;
    float currentLifeTime;


    
    void Update()
    {
        currentLifeTime += Time.deltaTime;
        transform.Rotate(0f, 0f, 3.5f);
        if(currentLifeTime >= bulletLifeTime)
        {
            Destroy(gameObject);
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            Vector3 force = other.transform.position - transform.position;
            force.Normalize();
            // The direction from bullet to player pushes the player away from the hit, and
            // VelocityChange ignores mass.
            GameManager.Instance.player.GetComponent<Rigidbody>().AddForce(force * GameManager.Instance.knonkbackForce, ForceMode.VelocityChange);
            GameManager.Instance.currentHP -= GameManager.Instance.bulletDamage;
            Destroy(gameObject);
            GameManager.Instance.player.GetComponent<TextBox>().Say("Ouch!", 270, 0.3f);
        }
        if(other.tag == "Ground" || other.tag == "Shield")
        {
            Destroy(gameObject);
        }
    }
}
