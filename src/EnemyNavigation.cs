/*
 * Steers an instantiated enemy toward its goal with a NavMeshAgent and damages the object named
 * "Player" when close. Start enables the agent only on clones; FixedUpdate re-targets the goal
 * each step, runs the attack check and refills the attack timer.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyNavigation : MonoBehaviour
{

    NavMeshAgent agent;
   

    public Transform goal;

    private float attackCooldown;
    private float attackTimer;
    public float dmg;

    // Start is called before the first frame update
    void Start()
    {
        attackCooldown = 1f;
        // Starting full lets the first attack land at once; after that, at most one per second.
        attackTimer = 1f;
        agent = GetComponent<NavMeshAgent>();
        System.Random rand = new System.Random();
        agent.enabled = false;
       
        if (this.name.Contains("(Clone)") == true)
        {
            agent.enabled = true;
            agent.destination = goal.position;
            if (this.gameObject.tag == "Skeleton")
            {
                // Next excludes its upper bound, so priorities fall in 1–9, 11–19, 21–29 and 31–39
                // by type, keeping each type in its own band.
                agent.avoidancePriority = rand.Next(1, 10);
            }
            else if (this.gameObject.tag == "Minotaur")
            {
                agent.avoidancePriority = rand.Next(11, 20);
            }
            else if (this.gameObject.tag == "Spider")
            {
                agent.avoidancePriority = rand.Next(21, 30);
            }
            else if (this.gameObject.tag == "Mage")
            {
                agent.avoidancePriority = rand.Next(31, 40);
            }
        }

        
        
        
    }

    void FixedUpdate()
    {
        if (this.name.Contains("(Clone)") == true)
        {
            agent.destination = goal.position;
        }
        navigate();
        if (attackTimer < attackCooldown)
        {
            attackTimer += Time.deltaTime;
        }

    }
    private int navigate()
    {
        if (agent.enabled)
        {
            if(!agent.pathPending)
            {
                // Attacks only once no path is pending and while the path left is under 5.5 units
                // but over 0.1; minotaur hits also set the player's knockback.
                if (agent.remainingDistance < 5.5f && agent.remainingDistance > 0.1f)
                {
                    if(attackTimer >= attackCooldown)
                    {
                        
                        GameObject.Find("Player").GetComponent<PlayerHealth>().Damage(dmg);
                        attackTimer = 0;
                        if (this.gameObject.tag == "Minotaur")
                        {
                            GameObject.Find("Player").GetComponent<PlayerController>().setKnockback(true);
                        }
                    }
                }
               
            }
            
        }
       
        return 0;
    }
}
