/*
 * Tracks one enemy's health and status effects. Collisions with tagged projectiles cut health or
 * set the slow and poison flags; FixedUpdate then runs the timed effects, lets clone mages fire at
 * the player, and at zero health destroys the enemy, reports the death to the EnemySpawning on the
 * object named "Enemy" and, for spiders, leaves a web.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyBehavior : MonoBehaviour
{
    public float health;
    public GameObject web;

    public GameObject mageBullets;
    public Transform mageBulletSpawn;

    private float fireRate;

    private float slowTimer;
    private float slowCooldown;

    private float poisonTimer;
    private float poisonCooldown;

    private bool slow;
    private bool poisoned;
    EnemySpawning round;
    bool canShoot;


    private float mageTimer;
    private float mageCooldown;

    // Start is called before the first frame update
    void Start()
    {
        GameObject levelController = GameObject.Find("Enemy");
        round = levelController.GetComponent<EnemySpawning>();

        slow = false;
        poisoned = false;
        canShoot = false;


        // Speed given to each mage bullet along its forward direction.
        fireRate = 50;

        slowTimer = 0;
        slowCooldown = 5;

        poisonTimer = 0;
        poisonCooldown = 5;

        mageTimer = 0;
        mageCooldown = 2;

    }

    private void FixedUpdate()
    {
        if (health <= 0)
        {


            // Destroy takes effect at the end of the frame, so disabling the component stops a
            // second FixedUpdate in that frame from counting the death again.
            Destroy(gameObject);

            round.decrementEnemyCount();
            enabled = false;
            // Only instantiated copies, which Unity names with a "(Clone)" suffix, drop a web,
            // placed at height 0.5 under the spider.
            if (gameObject.tag.Equals("Spider") && this.name.Contains("(Clone)"))
            {

                Vector3 newPos = new Vector3(transform.position.x, .5f, transform.position.z);
                Instantiate(web, newPos, transform.rotation);

            }

        }
        if (poisoned)
        {
            if (poisonTimer < poisonCooldown)
            {
                poisonTimer += Time.deltaTime;
                // Each step takes 2% of the current health, so 100 becomes 98 and then 96.04;
                // poison alone only shrinks health by a fraction.
                health -= (health * 0.02f);

            }
            else
            {
                poisoned = false;
                poisonTimer = 0;
            }

        }
        if (slow)
        {
            // Speed is halved only while the timer is at zero, so more ice hits during a slow do
            // not stack; it is doubled back after 5 seconds.
            if(slowTimer == 0)
            {
                GetComponent<NavMeshAgent>().speed *= 0.5f;
                slowTimer += Time.deltaTime;

            }
            else if(slowTimer < slowCooldown)
            {

                slowTimer += Time.deltaTime;

            }
            else
            {
                slow = false;
                slowTimer = 0;
                GetComponent<NavMeshAgent>().speed *= 2f;

            }

            
        }


        if(this.name.Contains("(Clone)") && this.tag.Equals("Mage") && this.isActiveAndEnabled)
        {
            // Mages shoot only with less than 51 units of path left; their timer runs only then
            // and fires once it passes 2 seconds.
            if (GetComponent<NavMeshAgent>().remainingDistance < 51)
            {
                canShoot = true;
            }
            else
            {
                canShoot = false;
            }

            if(canShoot == true)
            {
                if(mageTimer > mageCooldown && this.isActiveAndEnabled)
                {
                    transform.LookAt(GameObject.Find("Player").transform); 
                    GameObject bullet = Instantiate(mageBullets, mageBulletSpawn.position, mageBulletSpawn.rotation);
                    bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward * fireRate;
                    mageTimer = 0;
                }
                else
                {
                    mageTimer += Time.deltaTime;
                }

                
            }
        }


    }
    private void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.tag == "Bullet")
        {
            
                health -= 10f;
        }

        if (collision.gameObject.tag == "Ice Bullet")
        {
            health -= 10f;
            slow = true;
        }

        if(collision.gameObject.tag == "AOE")
        {
            health -= 50;
        }

        // Poison deals no direct damage, and a new hit while poisoned keeps the running timer.
        if(collision.gameObject.tag == "Poison Bullet")
        {
            print("Poison Applied");
            poisoned = true;
        }


    }

    

}
