/*
 * Connects a pistol magazine to the gun on HostGunGO and exposes the top round and ammo count.
 * Update re-resolves the magazine from MagAnch's first child, the fire scripts and the WeaponSwap
 * parent every frame, so a replaced magazine takes effect on the next frame. FireLoopMak removes a
 * round and calls the fire routine that matches its name.
 */
using FMODUnity;
using UnityEngine;

public class MagManagerMak : MonoBehaviour
{
 public GameObject MagAnch;
    public Transform MagChild;
    public GameObject MagChildGO;

    public GameObject HostGunGO;

    public int AmmoCount;
    public MagMak MagScript;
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
        MagScript = MagChildGO.GetComponentInChildren<MagMak>();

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
        MagScript = MagChildGO.GetComponentInChildren<MagMak>();

        NEWFireScriptAKM = HostGunGO.GetComponent<FireNEWakm>();
        NEWFireScriptMak = HostGunGO.GetComponent<FireNEWmak>();
        NEWFireScriptKS = HostGunGO.GetComponent<FireNEWks>();

        AmmoCount = MagScript.AmmoCount;
        WeapSwap = GetComponentInParent<WeaponSwap>();

        AmmoCount = MagScript.AmmoCount;
        if(AmmoCount == 0)
        {
            BulletType = null;
        }
        else
        {
            // Bullets[AmmoCount - 1] is the last round loaded, which RemoveBullet takes next; when
            // AmmoCount is 0 the null branch avoids an index of -1.
            BulletType = MagScript.Bullets[AmmoCount-1];
        }
    }

    public void FireWeapon()
    {
        fireON = true;
        FireLoopMak();
        
    }

    public void FireLoopMak()
    {
        if (AmmoCount > 0)
        {
            // Removal comes before the name checks, but BulletType still holds its value from the
            // last Update, so the checks see the removed round.
            MagScript.RemoveBullet();
            
            // A name can match only one of these checks, so at most one routine fires, and an
            // unknown name uses up the round without firing.
            if (BulletType.name == "Makarov (9x18mm) (2)")
            {
                NEWFireScriptMak.FireStandard();
            }
            if (BulletType.name == "Makarov (9x18mm) (HP)")
            {
                NEWFireScriptMak.FireHP();
            }
            if (BulletType.name == "Makarov (9x18mm) (AP)")
            {
                NEWFireScriptMak.FireAP();
            }
            
        }
        else
        {
            NEWFireScriptMak.NoAmmo();
        }
    }

    

    public void StopFire()
    {
        Debug.Log("Stop");
        fireON = false;
    }
}
