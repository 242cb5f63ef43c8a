/*
 * Spins the effect speedRotation degrees per frame and destroys it once lifeTime has counted down
 * to zero.
 */
using UnityEngine;

public class Particles : MonoBehaviour
{
    public float lifeTime, speedRotation;

    private void Update()
    {
        lifeTime -= Time.deltaTime;
        transform.Rotate(0, speedRotation, 0);

        if(lifeTime <= 0)
        {
            Destroy(gameObject);
        }
    }
}
