/*
 * CharacterController player. Each frame it faces where the mouse ray meets the y = 0 plane, moves
 * relative to that facing by the input axes times velocidadMovimiento, then applies gravity
 * through a second Move. A sphere at the GroundCheck child tests whatIsGround. While grounded and
 * falling, vertical speed is held at floater so it does not keep building.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerM : MonoBehaviour
{
    CharacterController controller;
    public float velocidadMovimiento;
    public float velocidadSalto;
    public float gravedad = -9.8f;
    Vector3 velocidadGravedad;
    Transform groundCheck;
    bool isGrounded;
    public float  checkRadius;
    public float floater =-2f;
    public LayerMask whatIsGround;
    Camera mainCamera;

    private void Awake()
    {
        controller = GetComponent<CharacterController>();
        // transform.Find searches direct children only, so a child named GroundCheck must exist
        // for the ground test in Update.
        groundCheck = transform.Find("GroundCheck");
        mainCamera = FindObjectOfType<Camera>();
    }
    void Update()
    {

        #region Rotación

        Ray cameraRay = mainCamera.ScreenPointToRay(Input.mousePosition);
        // The plane sits at world height 0, not at the player's height. The look target is lifted
        // to the player's y so only yaw changes.
        Plane ground = new Plane(Vector3.up, Vector3.zero);
        isGrounded = Physics.CheckSphere(groundCheck.position, checkRadius, whatIsGround);

        if (ground.Raycast(cameraRay, out float position))
        {
            Vector3 pointTolook = cameraRay.GetPoint(position);
            transform.LookAt(new Vector3(pointTolook.x, transform.position.y, pointTolook.z));

        }

        #endregion

        #region Gravedad
        if(isGrounded && velocidadGravedad.y < 0)
        {
            velocidadGravedad.y = floater;
        }
        #endregion

        #region Movimiento
        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");
        // Because the axes use the player's own right and forward, Vertical moves toward the mouse
        // point and Horizontal strafes around it.
        Vector3 movimiento = transform.right * x + transform.forward * z;
        controller.Move(movimiento *velocidadMovimiento * Time.deltaTime);
        #endregion

        // For example, with gravedad -9.8 and a 0.02 s frame, y falls by 0.196 per frame until
        // grounding resets it to floater.
        velocidadGravedad.y += gravedad * Time.deltaTime;
        controller.Move(velocidadGravedad * Time.deltaTime);

    }

}
