/*
 * Links the magazine under MagAnch's first child to the gun on HostGunGO, resolving both once at
 * Start. Each frame it copies the ammo count and sets BulletType to the last element of Bullets,
 * the round the next removal takes, or to null when the magazine is empty. FireKS removes a round
 * and fires the standard shot when that round has the expected name.
 */
using FMODUnity;
using UnityEngine;

public class MagManagerKS : MonoBehaviour
{

    public GameObject MagAnch;
    public Transform MagChild;
    public GameObject MagChildGO;

    public GameObject HostGunGO;

    public int AmmoCount;
    public MagKS MagScript;
    public Fire FireScript;
    public FireNEWakm NEWFireScriptAKM;
    public FireNEWmak NEWFireScriptMak;
    public FireNEWks NEWFireScriptKS;

    public GameObject BulletType;
    public bool fireON;

    public WeaponSwap WeapSwap;
    // Start is called before the first frame update
    void Start()
    {
        MagChild = MagAnch.transform.GetChild(0);
        MagChildGO = MagChild.gameObject;
        MagScript = MagChildGO.GetComponentInChildren<MagKS>();

        FireScript = HostGunGO.GetComponent<Fire>();
        NEWFireScriptAKM = HostGunGO.GetComponent<FireNEWakm>();
        NEWFireScriptMak = HostGunGO.GetComponent<FireNEWmak>();
        NEWFireScriptKS = HostGunGO.GetComponent<FireNEWks>();

        AmmoCount = MagScript.AmmoCount;
        WeapSwap = GetComponentInParent<WeaponSwap>();
    }

    // Update is called once per frame
    void Update()
    {
        AmmoCount = MagScript.AmmoCount;
        if(AmmoCount == 0)
        {
            BulletType = null;
        }
        else
        {
            // With three rounds loaded, AmmoCount is 3 and this reads Bullets[2], the most
            // recently added round.
            BulletType = MagScript.Bullets[AmmoCount-1];
        }
    }

    public void FireWeapon()
    {
        fireON = true;
        FireKS();
    }

    public void FireKS()
    {
        if (AmmoCount > 0)
        {
            // BulletType keeps its value from the last Update, so the name check below still sees
            // the round just removed.
            MagScript.RemoveBullet();
            
            if (BulletType.name == "23×75mmR")
            {
                NEWFireScriptKS.FireStandard();
            }
            
        }
        else
        {
            FireScript.NoAmmo();
        }
    }

    

    public void StopFire()
    {
        Debug.Log("Stop");
        fireON = false;
    }
}
