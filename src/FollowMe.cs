/*
 * Each frame moves the object tagged with the tag field to this object's position plus offset. The
 * lookup runs once in Start, so if nothing matches, a warning is logged every frame.
 */
using UnityEngine;

public class FollowMe : MonoBehaviour
{
    public string tag;
    public Vector3 offset;

    private Transform target;

    void Start()
    {
        target = GameObject.FindGameObjectWithTag(tag)?.transform;
    }

    void Update()
    {
        if (target == null)
        {
            Debug.LogWarning("Plane with tag: " + tag + " doesn't exists.");
            return;
        }

        target.position = transform.position + offset;
    }
}
