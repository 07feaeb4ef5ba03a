/*
 * A damageable object with a health pool; when TakeDamage brings health to zero or below, Die
 * deactivates the enemy object. For the ElsoBoss and MasodikBoss tags it also sets seged, which
 * the door, respawn and weapon-switch code read as an unlock. ElsoBoss additionally shows a prompt
 * that is destroyed after 8 seconds. If the player is dead at that moment, the enemy is
 * reactivated with its health reset to eredetihealth.
 */
using UnityEngine;
using UnityEngine.UI;

public class Target : MonoBehaviour
{

    public GameObject enemy;

    GameObject jatekoshp;

    public float eredetihealth = 50;

    public float health = 50f;

    public float elsobosshealth = 200;

    public bool seged;
    public Text harmadikfegyver;

    PlayerHealthbar jatekoshpScript;
    private void Start()
    {
        jatekoshp = GameObject.FindWithTag("Player");
        jatekoshpScript = jatekoshp.GetComponent<PlayerHealthbar>();
    }

    public void TakeDamage(float ammount)
    {
        health -= ammount;
        if (health <= 0f)
        {
            Die();
        }
    }


    void Die()
    {
        if (gameObject.tag == "ElsoBoss")
        {
            seged = true;
            harmadikfegyver.text = "Nyomjon 3-ast az új fegyver kiválasztásához!";
            Destroy(harmadikfegyver, 8f);
        }
        if (gameObject.tag == "MasodikBoss")
        {
            seged = true;
        }
        enemy.SetActive(false);

        if (jatekoshpScript.currentHealth <= 0f) //újraépítés, health reset
        {
            enemy.SetActive(true);
            health = eredetihealth;
        }
    }
}
