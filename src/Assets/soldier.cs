/*
 * Drives an enemy that chases a target object while it is within FollowDistance and, on frames
 * inside AttackDistance, randomly decides to halt and shoot. Update acts only while the
 * NavMeshAgent is enabled. A shot must pass a second random roll on HitAccuracy, and then a
 * coroutine applies damage through PlayerHealthbar.singleton after a short delay. The shooting
 * flag stops a new shot from starting until that coroutine finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class soldier : MonoBehaviour
{
    private Animator animator;
    private NavMeshAgent navMeshAgent;

    public GameObject Player;
    public float AttackDistance = 10f;
    public float FollowDistance = 20f;
    [Range(0, 1)]
    public float AttackProbability = .5f;
    [Range(0, 1)]
    public float HitAccuracy = .5f;
    public float DamagePoints = 2f;
    float attackTime = 1f;
    bool shooting;

    void Awake()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (navMeshAgent.enabled)
        {
            float distance = Vector3.Distance(Player.transform.position,
                                              transform.position);
            bool AttackShotFlag = false;

            bool FollowFlag = distance < FollowDistance;
            // The roll above 1 - AttackProbability succeeds with chance AttackProbability, so 0.5
            // attacks on about half of in-range frames.
            if (FollowFlag && Random.Range(0f, 1f) > 1f - AttackProbability && distance < AttackDistance)
            {
                AttackShotFlag = true;
            }

            // Follow the player
            if (FollowFlag)
            {
                navMeshAgent.SetDestination(Player.transform.position);
            }

            // Attack the player
            if (!FollowFlag || AttackShotFlag)
            {
                // Stop at the player
                navMeshAgent.SetDestination(transform.position);

                // Shoot
                if (AttackShotFlag)
                {
                    ShootEvent();
                }
            }
        }
    }

    public void ShootEvent()
    {
        // Damage on accuracy
        if (!shooting && Random.Range(0f, 1f) > 1 - HitAccuracy)
        {
            StartCoroutine(AttackTime());
        }
    }

    IEnumerator AttackTime()
    {
        // Damage lands 0.2 s after the shot, and shooting stays true for another attackTime (1 s),
        // so at most one hit lands per 1.2 s.
        shooting = true;
        yield return new WaitForSeconds(0.2f);
        PlayerHealthbar.singleton.PlayerDamage(DamagePoints);
        yield return new WaitForSeconds(attackTime);
        shooting = false;
    }

    public void Die()
    {
    }
}
