/*
 * Runs the wave loop. SpawnEnemies re-invokes itself: every 5 seconds it picks one of three spawn
 * points and makes at most one of each enemy type still under the round's quota, sending each
 * toward goalObject. EnemyBehavior lowers enemyCount on each death; when a call finds it at zero,
 * the round advances, webs are cleared, player health is restored and the next round starts 10
 * seconds later. FixedUpdate hides the large round banner two seconds after each round begins.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
public class EnemySpawning : MonoBehaviour
{
    public Transform spawn_window;
    public Transform spawn_archway;
    public Transform spawn_portal;

    public GameObject skeleton;
    public GameObject minotaur;
    public GameObject mage;
    public GameObject spider;
    public GameObject goalObject;

    public Text roundText;
    public Text roundTextLarge;

    private GameObject[] spiderWebs;

    PlayerHealth player;
    private Transform spawn;
    System.Random rand;
    private int randSpawn;
    //wave start
    private int enemyCount;

    /// <summary>
    /// Index into the quota tables, 0 to 4; it wraps, unlike roundNumberPlus, which is the round
    /// number shown.
    /// </summary>
    private int roundNumber;
    private int roundNumberPlus;

    private int curSkeletons;
    private int curMinotaurs;
    private int curMages;
    private int curSpiders;

    private int[] skeletons;
    private int[] minotaurs;
    private int[] mages;
    private int[] spiders;

    private float textTimeout;
    private float textTimeoutCounter;

  


    // Start is called before the first frame update
    void Start()
    {
        roundNumber = 0;
        

        GameObject player = GameObject.Find("Player");

        this.player = player.GetComponent<PlayerHealth>();
        rand = new System.Random();

        // Quotas per round index, read column by column: index 2 gives 15 skeletons, 20 spiders, 4
        // mages and no minotaurs, 39 enemies in all.
        skeletons = new int[] { 5, 10, 15, 20, 30 };
        spiders = new int[] { 0, 15, 20, 25, 40 };
        mages = new int[] { 0, 0, 4, 8, 12 };
        minotaurs = new int[] { 0, 0, 0, 2, 5 };

        curSkeletons = 0;
        curSpiders = 0;
        curMinotaurs = 0;
        curMages = 0;

        enemyCount = skeletons[roundNumber] + spiders[roundNumber] + minotaurs[roundNumber] + mages[roundNumber];
        // Invoke follows scaled time, so the spawn loop halts while a menu holds time at zero.
        Invoke("SpawnEnemies", 5f);

        roundNumberPlus = roundNumber + 1;

        roundTextLarge.text = "Round: " + roundNumberPlus.ToString();
        roundText.text = "Round: " + roundNumberPlus.ToString();
        textTimeoutCounter = 0;
        textTimeout = 2f;

    }

    private void FixedUpdate()
    {
        if (textTimeoutCounter >= textTimeout)
        {
            roundTextLarge.text = " ";
            // -1 marks the banner as hidden and stops the count until a new round sets it back to
            // 0.
            textTimeoutCounter = -1;

        }
        else if(textTimeoutCounter !=-1)
        {
            textTimeoutCounter += Time.deltaTime;
        }

        
    }

    public void decrementEnemyCount()
    {
        enemyCount -= 1;
    }
    private void SpawnEnemies()
    {
        // Next(1, 4) yields 1, 2 or 3, one per spawn point; every type spawned in this call shares
        // it.
        randSpawn = rand.Next(1, 4);
        if (randSpawn == 1)
        {
            spawn = spawn_window;
        }
        else if(randSpawn == 2)
        {
            spawn = spawn_archway;
        }
        else
        {
            spawn = spawn_portal;
        }
        
        // One of each type per call, so round index 0's five skeletons take five calls, 20 seconds
        // from first to last.
        if (curSkeletons < skeletons[roundNumber])
        {
            GameObject newSkeleton = Instantiate(skeleton, spawn.position, transform.rotation);
            newSkeleton.GetComponent<EnemyNavigation>().goal = goalObject.transform;
            newSkeleton.GetComponent<NavMeshAgent>().enabled = true;


            curSkeletons = curSkeletons + 1;
        }
        if (curSpiders < spiders[roundNumber])
        {
            GameObject newSpider = Instantiate(spider, spawn.position, transform.rotation);
            newSpider.GetComponent<EnemyNavigation>().goal = goalObject.transform;
            newSpider.GetComponent<NavMeshAgent>().enabled = true;


            curSpiders = curSpiders + 1;
        }
        if (curMinotaurs < minotaurs[roundNumber])
        {
            GameObject newMinotaur = Instantiate(minotaur, spawn.position, transform.rotation);
            newMinotaur.GetComponent<EnemyNavigation>().goal = goalObject.transform;
            newMinotaur.GetComponent<NavMeshAgent>().enabled = true;


            curMinotaurs = curMinotaurs + 1;
        }
        if (curMages < mages[roundNumber])
        {
            GameObject newMage = Instantiate(mage, spawn.position, transform.rotation);
            newMage.GetComponent<EnemyNavigation>().goal = goalObject.transform;
            newMage.GetComponent<NavMeshAgent>().enabled = true;


            curMages = curMages + 1;
        }
        // Checked only after spawning, so a round ends at the first call after the last kill, up
        // to 5 seconds later.
        if (enemyCount == 0)
        {
            // Index 0 is caught first because 0 % 4 is also 0; the index runs 0, 1, 2, 3, 4 and
            // then wraps to 0.
            if(roundNumber == 0)
            {
                roundNumber += 1;
            }
            else if(roundNumber % 4 == 0)
            {
                roundNumber = 0;
                // Each wrap raises speed and health by 10% and damage by 5% on the templates, so
                // copies made later inherit it: health 100 becomes 110, then 121.
                skeleton.GetComponent<NavMeshAgent>().speed += (skeleton.GetComponent<NavMeshAgent>().speed * 0.1f);
                skeleton.GetComponent<EnemyBehavior>().health += (skeleton.GetComponent<EnemyBehavior>().health * 0.1f);
                skeleton.GetComponent<EnemyNavigation>().dmg += (skeleton.GetComponent<EnemyNavigation>().dmg * 0.05f);

                spider.GetComponent<NavMeshAgent>().speed += (spider.GetComponent<NavMeshAgent>().speed * 0.1f);
                spider.GetComponent<EnemyBehavior>().health += (spider.GetComponent<EnemyBehavior>().health * 0.1f);
                spider.GetComponent<EnemyNavigation>().dmg += (spider.GetComponent<EnemyNavigation>().dmg * 0.05f);

                minotaur.GetComponent<NavMeshAgent>().speed += (minotaur.GetComponent<NavMeshAgent>().speed * 0.1f);
                minotaur.GetComponent<EnemyBehavior>().health += (minotaur.GetComponent<EnemyBehavior>().health * 0.1f);
                minotaur.GetComponent<EnemyNavigation>().dmg += (minotaur.GetComponent<EnemyNavigation>().dmg * 0.05f);

                mage.GetComponent<NavMeshAgent>().speed += (mage.GetComponent<NavMeshAgent>().speed * 0.1f);
                mage.GetComponent<EnemyBehavior>().health += (mage.GetComponent<EnemyBehavior>().health * 0.1f);
                mage.GetComponent<EnemyNavigation>().dmg += (mage.GetComponent<EnemyNavigation>().dmg * 0.05f);


            }
            else
            {
                roundNumber += 1;
            }

            spiderWebs = GameObject.FindGameObjectsWithTag("Web");
            for (int i = 0; i < spiderWebs.Length; i++)
            {
                // Only instantiated webs are removed; one whose name lacks "(Clone)" stays.
                if (spiderWebs[i].name.Contains("(Clone)"))
                {
                    Destroy(spiderWebs[i]);
                }

            }

            curSkeletons = 0;
            curSpiders = 0;
            curMinotaurs = 0;
            curMages = 0;

            // Recomputed from the new index; index 1 gives 10 + 15 + 0 + 0 = 25.
            enemyCount = skeletons[roundNumber] + spiders[roundNumber] + minotaurs[roundNumber] + mages[roundNumber];

            player.restoreHealth();

            // The new round starts after a ten-second break; the five-second call below is not made.
            Invoke("SpawnEnemies", 10f);

            // After a wrap, roundNumber is back to 0 while the shown round goes on to 6.
            roundNumberPlus += 1;

            roundText.text = "Round: " + roundNumberPlus.ToString();
            roundTextLarge.text = "Round: " + roundNumberPlus.ToString();
            textTimeoutCounter = 0;
            return;

        }

        // Repeats every 5 seconds while the round goes on.
        Invoke("SpawnEnemies", 5f);



    }
}
