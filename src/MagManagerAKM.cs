/*
 * Links the AKM's current magazine to its firing script. Each frame it takes the first child of
 * MagAnch as the magazine, copies that magazine's AmmoCount and sets BulletType to the top round,
 * which is the one RemoveBullet would take next. It also has its own fire loop, started by
 * FireWeapon and ended by StopFire, which pops a round every quarter second and calls the matching
 * Fire method on the host gun's FireNEWakm.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MagManagerAKM : MonoBehaviour
{
    public GameObject MagAnch;
    public Transform MagChild;
    public GameObject MagChildGO;
    public GameObject HostGunGO;


    public int AmmoCount;

   

    public MagAKM MagScript;
    public Fire FireScript;
    public FireNEWakm NEWFireScriptAKM;
    public FireNEWmak NEWFireScriptMak;
    public FireNEWks NEWFireScriptKS;

    public GameObject BulletType;

    public bool fireON;

    public WeaponSwap WeapSwap;
    public void FireWeapon()
    {
        fireON = true;
        StopAllCoroutines();
        StartCoroutine(FireLoopAKM());
    }
    // Start is called before the first frame update
    void Start()
    {
        MagChild = MagAnch.transform.GetChild(0);
        MagChildGO = MagChild.gameObject;
        // GetComponentInChildren also checks the child object itself, so MagAKM may sit either on
        // the magazine or below it.
        MagScript = MagChildGO.GetComponentInChildren<MagAKM>();
        NEWFireScriptAKM = HostGunGO.GetComponent<FireNEWakm>();
        NEWFireScriptMak = HostGunGO.GetComponent<FireNEWmak>();
        NEWFireScriptKS = HostGunGO.GetComponent<FireNEWks>();
        AmmoCount = MagScript.AmmoCount;
        WeapSwap = GetComponentInParent<WeaponSwap>();
    }

    // Update is called once per frame
    void Update()
    {   

        MagChild = MagAnch.transform.GetChild(0);
        MagChildGO = MagChild.gameObject;
        MagScript = MagChildGO.GetComponentInChildren<MagAKM>();

        NEWFireScriptAKM = HostGunGO.GetComponent<FireNEWakm>();
        NEWFireScriptMak = HostGunGO.GetComponent<FireNEWmak>();
        NEWFireScriptKS = HostGunGO.GetComponent<FireNEWks>();
        AmmoCount = MagScript.AmmoCount;
        WeapSwap = GetComponentInParent<WeaponSwap>();

       AmmoCount = MagScript.AmmoCount;

      
       if(AmmoCount == 0)
       {
        BulletType = null;
       } else
       {
        // The top of the magazine is the last array entry: with Bullets holding standard, HP and
        // AP, AmmoCount is 3 and BulletType is the AP prefab.
        BulletType = MagScript.Bullets[AmmoCount - 1]; 
       }

       
        
    }

    private IEnumerator FireLoopAKM()
    {
        while(fireON)
        {
            if( AmmoCount > 0)
            {
              // The round is removed before its name is checked, so a BulletType whose name
              // matches none of the three is used up without a shot.
              MagScript.RemoveBullet();
                if(BulletType.name == "AKM (7.62×39mm)") // the 7.62mm Cartrage
            {
                NEWFireScriptAKM.FireStandard();
            } 

            if(BulletType.name == "AKM (7.62×39mm) (Hollow)") // the 7.62mm (HP) Cartrage
            {
                NEWFireScriptAKM.FireHP();
            }

            if(BulletType.name == "AKM (7.62×39mm) (AP)") // the 7.62mm (AP) Cartrage
            {
                NEWFireScriptAKM.FireAP();
            }
            } else
            {
                NEWFireScriptAKM.NoAmmo();
            }
            yield return new WaitForSeconds(0.25f);
        }
        
    }

    public void StopFire()
    {
        Debug.Log("Stop");
        fireON = false;
    }
    
}
