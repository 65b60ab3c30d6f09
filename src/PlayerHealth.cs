using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    public Image healthbar; // Healthbar thing form UI
    float health;
    float maxhealth;
    public GameObject death;

    // Start is called before the first frame update
    void Start()
    {
        health = 100;
        maxhealth = 100;
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        // Fill is health as a fraction of max, e.g. 25 of 100 gives 0.25.
        healthbar.fillAmount = health/maxhealth;

        if (health <= 0)
        {
            death.SetActive(true);
        }
    }

    public void Damage(float dmg)
    {
        // Health is not clamped, so it can go below zero.
        health -= dmg; // take damage
    }

    public void restoreHealth()
    {
        health = maxhealth;
    }
}
