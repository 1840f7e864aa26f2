/*
 * Drives a single-shot gun that fires a spread of eight pellets per shot. A cock animation trigger
 * leads to CycleChamberLogic, which takes the top round from the magazine manager and primes the
 * chamber. Firing needs the trigger held, a chambered round with the one accepted name, a primed
 * state and an unjammed gun. A shot clears Primed, so the gun must be cycled again before the next
 * one. Each shot plays sound, sets the trail look, spawns pellets and a muzzle flash, and wears
 * the parts.
 */
using UnityEngine;

public class FireNEWks : MonoBehaviour
{
    [SerializeField] private FMODUnity.EventReference GunFired;
    public Transform RaycastOrigin;
    public float shootSpeed;
    public float gravityForce;
    public float bulletLifetime;

    public GameObject bulletPref;
    public GameObject GunItself;
    public Transform GITrans;
    public TrailMaterialManager TMM;
    public Animator animator;
    public GameObject EjectionGO;
    public EjectionManager EjectionScript;
    public MagKS MagKs;
    public ParticleSystem MuzzleFlashPref;
    public GameObject MuzzleSpawn;
    public Transform MuzzleSpawnTrans;

    public GameObject ChamberShell;
    public Transform MagAnchor;
    public MagManagerKS MagManager;

    public bool Primed;
    public bool fireON;

    public PartDegManager PartDegMang;
    // Start is called before the first frame update
    void Start()
    {
        TMM = bulletPref.GetComponentInChildren<TrailMaterialManager>();
        animator = this.GetComponent<Animator>();
        // GetComponentInChildren searches the object itself first, so this yields GunItself's own
        // Transform, which is the rotation the pellet origin is reset to.
        GITrans = GunItself.GetComponentInChildren<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    

    public void FireGun()
    {
        fireON = true;
        FireKS();

    }

    public void FireKS()
    {
        // Any other chambered name passes these checks but fires nothing, and the chamber stays
        // primed.
        if (fireON && ChamberShell != null && Primed && PartDegMang.Jammed == false)
        {
            if (ChamberShell.name == "23×75mmR")
            {
                FireStandard();
                Primed = false;
            }
        }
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
        if (MagManager.AmmoCount > 0)
        {
            MagManager.MagScript.RemoveBullet();
            // BulletType was computed in the manager's last Update, before this removal, so it
            // names the round just taken off the top.
            ChamberShell = MagManager.BulletType;
            Primed = true;
            
        }
        else
        {
            ChamberShell = null;
            Primed = false;
        }
    }

    

    public void FireStop()
    {
        fireON = false;
    }

    public void Reload()
    {
        Debug.Log("1");
        if (MagKs.AmmoCount < MagKs.MaxAmmoCount)
        {
            Debug.Log("2");
            animator.SetBool("Reload", true);
            Debug.Log("3");
        }
    }
    
    public void AddBullet()
    {
        animator.SetBool("Reload", false);
        MagKs.AddBullet1();
        Debug.Log("add bulklet");
        
    }

    public void EjectBullet()
    {
        // Only a chambered round produces a casing, and it always uses the standard casing prefab.
        if (ChamberShell != null)
        {
        EjectionScript = EjectionGO.GetComponent<EjectionManager>();
        EjectionScript.CasingToEject = EjectionScript.StandardShellGo;
        EjectionScript.EjectBullet();
        }
    }

    public void FireStandard()
    {
        AudioManager.instance.PlayOneShot(GunFired, this.transform.position);
        TMM.SetStandard();
        animator.SetTrigger("Shoot");
        // Each pellet tilts the origin by whole degrees from -10 to 9 on X and Y, because the
        // integer overload of Random.Range excludes its maximum. The origin is then reset to the
        // gun's rotation turned 180 degrees about Y, so tilts never add up across pellets.
        for (int i = 0; i < 8; i++)
        {
            float randomXRotation = Random.Range(-10, 10);
            float randomYRotation = Random.Range(-10, 10);
            Quaternion randomRotation = Quaternion.Euler(randomXRotation, randomYRotation, 0);

            // Apply the random rotation to the current rotation
            Quaternion TrueTransform = Quaternion.Euler(0,180,0);
            RaycastOrigin.rotation *= randomRotation;



            GameObject bullet = Instantiate(bulletPref, RaycastOrigin.position, RaycastOrigin.rotation);
            BulletScript bulletScript = bullet.GetComponent<BulletScript>();
            if (bulletScript)
            {
                bulletScript.Initialize(RaycastOrigin, shootSpeed, gravityForce);
            }
            RaycastOrigin.rotation  = GITrans.rotation * TrueTransform;
            Destroy(bullet, bulletLifetime);
        }

         ParticleSystem newFlash = Instantiate(MuzzleFlashPref, MuzzleSpawn.transform.position, MuzzleSpawn.transform.rotation);

        newFlash.Emit(100);

        Destroy(newFlash.gameObject, 1);
        PartDegMang.DegradeStandard();
    }

    public void NoAmmo()
    {
        Debug.Log("No Ammo");
    }
}
