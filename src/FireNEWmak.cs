/*
 * Drives a pistol that fires one bullet per trigger pull and chambers the next round straight
 * away. Chamber state lives in ChamberShell and Primed, and a magazine manager supplies the
 * rounds. The chambered round's name chooses the standard, hollow-point or armour-piercing
 * routine. The three routines share one sequence and differ only in trail setting, casing prefab
 * and which part-wear method they call.
 */
using UnityEngine;

public class FireNEWmak : MonoBehaviour
{

     [SerializeField] private FMODUnity.EventReference GunFired;
    public Transform RaycastOrigin;
    public float shootSpeed;
    public float gravityForce;
    public float bulletLifetime;

    public GameObject bulletPref;
    public TrailMaterialManager TMM;
    public Animator animator;



    public GameObject EjectionGO;
    public EjectionManager EjectionScript;
    public ParticleSystem MuzzleFlashPref;
    public GameObject MuzzleSpawn;
    public Transform MuzzleSpawnTrans;
    public GameObject ChamberShell;

    public Transform MagAnchor;
    public MagManagerMak MagManager;
    public bool Primed;
    public bool fireON;

   public PartDegManager PartDegMang;

    // Start is called before the first frame update
    void Start()
    {
        TMM = bulletPref.GetComponentInChildren<TrailMaterialManager>();
        animator = this.GetComponent<Animator>();

        // Start uses the assigned MagAnchor, but Update replaces it every frame with child index
        // 4, so a magazine placed in that slot is picked up on the next frame.
        MagManager = MagAnchor.GetComponent<MagManagerMak>();
        

        
    }

    // Update is called once per frame
    void Update()
    {
        MagAnchor = transform.GetChild(4);
        MagManager = MagAnchor.GetComponent<MagManagerMak>();
        
    }

    public void FireGun()
    {
        fireON = true;
        FireMak();

    }

  

    public void FireMak()
    {
        // A jammed gun ignores the trigger completely, without the empty-chamber message.
        if (fireON && PartDegMang.Jammed == false)
        {
        if (ChamberShell != null && Primed)
        {
        
            // An unrecognised name fires nothing and leaves that round chambered and primed.
            if (ChamberShell.name == "Makarov (9x18mm) (2)")
            {
                FireStandard();
                // Rechambering right after the shot makes the pistol self-loading. With an empty
                // magazine this clears the chamber, so the next pull lands in the no-ammo branch.
                CycleChamberLogic();
            }
            else if (ChamberShell.name == "Makarov (9x18mm) (HP)")
            {
                FireHP();
                CycleChamberLogic();    
            }
            else if (ChamberShell.name == "Makarov (9x18mm) (AP)")
            {
                FireAP();
                CycleChamberLogic();
            }
        }
         else
        {
            // Reached when the chamber is empty or not primed; only CycleChamberLogic fills it
            // again.
            NoAmmo();
            Primed = false;
        }
        }
         
        
    }

    

    public void FireStop()
    {
        fireON = false;
    }

     public void CockGun()
    {
        CycleChamber();
    }

    public void CycleChamber()
    {
        animator.SetTrigger("Cock");
    }

    public void CycleChamberLogic()
    {
        Debug.Log("deez");
        if (MagManager.AmmoCount > 0)
        {
            MagManager.MagScript.RemoveBullet();
            // BulletType dates from the manager's last Update, before this removal, so it names
            // the round just taken from the top of the magazine.
            ChamberShell = MagManager.BulletType;
            Primed = true;
            
        }
        else
        {
            ChamberShell = null;
            Primed = false;
        }
    }
    public void FireStandard()
    {
        AudioManager.instance.PlayOneShot(GunFired, this.transform.position);
        TMM.SetStandard();
        animator.SetTrigger("Shoot");

        GameObject bullet = Instantiate(bulletPref, RaycastOrigin.position, RaycastOrigin.rotation);
        BulletScript bulletScript = bullet.GetComponent<BulletScript>();

        // The casing prefab is chosen per round type before ejecting, because EjectionManager
        // spawns whatever CasingToEject holds.
        EjectionScript = EjectionGO.GetComponent<EjectionManager>();
        EjectionScript.CasingToEject = EjectionScript.StandardShellGo;
        EjectionScript.EjectBullet();

        ParticleSystem newFlash = Instantiate(MuzzleFlashPref, MuzzleSpawn.transform.position, MuzzleSpawn.transform.rotation);

        newFlash.Emit(100);

        if (bulletScript)
        {
            bulletScript.Initialize(RaycastOrigin, shootSpeed, gravityForce);
        }
        // The bullet lives bulletLifetime seconds and the flash one second.
        Destroy(bullet, bulletLifetime);

        Destroy(newFlash.gameObject, 1);
        PartDegMang.DegradeStandard();
    }

     public void FireHP()
    {
        AudioManager.instance.PlayOneShot(GunFired, this.transform.position);
        TMM.SetHP();
        animator.SetTrigger("Shoot");

        GameObject bullet = Instantiate(bulletPref, RaycastOrigin.position, RaycastOrigin.rotation);
        BulletScript bulletScript = bullet.GetComponent<BulletScript>();

        EjectionScript = EjectionGO.GetComponent<EjectionManager>();
        EjectionScript.CasingToEject = EjectionScript.HPShellGo;
        EjectionScript.EjectBullet();

        ParticleSystem newFlash = Instantiate(MuzzleFlashPref, MuzzleSpawn.transform.position, MuzzleSpawn.transform.rotation);

        newFlash.Emit(100);

        if (bulletScript)
        {
            bulletScript.Initialize(RaycastOrigin, shootSpeed, gravityForce);
        }
        Destroy(bullet, bulletLifetime);

        Destroy(newFlash.gameObject, 1);
        // Hollow-point shots call their own wear routine on PartDegMang instead of the standard
        // one.
        PartDegMang.DegradeHP();
    }

    public void FireAP()
    {
        AudioManager.instance.PlayOneShot(GunFired, this.transform.position);
        TMM.SetAP();
        animator.SetTrigger("Shoot");

        GameObject bullet = Instantiate(bulletPref, RaycastOrigin.position, RaycastOrigin.rotation);
        BulletScript bulletScript = bullet.GetComponent<BulletScript>();

        EjectionScript = EjectionGO.GetComponent<EjectionManager>();
        EjectionScript.CasingToEject = EjectionScript.APShellGo;
        EjectionScript.EjectBullet();

        ParticleSystem newFlash = Instantiate(MuzzleFlashPref, MuzzleSpawn.transform.position, MuzzleSpawn.transform.rotation);

        newFlash.Emit(100);

        if (bulletScript)
        {
            bulletScript.Initialize(RaycastOrigin, shootSpeed, gravityForce);
        }
        Destroy(bullet, bulletLifetime);

        Destroy(newFlash.gameObject, 1);
        PartDegMang.DegradeAP();
    }

    public void NoAmmo()
    {
        Debug.Log("No Ammo");
    }
}
