/*
 * NavMeshAgent enemy that patrols between point01 and point02 and chases the player while any
 * collider on the objective layer lies within visionRadius. It falls back to point01 after three
 * seconds of standing still. Start loads HP, damage and speed from GameManager by enemyType.
 * Touching the player or a shield stuns it: speed drops to 0 and its capsule becomes solid, and
 * Update's stun clock later restores both. Sword and arrow hits lower currentHp, while arrowDef
 * enemies catch arrows instead.
 */
using UnityEngine;
using UnityEngine.AI;

public class Enemy : MonoBehaviour
{
    [SerializeField] public Transform target;
    public Transform point01 , point02;
    public bool canAtk;
    float visionRadius;
    public LayerMask objective;
    NavMeshAgent _agent;
    public Rigidbody rb;
    public int enemyType;
    public float currentHp, currentDamage, defSpeed;
    Vector3 targetVector;
    public bool arrowDef, stunt;
    float stuntTime, looking;
    public  GameObject furr, cheese;
   

    void Start()
    {
        _agent = GetComponent<NavMeshAgent>();
        target = point01;
        targetVector = target.position;
        _agent.SetDestination(targetVector);
        stuntTime = 0;
        rb =GetComponent<Rigidbody>();



        // With any other enemyType, the public fields keep their inspector values and visionRadius
        // stays 0.
        switch(enemyType)
        {
            case 1:
                currentHp = GameManager.Instance.hPE01;
                currentDamage = GameManager.Instance.damageE01;
                defSpeed = GameManager.Instance.speedE01;
                visionRadius =  8f;
                arrowDef = false;
                break;

            case 2:
                currentHp = GameManager.Instance.hPE02;
                currentDamage = GameManager.Instance.damageE02;
                defSpeed = GameManager.Instance.speedE02;
                visionRadius = 11f;
                arrowDef = false;
                break;
            case 3:
                currentHp = GameManager.Instance.hPE03;
                currentDamage = GameManager.Instance.damageE03;
                defSpeed = GameManager.Instance.speedE03;
                visionRadius = 6f;
                arrowDef = true;
                break;
        }
        _agent.speed = defSpeed;

        
    }
    public void Update()
    {
        // The chase check comes after the waypoint checks in this method, so while it is true it
        // overrides the patrol destination every frame.
        canAtk = Physics.CheckSphere(transform.position, visionRadius, objective);
        if(currentHp <= 0)
        {
            Destroy(point01.gameObject);
        }    

        if(stunt)
        {
            stuntTime += Time.deltaTime;
            cheese.transform.Rotate(0, -8, 0);
            // After a stun, the body becomes kinematic at 0.2 s, which ends any shield knockback.
            // From 1.5 s the capsule is a trigger again and speed returns to defSpeed.
            if(stuntTime >= 0.2)
            {
                rb.isKinematic = true;
            }
            if(stuntTime >= 1.5)
            {
                gameObject.GetComponent<CapsuleCollider>().isTrigger = true;
                _agent.speed = defSpeed;
                cheese.SetActive(false);
            }
        }

        // A destroyed target, such as a player object replaced on respawn, compares equal to null,
        // which restarts the patrol.
        if(target == null)
        {
            target = point01;
            targetVector = target.position;
            _agent.SetDestination(targetVector);
        }
        // Arrival is measured on the x–z plane only. For example, with stoppingDistance 0.5, being
        // within 0.6 units of point01 switches the target to point02.
        if(new Vector3(transform.position.x - point01.position.x, 0, transform.position.z - point01.position.z).magnitude <= _agent.stoppingDistance + 0.1f)
        {
            target = point02;
            targetVector = target.position;
            _agent.SetDestination(targetVector);
        }
        if(new Vector3(transform.position.x - point02.position.x, 0, transform.position.z - point02.position.z).magnitude <= _agent.stoppingDistance + 0.1f)
        {
            target = point01;
            targetVector = target.position;
            _agent.SetDestination(targetVector);
        }
        if(canAtk)
        {
            target = GameManager.Instance.player.transform;
            targetVector = target.position;
            _agent.SetDestination(targetVector);
        }

        // looking is reset only when it fires, so still moments add up across the patrol until
        // they total three seconds.
        if (_agent.velocity.x == 0 && _agent.velocity.z == 0)
        {
            looking += Time.deltaTime;
            if (looking >= 3)
            {
                target = point01;
                targetVector = target.position;
                _agent.SetDestination(targetVector);
                looking = 0;
            }
        }

    }

    public void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            // Restarting the stun clock and halting the agent freezes the enemy. The player loses
            // currentDamage, and a non-trigger capsule makes the enemy solid while stunned.
            stuntTime = 0;
            _agent.speed = 0;
            stunt = true;
            Vector3 force = other.transform.position - transform.position;
            force.Normalize();
            GameManager.Instance.player.GetComponent<Rigidbody>().AddForce(force * GameManager.Instance.knonkbackForce, ForceMode.VelocityChange);
            GameManager.Instance.currentHP -= currentDamage;

            gameObject.GetComponent<CapsuleCollider>().isTrigger = false;
            GameManager.Instance.player.GetComponent<TextBox>().Say("Ouch!", 270, 0.7f);

        }

        if(other.tag == "Sword")
        {
            currentHp -= GameManager.Instance.swordDamage;
            Instantiate(furr, transform.position, transform.rotation);

        }
        if(other.tag == "Arrow" && arrowDef == false)
        {
            currentHp -= GameManager.Instance.bowDamage;
            Destroy(other.gameObject);
            Instantiate(furr, transform.position, transform.rotation);
        }
        // The arrow becomes kinematic and a child of the enemy, so it stays stuck and moves with
        // it.
        if(other.tag == "Arrow" && arrowDef == true)
        {
            other.GetComponent<Rigidbody>().isKinematic =true;
            other.transform.parent = transform;
        }

        if(other.tag == "Shield")
        {
            // The body must be non-kinematic for the impulse to act. The force points away from
            // the shield with size 2, and cheese spins in Update until the 1.5 s mark hides it.
            rb.isKinematic = false;
            stuntTime = 0;
            Vector3 knonback = other.transform.position - transform.position;
            knonback.Normalize();
            rb.AddForce(knonback* -2, ForceMode.Impulse);
            gameObject.GetComponent<CapsuleCollider>().isTrigger = false;
            _agent.speed = 0;
            stunt = true;
            cheese.SetActive(true);
        }

    }

}
