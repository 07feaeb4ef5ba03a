/*
 * Activates the child whose index equals selectedWeapon and deactivates all other children. Keys 1
 * to 3 pick children 0 to 2: keys 2 and 3 need enough children, and key 3 also needs the ElsoBoss
 * Target's seged flag. Input is ignored unless timeScale is 1 and no gun has seged set, which
 * happens during a reload. SelectWeapon runs once on start and again only when the selection
 * changes.
 */
using UnityEngine;


public class WeaponSwitch : MonoBehaviour
{
    public int selectedWeapon;

   //a gunScript azért kell mert újrarakás (swapping) közben nem tudja akció kezdeményezni a switcheléshez
   Target elsobossScript;
   GameObject elsoBoss;

   gun megakasztScript;
   GameObject megakaszt;

    gun megakasztScript2;
    GameObject megakaszt2;

    gun megakasztScript3;
    GameObject megakaszt3;

    // Start is called before the first frame update
    void Start()
   {
      
       elsoBoss = GameObject.FindWithTag("ElsoBoss");
       elsobossScript = elsoBoss.GetComponent<Target>();

       megakaszt = GameObject.FindWithTag("Fegyver");
       megakasztScript = megakaszt.GetComponentInChildren<gun>();

        megakaszt2 = GameObject.FindWithTag("Fegyver2");
        megakasztScript2 = megakaszt2.GetComponentInChildren<gun>();

        megakaszt3 = GameObject.FindWithTag("Fegyver3");
        megakasztScript3 = megakaszt3.GetComponentInChildren<gun>();
        SelectWeapon();
    }

    // Update is called once per frame
    void Update()
   {
        //fegyver aciton kezdeményezés
        if (Time.timeScale == 1 && megakasztScript.seged==false  && megakasztScript2.seged==false && megakasztScript3.seged==false)
        {
            // Remembering the old index lets SelectWeapon run only on frames where a key actually
            // changed it.
            int previousSelectedWeapon = selectedWeapon;

            //gyorsbillentyű a fegyvereknek

            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                selectedWeapon = 0;
            }

            if (Input.GetKeyDown(KeyCode.Alpha2) && transform.childCount >= 2)
            {
                selectedWeapon = 1;
            }

            if (Input.GetKeyDown(KeyCode.Alpha3) && transform.childCount >= 3 && elsobossScript.seged == true)
            {
                selectedWeapon = 2;
            }


            if (previousSelectedWeapon != selectedWeapon)
            {
                SelectWeapon();
            }
        }
    }


    //gyorsbillentyű szám szerint
    public void SelectWeapon()
   {
       
        // Example: with three children and selectedWeapon 1, the loop enables the second child and
        // disables the first and third.
        int i = 0;
       foreach (Transform weapon in transform)
       {
            if (i == selectedWeapon)
            {
                weapon.gameObject.SetActive(true);
            }
            else
            {
                weapon.gameObject.SetActive(false);
            }
            i++;
       }
   }
}
