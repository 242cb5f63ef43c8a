/*
 * Turret that tracks and fires at the player while the player stays in its trigger, and loses HP
 * to sword hits and arrows. At zero HP its head is destroyed and it is disabled. Start copies HP
 * and timings from GameManager. Shots come in bursts: cd counts time in range, a shot leaves every
 * fireRate seconds while cd is at most fireTime, and at refresh both counters reset.
 */
using UnityEngine;

public class Turret : MonoBehaviour
{

    /// <summary>
    /// hP keeps the starting value, while currentHP falls with damage.
    /// </summary>
    float hP;
    public float currentHP;

    public float force;
    public GameObject turret, turretHead, splinters;

    float fireTime, refresh, cd, fireRate, fireCd;
    public Transform spawn;
    public Rigidbody bulletObj;

    public void Start()
    {
        hP = GameManager.Instance.turretHP;
        fireTime = GameManager.Instance.turretFireTime;
        refresh = GameManager.Instance.refresh;
        fireRate = GameManager.Instance.turretFireRate;
        currentHP = hP;
    }

    public void Update()
    {
        if (currentHP <= 0)
        {
            Destroy(turretHead);
            turret.GetComponent<SphereCollider>().enabled = false;
            turret.GetComponent<Turret>().enabled = false;
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Sword")
        {
            currentHP -= GameManager.Instance.swordDamage;
            Instantiate(splinters, turretHead.transform.position, turretHead.transform.rotation);
        }
    }
    void OnTriggerStay(Collider other)
    {
        if(other.tag == "Player")
        {   
            // Time.deltaTime inside a physics callback returns the fixed step, so each Stay call
            // advances the timers by one step.
            fireCd += Time.deltaTime;
            cd += Time.deltaTime;

            Quaternion rot = Quaternion.LookRotation(other.transform.position - turretHead.transform.position);
            // Only the yaw is kept, so the head turns horizontally and never tilts.
            turretHead.transform.rotation = Quaternion.Euler(0, rot.eulerAngles.y , 0);

            // For example, with fireRate 0.5, fireTime 2 and refresh 4, shots leave at about 0.5,
            // 1.0, 1.5 and 2.0 s. None follow until cd reaches 4 and the cycle repeats.
            if(fireCd >= fireRate && cd <= fireTime)
            {
                Rigidbody bullet = Instantiate(bulletObj, spawn.position, spawn.rotation);
                bullet.AddForce(spawn.forward * force, ForceMode.Impulse);
                fireCd = 0;
            }
            if(cd >= refresh)
            {
                fireCd = 0;
                cd = 0;
            }
        }
        // An arrow deals bowDamage on the first step it overlaps and is then destroyed.
        if(other.tag == "Arrow")
        {
            currentHP -= GameManager.Instance.bowDamage;
            Destroy(other.gameObject);
            Instantiate(splinters, turretHead.transform.position, turretHead.transform.rotation);
        }
    }
}
