/*
 * Eases the camera toward the object tagged Player plus offset on each physics step. It looks that
 * object up every frame, so a respawned player is picked up.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;
    public float smoothSpeed;
    public Vector3 offset;

    void FixedUpdate()
    {
        if (target != null)
        {
            Vector3 desiredPosition = target.position + offset;
            // smoothSpeed is the fraction of the remaining gap closed per step. For example, 0.1
            // covers a tenth each step, 1 snaps, and 0 never moves.
            Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed);
            transform.position = smoothedPosition;
        }
    }

    void Update()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");

        if(player != null)
        {
            target = player.transform;
        }
        
    }


}
