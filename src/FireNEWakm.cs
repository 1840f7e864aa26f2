/*
 * Drives an automatic AKM that fires physical bullets. FireGun starts a coroutine that, every
 * quarter second while fireON holds, fires the round in ChamberShell and then refills the chamber
 * from the magazine. The magazine is reached through the MagManagerAKM on the gun's fifth child,
 * which is looked up again every frame so that a swapped-in magazine is picked up. Each Fire
 * method sets the bullet prefab's trail material, plays the shot sound through AudioManager,
 * spawns and launches a bullet, ejects the matching casing, emits a muzzle flash and wears the
 * parts through PartDegManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FMODUnity;

public class FireNEWakm : MonoBehaviour
{
    //Sounds
    [SerializeField] private EventReference GunFired;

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

    public ParticleSystem MuzzleFlashPref;
    public GameObject MuzzleSpawn;
    public Transform MuzzleSpawnTrans;

    public GameObject ChamberShell;

    public Transform MagAnchor;
    public MagManagerAKM MagManager;

    /// <summary>
    /// Primed and ChamberShell together mean a round is chambered. CycleChamberLogic sets both, and
    /// the loop clears Primed when it finds no round.
    /// </summary>
    public bool Primed = false;

    public bool fireON;
    public PartDegManager PartDegMang;
  
    
    // Start is called before the first frame update
    void Start()
    {
         // The material is changed on the prefab's trail, so every bullet cloned afterwards
         // carries whichever material was set last.
         TMM = bulletPref.GetComponentInChildren<TrailMaterialManager>();
         animator = GetComponent<Animator>();

         MagManager = MagAnchor.GetComponent<MagManagerAKM>();
    }

    // Update is called once per frame
    void Update()
    {   
       
        // Child index 4 must be the magazine anchor and hold a MagManagerAKM; GetChild throws if
        // the transform has fewer than five children.
        MagAnchor = transform.GetChild(4);
        MagManager = MagAnchor.GetComponent<MagManagerAKM>();
     
        
    }

    public void FireGun()
    {
        Debug.Log("FIVE BIG BOOOOOOOOOOMS");
        fireON = true;
        // FireStop only clears fireON, so the loop ends at its next check, up to 0.25 seconds
        // later. A loop still running is stopped first, so only one loop fires.
        StopAllCoroutines();
        StartCoroutine(FireLoopAKM());
    }

     private IEnumerator FireLoopAKM()
    {
        while(fireON)
        {
            // A shot needs a chambered round, the primed state and unjammed parts. With no round
            // or no priming, the loop reports NoAmmo and unprimes the gun; a jam only skips the
            // shot and the loop keeps running.
            if(ChamberShell != null && Primed == true)
            {
                  if(PartDegMang.Jammed == false)
                  {
                    // The round type is read from the chambered object's name. A name that matches
                    // none of the three fires nothing and leaves the chamber unchanged.
                    if(ChamberShell.name == "AKM (7.62×39mm)")
                    {
                        FireStandard();
                        CycleChamberLogic();
                    } else if(ChamberShell.name == "AKM (7.62×39mm) (Hollow)")
                    {
                        FireHP();
                        CycleChamberLogic();
                    } else if(ChamberShell.name == "AKM (7.62×39mm) (AP)")
                    {
                        FireAP();
                        CycleChamberLogic();
                    }
                }
                } else
                {
                    NoAmmo();
                    Primed = false;
                }
              // Waiting 0.25 seconds between passes caps the rate at four shots a second.
              yield return new WaitForSeconds(0.25f);
            
            
        }
    }

    public void FireStop()
    {
        fireON = false;
    }

    public void CockGun()// Move the bullet in the slot to a chambered position
    {
        // This only triggers the Cock animation; the chamber itself is filled by
        // CycleChamberLogic, which the fire loop calls after every shot.
        CycleChamber();
    }

    public void CycleChamber()
    {
        animator.SetTrigger("Cock");
    }

    public void CycleChamberLogic()
    {
       Debug.Log("1");
        // MagManagerAKM.Update copied AmmoCount and BulletType before this removal, so BulletType
        // names the top round that RemoveBullet takes off. For example, with a magazine loaded
        // standard then AP, the AP round is chambered.
        if(MagManager.AmmoCount > 0)
        {  
            MagManager.MagScript.RemoveBullet();
            ChamberShell = MagManager.BulletType;
            Primed = true;
            Debug.Log("2");
        }
        else
        {
            Debug.Log("3");
            // An empty magazine clears the chamber, so the next pass of the loop reports NoAmmo.
            ChamberShell = null;
            Primed = false;
        }
    }
    public void FireStandard()
    {
        TMM.SetStandard();
        animator.SetTrigger("Shoot");

        AudioManager.instance.PlayOneShot(GunFired, transform.position);

        GameObject CurrentBullet = Instantiate(bulletPref, RaycastOrigin.position, RaycastOrigin.rotation);

     // Get the BulletScript component attached to the bullet prefab
        BulletScript bulletScript = CurrentBullet.GetComponent<BulletScript>();
        // Pierce is true only for AP rounds; standard and HP bullets are spawned with it set to
        // false.
        bulletScript.Pierce = false;

    // Check if the BulletScript component is attached
    if (bulletScript != null)
    {
        // Initialize the bullet with the direction, speed, and acceleration
        bulletScript.Initialize(RaycastOrigin, shootSpeed, gravityForce);
    }
    
    // Automatically destroy the bullet after a certain time to prevent memory leaks
    Destroy(CurrentBullet, bulletLifetime);

           EjectionScript = EjectionGO.GetComponent<EjectionManager>();
            EjectionScript.CasingToEject = EjectionScript.StandardShellGo;
            EjectionScript.EjectBullet();

             ParticleSystem MuzzleFlash = Instantiate(MuzzleFlashPref, MuzzleSpawn.transform.position, MuzzleSpawn.transform.rotation);
            MuzzleFlash.Emit(100);
            // Wear depends on the round type: standard rounds pass the base damage to each part,
            // HP rounds half of it and AP rounds double.
            PartDegMang.DegradeStandard();
            Destroy(MuzzleFlash.gameObject, 1f);
    }
    
    public void FireHP()
    {
        AudioManager.instance.PlayOneShot(GunFired, transform.position);
        TMM.SetHP();
        animator.SetTrigger("Shoot");
        GameObject CurrentBullet = Instantiate(bulletPref, RaycastOrigin.position, RaycastOrigin.rotation);

     // Get the BulletScript component attached to the bullet prefab
        BulletScript bulletScript = CurrentBullet.GetComponent<BulletScript>();
        bulletScript.Pierce = false;

          EjectionScript = EjectionGO.GetComponent<EjectionManager>();
            EjectionScript.CasingToEject = EjectionScript.HPShellGo;
            EjectionScript.EjectBullet();

            ParticleSystem MuzzleFlash = Instantiate(MuzzleFlashPref, MuzzleSpawn.transform.position, MuzzleSpawn.transform.rotation);
            MuzzleFlash.Emit(100);
            Destroy(MuzzleFlash.gameObject, 1f);

    // Check if the BulletScript component is attached
    if (bulletScript != null)
    {
        // Initialize the bullet with the direction, speed, and acceleration
        bulletScript.Initialize(RaycastOrigin, shootSpeed, gravityForce);
    }
    
    // Automatically destroy the bullet after a certain time to prevent memory leaks
    Destroy(CurrentBullet, bulletLifetime);
    PartDegMang.DegradeHP();
    }

    public void FireAP()
    {
        AudioManager.instance.PlayOneShot(GunFired, transform.position);
        TMM.SetAP();
        animator.SetTrigger("Shoot");
   

        GameObject CurrentBullet = Instantiate(bulletPref, RaycastOrigin.position, RaycastOrigin.rotation);

     // Get the BulletScript component attached to the bullet prefab
        BulletScript bulletScript = CurrentBullet.GetComponent<BulletScript>();
        bulletScript.Pierce = true;

        EjectionScript = EjectionGO.GetComponent<EjectionManager>();
            EjectionScript.CasingToEject = EjectionScript.APShellGo;
            EjectionScript.EjectBullet();

       ParticleSystem MuzzleFlash = Instantiate(MuzzleFlashPref, MuzzleSpawn.transform.position, MuzzleSpawn.transform.rotation);
            MuzzleFlash.Emit(100);
            Destroy(MuzzleFlash.gameObject, 1f);

    // Check if the BulletScript component is attached
    if (bulletScript != null)
    {
        // Initialize the bullet with the direction, speed, and acceleration
        bulletScript.Initialize(RaycastOrigin, shootSpeed, gravityForce);
    }
    
    // Automatically destroy the bullet after a certain time to prevent memory leaks
    Destroy(CurrentBullet, bulletLifetime);
    PartDegMang.DegradeAP();
    }

    public void NoAmmo()
    {
        Debug.Log("No Ammo");
    }
}
