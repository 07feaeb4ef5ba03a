/*
 * Tracks player health and its slider, and exposes itself through the static singleton so enemies
 * can call PlayerDamage. When health reaches zero, dead marks the player dead and starts respawn.
 * After one second, respawn moves the player to playerRespawn[respawnhely], then a frame later
 * restores full health and clears the flags. While deathcalled is set, Update also pins the
 * position to that spawn point every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class PlayerHealthbar : MonoBehaviour
{
    public int maxHealth = 100;
    public Slider slider;
    public Gradient gradient;
    public Image fill;

    public static PlayerHealthbar singleton;

    public float currentHealth;

    public Transform[] playerRespawn;

    public bool isDead;
    public bool deathcalled;

    public int respawnhely;

    private void Start()
    {
        singleton = this;
        currentHealth = maxHealth;
    }
    void Update()
    {
        if (currentHealth <= 0f && deathcalled == false)
        {
            dead();
        }
        if (deathcalled)
        {
            transform.position = playerRespawn[respawnhely].transform.position;
        }
    }
    public void PlayerDamage(float damage)
    {
        if (currentHealth > 0f)
        {
            currentHealth -= damage;
            slider.value -= damage;
        }
        else
        {
            currentHealth = 0;
            slider.value = 0;
        }
    }
    void dead()
    {
        deathcalled = true;
        isDead = true;
        StartCoroutine(respawn());
    }

    IEnumerator respawn()
    {
        yield return new WaitForSeconds(1.00f);

        transform.position = playerRespawn[respawnhely].transform.position;
        yield return new WaitForEndOfFrame();
        isDead = false;
        currentHealth = maxHealth;
        slider.value = maxHealth;
        deathcalled = false;
    }
}
