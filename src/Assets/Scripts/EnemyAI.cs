/*
 * Drives an enemy with a NavMeshAgent against the Player-tagged object. Each frame it measures the
 * distance. Beyond chaceDistance but within 20 units, it walks toward the player at its original
 * agent speed. Within chaceDistance it stops and, if it has not attacked since the last timer
 * reset, it turns toward the player, deals damage through PlayerHealthbar.singleton, and plays a
 * sound and muzzle flash. wait counts currentTime down while the player is close and clears
 * tamadott at zero, so attacks repeat every startTime seconds. Damage ends each frame at zero if
 * the player is dead, and at induloDamage otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class EnemyAI : MonoBehaviour
{
    public float startTime = 5f;
    public float currentTime;

    public bool ischasing;
    public bool canAttack = true;
    public bool tamadott;
    public bool fordul;


    [SerializeField] public float chaceDistance = 15f;
    [SerializeField] public float turnSpeed = 5f;
    [SerializeField] public float AttackTime = 10f;

    public NavMeshAgent agent;

    public float segedsebesseg;

    public Transform target;

    public Animator anim;

    public float damageAmmount = 0.03f;
    public float induloDamage = 0.03f;

    public bool isDead;


    private PlayerHealthbar playerScript;
    private GameObject player;

    private void Start()
    {
        player = GameObject.FindWithTag("Player");
        playerScript = player.GetComponent<PlayerHealthbar>();

        // The AudioSource may sit on this object or on a parent; it plays the attack clip.
        loveshang = GetComponentInParent<AudioSource>();

        agent = GetComponent<NavMeshAgent>();
        // Stores the configured speed so it can be restored after the agent is halted by setting
        // its speed to zero.
        segedsebesseg = agent.speed;

        target = GameObject.FindWithTag("Player").transform;

        anim = GetComponent<Animator>();

        currentTime = startTime;
    }

    // Update is called once per frame
    void Update()
    {
        wait();


        if (Time.timeScale == 0)
        {
            damageAmmount = 0;
        }
        else
        {
            damageAmmount = induloDamage;
        }

        // ischasing is true only when the player is farther than chaceDistance, and canAttack is
        // its inverse. Example with chaceDistance 15: at 18 units the enemy chases, at 10 it may
        // attack, and at 25 it stands still because of the 20-unit limit below.
        float distance = Vector3.Distance(transform.position, target.position);
        if (distance > chaceDistance)
        {
            ischasing = true;
        }
        else
        {
            ischasing = false;
            anim.SetBool("isWalking", false);
        }


        if (ischasing)
        {
            canAttack = false;
        }
        else
        {
            canAttack = true;
        }

        // Chasing also requires both the enemy and the player to be alive; otherwise speed drops
        // to zero and the agent holds its position.
        if (distance > chaceDistance && isDead == false && playerScript.isDead == false && distance <= 20) 
        {
            chacePlayer();

            agent.speed = segedsebesseg;
        }
        else
        {
            agent.speed = 0;
            anim.SetBool("isWalking", false);
        }
        // tamadott blocks repeat attacks until wait resets it when currentTime runs out.
        if (canAttack == true && tamadott == false)
        {
         attackPlayer();
        }

        if (canAttack == true || tamadott == true)
        {
            agent.updateRotation = true;
            agent.updatePosition = true;
        }

        if (playerScript.isDead)
        {
            agentDisable();
        }
        else
        {
            agentEnable();
        }
    }

    void chacePlayer()
    {
        if (isDead == false)
        {
            agent.updateRotation = true;
            agent.updatePosition = true;
            agent.SetDestination(target.transform.position);
            anim.SetBool("isWalking", true);
            anim.SetBool("isAttacking", false);
        }
    }
    /// <summary>
    /// Example with startTime 5: the timer drains only while the player is within chaceDistance.
    /// After about 5 seconds nearby, tamadott clears and one more attack happens.
    /// </summary>
    void wait()
    {
        var distance = Vector3.Distance(transform.position, target.position);
        if (distance < chaceDistance)
        {
            currentTime -= 1.0f * Time.deltaTime;
        }
        if (currentTime <= 0.0f)
        {
            currentTime = startTime;
            canAttack = true;
            tamadott = false;
        }
    }
    void attackPlayer()
    {
        if (isDead == false)
        {
            anim.SetBool("isAttacking", true);
            anim.SetBool("isWalking", false);
            tamadott = true;
            Debug.Log("Enemy is attacking you");
            agent.updateRotation = true;
            agent.updatePosition = true;
            Vector3 direction = target.position - transform.position;
            direction.y = 0;
            // y is zeroed so the enemy only yaws, and Slerp turns it only part of the way toward
            // the player each frame.
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(direction), turnSpeed * Time.deltaTime);
            StartCoroutine(attackTime());
            wait();


            loveshang.PlayOneShot(loveshangaudio);
            muzzleFlash.Play();
        }
    }
    IEnumerator attackTime()
    {
        // Damage is applied as soon as the coroutine starts; nothing runs after the wait.
        PlayerHealthbar.singleton.PlayerDamage(damageAmmount);
        yield return new WaitForSeconds(AttackTime);

    }
    public void agentDisable()
    {
        damageAmmount = 0f;
    }
    public void agentEnable()
    {
        damageAmmount = induloDamage;
    }

    AudioSource loveshang;
    public AudioClip loveshangaudio;

    public ParticleSystem muzzleFlash;
}
