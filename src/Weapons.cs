/*
 * Drives sword, bow and shield from key input each frame, with canSword, canBow and canShield
 * acting as locks so using one weapon blocks the others until its key is released. The bow charges
 * while held and fires on release only once the charge reaches GameManager's bowCD. The shield
 * works only after its cooldown elapses, and a well-timed block restarts that cooldown.
 */
using UnityEngine;

public class Weapons : MonoBehaviour
{
    public float bowForce;
    public float _shieldUp;
    public float _cDBowRate;
    public float _cDShieldRate;
    public KeyCode swordButton;
    public KeyCode bowButton;
    public KeyCode shieldButton;
    public GameObject sword;
    public GameObject bow;
    public GameObject shield;
    public Transform spawn;
    public Rigidbody arrowObj;
    public bool canSword, canBow, canShield;
    private bool fire;

    public void Start()
    {
        // Starting the cooldown at zero makes the shield wait a full shieldCD before its first use.
        _cDShieldRate = 0;
    }

    void Update()
    {
        #region Sword
        if (Input.GetKeyDown(swordButton) && canSword && !GameManager.Instance.pause)
        {
            sword.SetActive(true);
            canBow = false;
            canShield = false;
        }

        if (Input.GetKeyUp(swordButton) && sword.activeSelf)
        {
            sword.SetActive(false);
            canBow = true;
            canShield = true;
        }
        #endregion

        #region Bow
        // Charging runs only while the timer is below bowCD. For example, with bowCD 1 at 60 fps
        // it takes about 60 held frames to be ready.
        if (Input.GetKey(bowButton) && _cDBowRate < GameManager.Instance.bowCD && canBow && !GameManager.Instance.pause)
        {
            _cDBowRate += Time.deltaTime;
            GameManager.Instance.currentPlayerSpeed = GameManager.Instance.playerBowSpeed;
            bow.SetActive(true);
            canSword = false;
            canShield = false;
            fire = false;

            if(_cDBowRate >= GameManager.Instance.bowCD)
            {
                GameManager.Instance.player.GetComponent<TextBox>().Say("Redy!", 240, 0.5f);
            }

        }

        if (Input.GetKeyUp(bowButton) && _cDBowRate >= GameManager.Instance.bowCD)
        {
            GameManager.Instance.currentPlayerSpeed = GameManager.Instance.playerSpeed;
            Rigidbody arrow = Instantiate(arrowObj, spawn.position, spawn.rotation);
            arrow.AddForce(spawn.forward * bowForce, ForceMode.Impulse);
            bow.SetActive(false);
            _cDBowRate = 0;
            canSword = true;
            canShield = true;
            fire = true;
        }
        else if (Input.GetKeyUp(bowButton) && _cDBowRate < GameManager.Instance.bowCD && !fire && canBow)
        {
            GameManager.Instance.currentPlayerSpeed = GameManager.Instance.playerSpeed;
            bow.SetActive(false);
            _cDBowRate = 0;
            canSword = true;
            canShield = true;
            GameManager.Instance.player.GetComponent<TextBox>().Say("Patience", 230, 0.5f);
        }
        #endregion

        #region Shield
        // Runs every frame until the timer passes shieldCD, keeping the shield off meanwhile. Once
        // past, this block stops and canShield turns true, or, if the sword or bow is out, on its release.
        if(_cDShieldRate <= GameManager.Instance.shieldCD)
        {
            _cDShieldRate += Time.deltaTime;
            canShield = false;
            shield.SetActive(false);
            if (_cDShieldRate >= GameManager.Instance.shieldCD && !bow.activeSelf && !sword.activeSelf)
            {
                canShield = true;
            }
        }

        if (Input.GetKey(shieldButton) && canShield && !GameManager.Instance.pause)
        {
            // Measures how long the shield has been held, for the perfect-block check on enemy
            // contact.
            _shieldUp += Time.deltaTime;
            shield.SetActive(true);
            GameManager.Instance.currentPlayerSpeed = GameManager.Instance.playerShieldSpeed;
            canSword = false;
            canBow = false;
        }

        if(Input.GetKeyUp(shieldButton) && !bow.activeSelf && !sword.activeSelf)
        {
            _shieldUp = 0;
            shield.SetActive(false);
            GameManager.Instance.currentPlayerSpeed = GameManager.Instance.playerSpeed;
            canSword = true;
            canBow = true;
        }

        #endregion
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            // A hold of at least perfefctShieldTime resets the cooldown to zero, so the cooldown
            // block hides the shield and locks it for a full shieldCD.
            if(canShield && _shieldUp >= GameManager.Instance.perfefctShieldTime)
            {
                _cDShieldRate = 0;
                _shieldUp = 0;
            }
        }
    }
}
