/*
 * A hitscan weapon: holding the left mouse button fires up to fireRate shots per second. Each shot
 * casts a ray from fpsCam, damages any Target hit, pushes the hit rigidbody and spawns a
 * short-lived impact effect. currentAmmo is the loaded count and maxMag the reserve. Reload starts
 * automatically when the weapon is empty or when R is pressed, plays the animation while hiding
 * the arm object, then tops up from the reserve. During a reload, seged makes WeaponSwitch block
 * switching, and isReloading makes Update return right after refreshing the ammo display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class gun : MonoBehaviour
{
    public Text ammoDisplay;
    public Text maxMagDisplay;
    public Text outOfAmmoDisplay;


    //ezt amiatt kell hogy ha újrarakás közben váltunk fegyvert akkor ne zavarja a folyamatot a kacsakulcsrakás rész
    public bool seged = false;

    public float damage = 10f;
    public float range = 100f;
    public float fireRate = 15f;
    public float impactForce = 20f;

    /// <summary>
    /// currentAmmoMissing is refreshed on each shot as maxAmmo minus currentAmmo, and tells Reload
    /// how much to take from the reserve.
    /// </summary>
    private int currentAmmo;
    private int currentAmmoMissing;

    public int maxMag = 10;
    public int maxAmmo = 10;
    public float reloadTime = 1f;

    public bool isReloading;

    //Sound
    AudioSource lovesHang;
    public AudioClip lovesHangClip;

    public Camera fpsCam;
    public ParticleSystem muzzleFlash;

    public GameObject impactEffect;

    float nextTimeToFire = 0f;

    public Animator animator;

    private PauseMenu pauseMenu;
    public GameObject pauseMenuScript;
    private void Start()
    {
        pauseMenuScript = GameObject.FindWithTag("PauseMenu");
        pauseMenu = pauseMenuScript.GetComponent<PauseMenu>();
        currentAmmo = maxAmmo;
        lovesHang = GetComponentInParent<AudioSource>();
    }
    /// <summary>
    /// Clears the reload state whenever the weapon is re-enabled, because deactivating the object
    /// mid-reload stops its coroutines before they reset the flags.
    /// </summary>
    private void OnEnable()
    {
        isReloading = false;
        animator.SetBool("Reloading", false);
    }

    // Update is called once per frame
    void Update()
    {
        //ui display
        ammoDisplay.text = currentAmmo.ToString() + " /";
        maxMagDisplay.text = maxMag.ToString();


        if (isReloading)
        {
            return;
        }

        if((Input.GetMouseButton (0)) && currentAmmo == 0 && maxMag == 0)
        {
            outOfAmmoDisplay.enabled = false;
            outOfAmmoDisplay.text = "Kifogytál a lőszerből!";
            StartCoroutine(OutOfAmmo());
            Destroy(outOfAmmoDisplay, 5f);
        }

        // This check comes before firing, so an empty weapon reloads instead of shooting; when
        // maxMag is 0, Reload changes nothing.
        if (currentAmmo == 0 || (currentAmmo < maxAmmo &&Input.GetKeyDown(KeyCode.R)))
        {
            StartCoroutine(Reload());
            return;
        }

        if ((Input.GetMouseButton(0)) && Time.time >= nextTimeToFire)
        {
            // Example: a fireRate of 15 gives a minimum gap of 1/15, about 0.067 seconds, between
            // shots.
            nextTimeToFire = Time.time + 1f / fireRate;
            Shoot();
        }
    }

    IEnumerator OutOfAmmo()
    {
        outOfAmmoDisplay.enabled = true;
        yield return new WaitForSeconds(3f);
        outOfAmmoDisplay.enabled = false;
    }

    IEnumerator Reload()
    {
        if (maxMag > 0)
        {
            seged = true;
            isReloading = true;
            Debug.Log("Reloading...");
            //újrázik az animáció
            GameObject kar = GameObject.FindWithTag("SetINactive");
            SkinnedMeshRenderer karRenderer = kar.GetComponent<SkinnedMeshRenderer>();

            animator.SetBool("Reloading", true);
            

            kar.SetActive(false);
            karRenderer.enabled = false;
            // The total wait is reloadTime − 0.25 + 0.2 + 0.55, which is reloadTime + 0.5 seconds;
            // with the default of 1 that is 1.5 seconds before the ammo changes.
            yield return new WaitForSeconds(reloadTime - .25f);
            kar.SetActive(true);
            animator.SetBool("Reloading", false);
            yield return new WaitForSeconds(.2f);
            karRenderer.enabled = true;
            yield return new WaitForSeconds(.55f);



            // seged clears before the ammo is updated, so switching is allowed again from this
            // point.
            seged = false;
            //ez felelős az újrarakás utáni plusz tárban lévő lőszerek miatti hozzáadásra

             if (currentAmmo + maxMag < maxAmmo)
             {
                // The reserve can't fill the weapon: for example, 2 loaded plus 3 in reserve with
                // maxAmmo 10 gives 5 loaded and 0 in reserve.
                currentAmmo = currentAmmo + maxMag;
                maxMag = maxMag - maxMag;
                isReloading = false;
             }
             else
             {
                // Otherwise the weapon fills to maxAmmo and the missing count comes out of the
                // reserve: 4 loaded and 20 in reserve with maxAmmo 10 gives 10 loaded and 14 in
                // reserve.
                currentAmmo = maxAmmo;
                maxMag = maxMag - currentAmmoMissing;
                isReloading = false;
             }
        }
    }

    public void Shoot()
    {

        // While the PauseMenu instance reports IsPaused, the flash, sound, ammo use and raycast
        // are all skipped.
        if (pauseMenu.IsPaused == false)
        {
            muzzleFlash.Play();

            lovesHang.PlayOneShot(lovesHangClip);

            //ez itt a maximális mágazin lőszer-darabszámának (tartelk) a kezelése ("kifogytam a lőszerből")

            currentAmmo--;
            currentAmmoMissing = maxAmmo - currentAmmo;

            RaycastHit hit;
            if (Physics.Raycast(fpsCam.transform.position, fpsCam.transform.forward, out hit, range))
            {
                Debug.Log(hit.transform.name);

                Target target = hit.transform.GetComponent<Target>();


                //enemy hp
                if (target != null)
                {
                    target.TakeDamage(damage);
                }
                //fizika
                if (hit.rigidbody != null)
                {
                    // The force goes opposite the surface normal, pushing the hit object away from
                    // the side it was struck on.
                    hit.rigidbody.AddForce(-hit.normal * impactForce);
                }

                //instantiate the galvány
                GameObject impactGO = Instantiate(impactEffect, hit.point, Quaternion.LookRotation(hit.normal));
                Destroy(impactGO, 2f);
            }
        }



    }

}
