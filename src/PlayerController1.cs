/*
 * Rigidbody player control. Update scales the raw input axes by
 * GameManager.Instance.currentPlayerSpeed, faces the ground point under the mouse and triggers a
 * dash once the cooldown allows. FixedUpdate writes the result into the Rigidbody's velocity,
 * keeping its vertical part except upward speeds above 2.
 */
using UnityEngine;

public class PlayerController1 : MonoBehaviour
{
    public float gravedad;
    float _dash;
    public KeyCode dashBotton;

    public Rigidbody rb;
    Vector3 moveInput;
    Vector3 moveVelocity;

    private Camera mainCamera;
    public bool isGrounded;
    public float checkRadius;
    public LayerMask whatIsGround;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
        mainCamera = FindObjectOfType<Camera>();
    }

    void Update()
    {
        moveInput = new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical"));
        moveVelocity = moveInput * GameManager.Instance.currentPlayerSpeed;

        Ray cameraRay = mainCamera.ScreenPointToRay(Input.mousePosition);
        float rayLength =100f;

        // Only whatIsGround colliders within 100 units count. While paused, or with nothing under
        // the cursor, the facing is left unchanged; flattening y keeps the turn horizontal.
        if(Physics.Raycast(cameraRay, out RaycastHit pointTohit, rayLength, whatIsGround) && !GameManager.Instance.pause)
        {
            Vector3 pointTolookAt = pointTohit.point;
            pointTolookAt.y = transform.position.y;
            transform.LookAt(pointTolookAt);
        }
        
        // _dash counts up to dashCD and stops there, so a dash is ready dashCD seconds after the
        // last one.
        if (_dash < GameManager.Instance.dashCD)
        {
            _dash += Time.deltaTime;
        }
        // A dash with input follows the raw axes, so a diagonal (1,0,1) pushes about 1.41 times
        // harder than (1,0,0). With no input, the check below dashes along the facing. Only one of
        // the two can fire per frame, because each resets _dash.
        if (Input.GetKey(dashBotton) && _dash >= GameManager.Instance.dashCD)
        {
            if (moveVelocity.x != 0 || moveVelocity.z != 0)
            {
                rb.AddForce(moveInput * GameManager.Instance.dashForce, ForceMode.VelocityChange);
                _dash = 0;
            }
        }
        if (Input.GetKey(dashBotton) && _dash >= GameManager.Instance.dashCD && moveVelocity.x == 0 && moveVelocity.z == 0)
        {
            rb.AddForce(transform.forward * GameManager.Instance.dashForce, ForceMode.VelocityChange);
            _dash = 0;
        }
    }

    private void FixedUpdate()
    {
        // Keeping rb.velocity.y lets gravity act. Upward speed above 2 is zeroed, so a bounce at 3
        // becomes 0.
        moveVelocity.y = rb.velocity.y;
        if(moveVelocity.y > 2)
        {
            moveVelocity.y = 0;
        }
        rb.velocity = moveVelocity;
    }
}
