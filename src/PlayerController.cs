using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the wizard each physics step: movement or knockback, stick aiming with automatic shots,
/// three special spells on separate cooldowns, dash and pause.
/// </summary>
public class PlayerController : MonoBehaviour
{
    private Vector3 moveDirection = Vector3.zero;
    public float movSpeed, speedReset, rotSpeed;    //public rotSpeed so it can be set
    public GameObject bulletPrefab;
    public GameObject icePrefab;
    public GameObject poisonPrefab;
    public GameObject aoePrefab;

    public Image iceRune;
    public Image poisonRune;
    public Image fireRune;
    public Sprite runeSelected;
    public Sprite runeNS;

    public GameObject pause;
    private PauseMenu pauseScript;

    public Transform bulletSpawn;
    public Transform aoeSpawn;

    public Animator anim;

    private CharacterController controller;   //controller reference
    private PlayerHealth playerHealth;

    //movement inputs
    private float movX, movZ;

    //rotation inputs
    private float rotX, rotZ;

    //log angle
    private float angle;

    //timer for firing
    private float basicFireTimer;
    private float basicFireCooldown;
    private float iceFireTimer;
    private float iceFireCooldown;
    private int fireRate;

    //timers for the poison and aoe spells
    private float poisonTimer;
    private float poisonCooldown;

    private float aoeTimer;
    private float aoeCooldown;
    private float pauseWaitTime;

    //button presses kept from Update for the next physics step
    private bool switchPressed;
    private bool pausePressed;

    private bool scale;

    private GameObject aoeBullet;

    private Vector3 scaleVec;
    private int aoeCounter;

    //what ability is currently selected
    private int currentAbility;

    //Player knockback
    private bool knockback;
    private float knockbackCounter;
    private float knockbackSteps;
    private Vector3 oppositeDirection;

    private void Start()
    {
        //reference to key components
        controller = GetComponent<CharacterController>();
        pauseScript = pause.GetComponent<PauseMenu>();

        GameObject.Find("IceSelected").GetComponent<Image>().sprite = runeSelected;
        GameObject.Find("PoisonSelected").GetComponent<Image>().sprite = runeNS;
        GameObject.Find("FireSelected").GetComponent<Image>().sprite = runeNS;

        playerHealth = GetComponent<PlayerHealth>();

        //set spell selected to default spell
        currentAbility = 0;

        //schedule when the first fire will occur
        basicFireTimer = 0;

        //set fire rate for fires
        basicFireCooldown = 0.1f;

        //first ice attack
        iceFireTimer = 1;
        iceFireCooldown = 1;

        //first poison attack
        poisonTimer = 1;
        poisonCooldown = 1;

        //aoe timers
        aoeTimer = 10;
        aoeCooldown = 10;
        pauseWaitTime = 0;

        fireRate = 50;
        scale = false;
        scaleVec = new Vector3(0.5f, 0.5f, 0.5f);
        aoeCounter = 0;

        GameObject wizard = GameObject.Find("WizardWithAnimations");
        anim = wizard.GetComponent<Animator>();

        knockback = false;
        knockbackCounter = 0;
        knockbackSteps = 30;
        oppositeDirection = moveDirection;

        // Base speed captured after the inspector value is applied; leaving a web restores movSpeed
        // to this.
        speedReset = movSpeed;

    }

    public void setKnockback(bool state)
    {
        knockback = state;
    }

    void Update()
    {
        // A button is down for one frame, which may hold no physics step or several, so each
        // press is kept until FixedUpdate uses it; none are kept while time is stopped.
        if (Time.timeScale > 0)
        {
            switchPressed |= Input.GetButtonDown("Switch Ability");
            pausePressed |= Input.GetButtonDown("Pause");
        }
    }

    void FixedUpdate()
    {
        //make them only be able to move on the x and z plane
        //only gravity and stuff changes the y position
        
        if (knockback)
        {
            if (knockbackCounter < knockbackSteps)
            {
                // Knockback runs for knockbackSteps physics steps: 30 steps pushing at 1.5x speed
                // along the last saved reverse direction.
                controller.Move(oppositeDirection * movSpeed * 1.5f * Time.deltaTime);
                knockbackCounter++;
            }
            else
            {
                knockback = false;
                knockbackCounter = 0;
            }
        }

        else
        {

          // Pins height to 0.66 each step while moving normally; during knockback the height is
          // not reset.
          transform.position = new Vector3(transform.position.x, .66f, transform.position.z);
          movX = Input.GetAxis("Horizontal");
          movZ = Input.GetAxis("Vertical");

          moveDirection = new Vector3(movX, 0, movZ); //uses x and z for a vector
          //need to save a direction to count knockback in

          if (movX != 0 || movZ != 0)
          {
              // Reverse direction is saved whenever the player moves, so knockback has one to use.
              oppositeDirection = -moveDirection;
          }

          controller.Move(moveDirection * movSpeed * Time.deltaTime);
        }

        rotX = Input.GetAxis("Joystick X") * Time.deltaTime * rotSpeed;
        rotZ = Input.GetAxis("Joystick Y") * Time.deltaTime * rotSpeed;

        // Atan2 of the stick deflection gives the facing; scaling both axes by deltaTime and
        // rotSpeed leaves the angle unchanged.
        angle = Mathf.Atan2(rotX, rotZ); //this is the actual logging of the angle, careful

        // A centred stick keeps the last facing.
        if (rotX != 0 || rotZ != 0)
            transform.rotation = Quaternion.Euler(0, angle * Mathf.Rad2Deg, 0);


        // Timers stop one second past their cooldown so they never grow without bound, and stay
        // above the cooldown so the spell remains ready.
        if (basicFireTimer < basicFireCooldown + 1)
        {
            //start timing
            basicFireTimer += Time.deltaTime;
        }

        if (iceFireTimer < iceFireCooldown + 1)
        {
            //start timing
            iceFireTimer += Time.deltaTime;
        }

        if (poisonTimer < poisonCooldown + 1)
        {
            poisonTimer += Time.deltaTime;
        }

        if (aoeTimer < aoeCooldown + 1)
        {
            aoeTimer += Time.deltaTime;
        }

        // Radials fill from 0 to 1 as the cooldown elapses; values above 1 during the extra second
        // are clamped by the Image.
        iceRune.fillAmount = iceFireTimer / iceFireCooldown; //ice radial
        poisonRune.fillAmount = poisonTimer / poisonCooldown;
        fireRune.fillAmount = aoeTimer / aoeCooldown;

        //if they look in any direction, fire when ready
        if (Input.GetAxis("Joystick X") > .1 || Input.GetAxis("Joystick X") < -.1 || Input.GetAxis("Joystick Y") > .1 || Input.GetAxis("Joystick Y") < -.1)
        {
            if (basicFireTimer > basicFireCooldown)
            {
                Fire();
                basicFireTimer = 0;
            }

            anim.SetBool("RaiseArms", true);
            anim.SetBool("LowerArms", false);
        }

        else
        {
            anim.SetBool("LowerArms", true);
            anim.SetBool("RaiseArms", false);
        }


        // Else-if chain so one press advances only one step through ice, poison, fire and back to
        // ice.
        if (switchPressed && currentAbility == 0)
        {
            GameObject.Find("IceSelected").GetComponent<Image>().sprite = runeNS;
            GameObject.Find("PoisonSelected").GetComponent<Image>().sprite = runeSelected;
            currentAbility = 1;
        }

        else if (switchPressed && currentAbility == 1)
        {
            GameObject.Find("PoisonSelected").GetComponent<Image>().sprite = runeNS;
            GameObject.Find("FireSelected").GetComponent<Image>().sprite = runeSelected;
            currentAbility = 2;
        }

        else if (switchPressed && currentAbility == 2)
        {
            GameObject.Find("FireSelected").GetComponent<Image>().sprite = runeNS;
            GameObject.Find("IceSelected").GetComponent<Image>().sprite = runeSelected;
            currentAbility = 0;
        }
        switchPressed = false;

        if (currentAbility == 0 && Input.GetButton("Special Ability") && iceFireTimer > iceFireCooldown)
        {
            IceFire();
            iceFireTimer = 0;
        }

        if (currentAbility == 1 && Input.GetButton("Special Ability") && poisonTimer > poisonCooldown)
        {
            PoisonFire();
            poisonTimer = 0;
        }


        //start the aoe
        if (currentAbility == 2 && Input.GetButton("Special Ability") && aoeTimer > aoeCooldown && !scale)
        {
            scale = true;
            aoeTimer = 0;
        }


        //aoe buildup
        if (scale)
        {
            // Blast lasts 120 physics steps: spawned on step 0, grown by 0.5 per axis for 119
            // steps, so it ends 59.5 larger than its prefab scale, then destroyed.
            if (aoeCounter == 0)
            {
                aoeBullet = Instantiate(aoePrefab, aoeSpawn.position, Quaternion.identity);
                aoeCounter++;
            }

            else if (aoeCounter < 120)
            {
                aoeBullet.transform.localScale += scaleVec;
                aoeCounter++;
            }

            else
            {
                Destroy(aoeBullet);
                scale = false;
                aoeCounter = 0;
            }
        }
        
        //dash command
        if (Input.GetAxis("Dash") > .05)
        {
            // Dash adds a double-speed move on top of the normal move, giving about three times
            // speed while held.
            controller.Move(moveDirection * movSpeed * 2 * Time.deltaTime);
        }

        //pausing
        if (pausePressed && !pauseScript.GamePaused && pauseWaitTime >= .25f)
        {
            pauseScript.GamePaused = true;
            pauseScript.Pause.SetActive(true);
            pauseWaitTime = 0;
        }
        pausePressed = false;
        if (pauseWaitTime < .25f)
        {
            pauseWaitTime += Time.deltaTime;
        }
    }

    private void PoisonFire()
    {
        GameObject bullet = Instantiate(poisonPrefab, bulletSpawn.position, bulletSpawn.rotation);
        // Every projectile leaves at fireRate, 50 units per second, along the spawn point's
        // forward, and is removed after 2 seconds.
        bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward * fireRate;

        Destroy(bullet, 2);
    }

    private void IceFire()
    {
        GameObject bullet = Instantiate(icePrefab, bulletSpawn.position, bulletSpawn.rotation);
        bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward * fireRate;

        Destroy(bullet, 2);
    }

    private void Fire()
    {
        GameObject bullet = Instantiate(bulletPrefab, bulletSpawn.position, bulletSpawn.rotation);
        bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward * fireRate;

        Destroy(bullet, 2);
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Mage Bullet")
        {
            // Each enemy projectile hit costs 10 health.
            playerHealth.Damage(10f);
        }
    }

    void OnTriggerEnter(Collider other) //slow film
    {
        if (other.gameObject.tag == "Web")
        {
            // Each overlapping web halves the speed again, so two webs leave a quarter of the base
            // speed.
            movSpeed = movSpeed * .5f;
        }
    }

    void OnTriggerExit(Collider other) //restore movement
    {
        // Leaving a web restores full base speed, even while another web is still overlapped.
        if (other.gameObject.tag == "Web")
        {
            movSpeed = speedReset;
        }
    }
}
