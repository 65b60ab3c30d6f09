/*
 * Removes this bullet when it collides with anything not tagged "Projectile".
 */
using UnityEngine;

public class MageBulletBehavior : MonoBehaviour {
    void OnCollisionEnter(Collision other)
    {
        // Destroy the bullet

        if(other.gameObject.tag != "Projectile")
        {
            Destroy(gameObject);
        }
       
    }
}
