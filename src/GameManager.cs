/*
 * Scene-surviving singleton that holds player state, player, enemy and turret tuning, and the
 * action key, all read through GameManager.Instance. Start spawns the player prefab at the object
 * tagged Spawn and sets currentHP and currentPlayerSpeed. Update re-finds the player each frame
 * and respawns it when currentHP is 0 or less. It also spawns a new player when the Spawn
 * reference is gone, as happens after a scene load.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Set by the first instance in Awake. Other scripts dereference it in Start and Update, so a
    /// GameManager must exist before they run.
    /// </summary>
    public static GameManager Instance;

    public GameObject player;
    public GameObject playerPrefab;
    GameObject spawn;


    [Header("Variables")]
    public float currentHP;                                         //Vida por defecto del jugador.
    public float currentPlayerSpeed;                                      //Velocidad por defecto del jugador.
    public int coins;
    public bool bossKey;
    public bool key;

    [Header("Stats")]
    public float maxHP;




    public float playerSpeed, dashForce, dashCD;
    public float swordDamage, knonkbackForce;

    public float bowDamage ,bowCD, playerBowSpeed;
    public float shieldCD, perfefctShieldTime, playerShieldSpeed;

    [Header("Enemy 01")]
    public float ratKnockbackForce;
    public float hPE01;
    public float damageE01;
    public float speedE01;


    [Header("Enemy 02")]
    public float hPE02;
    public float damageE02;
    public float speedE02;

    [Header("Enemy 03")]
    public float hPE03;
    public float damageE03;
    public float speedE03;

    [Header("Turret")]
    public float turretHP;
    public float bulletDamage;
    public float turretFireTime, refresh, turretFireRate;

    [Header("Setings")]
    public KeyCode actionButton;
    public bool pause;

    private void Awake()
    {
        MakeSingleton();
    }

    private void Start()
    {
        spawn = GameObject.FindGameObjectWithTag("Spawn");
        Instantiate(playerPrefab, spawn.transform.position, spawn.transform.rotation);
        currentPlayerSpeed = playerSpeed;
        currentHP = maxHP;
    }

    private void Update()
    {
        // Looked up every frame because deaths and scene loads replace the player object.
        player = GameObject.FindGameObjectWithTag("Player");
        if (currentHP <= 0)
        {
            PlayerDeath();
        }
        // This object survives scene loads but the old Spawn object does not. The null check spots
        // the new scene and places a player at its spawn point, and currentHP carries over.
        if (spawn == null)
        {
            spawn = GameObject.FindGameObjectWithTag("Spawn");
            Instantiate(playerPrefab, spawn.transform.position, spawn.transform.rotation);
        }

    }
    private void PlayerDeath()
    {
        Destroy(player);
        // HP is refilled at once, so this runs once per death even though Destroy only takes
        // effect at frame end.
        currentHP = maxHP;
        Instantiate(playerPrefab, spawn.transform.position, spawn.transform.rotation);
    }
    /// <summary>
    /// A later duplicate, such as one placed in a newly loaded scene, destroys itself, so the first
    /// instance's values persist.
    /// </summary>
    private void MakeSingleton()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
