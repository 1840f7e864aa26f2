/*
 * Fires hitscan shots of three round types. Each Fire method casts a ray along RaycastOrigin's
 * negative forward axis. Only on a hit does it spawn a tracer trail, set the trail's material
 * through TrailMaterialManager and eject the matching casing through EjectionManager. The ray and
 * hit of each type are kept in separate fields, and each hit resets elapsed and raises FireOn.
 * Update then calls BulletTravel every frame until duration seconds have passed, and BulletTravel
 * hands the latest tracer's TrailMovement its endpoints and travel time.
 */
using UnityEngine;

public class Fire : MonoBehaviour
{
    public Transform RaycastOrigin;
    public Ray SRay;
    public RaycastHit SHitInfo;

    public Ray APRay;
    public RaycastHit APHitInfo;

    public Ray HPRay;
    public RaycastHit HPHitInfo;

    public Ray LastRay;
    public RaycastHit LastHitInfo;

    public TrailRenderer tracerEffect;
    /// <summary>
    /// elapsed, percentComplete and duration time the tracer hand-off: with duration 6,
    /// BulletTravel keeps running for six seconds after a hit.
    /// </summary>
    public float elapsed;
    public float percentComplete;
    public float duration = 6f;
    public Vector3 tracerPosVect;
    public bool FireOn;

    public TrailRenderer tracer;
    public TrailMovement TrailScript;
    public TrailMaterialManager TrailMaterialScript;
    public int BulletSpeed;

    public ParticleSystem MuzzleFlash;
    public GameObject MuzzleSpawn;
    public Transform MuzzleSpawnTrans;

    public GameObject EjectionGO;
    public EjectionManager EjectionScript;


  
    
    // Start is called before the first frame update
    void Start()
    {
        // Both references are fetched once here, and each Fire method fetches the ejection manager
        // again on every shot.
        EjectionScript = EjectionGO.GetComponent<EjectionManager>();
        TrailMaterialScript = tracer.GetComponent<TrailMaterialManager>();
    }

    // Update is called once per frame
    void Update()
    {
        elapsed += Time.deltaTime;
        percentComplete = elapsed / duration;
        //position of the vector3 based off the percent
        tracerPosVect = Vector3.Lerp(SRay.origin, SHitInfo.point, percentComplete);
        // FireOn is cleared once the fraction reaches 1, so BulletTravel stops until the next hit
        // resets elapsed.
        if(FireOn == true && percentComplete < 1)
        {
            BulletTravel();
        }else
        {
            FireOn = false;
        }
    }

    public void FireStandard()
    {
         Debug.Log("FIRED STANDARD");
        SRay.origin = RaycastOrigin.position; 
        SRay.direction = -RaycastOrigin.forward;
        EjectionScript = EjectionGO.GetComponent<EjectionManager>();

       // A miss does nothing at all, because the tracer, flash, casing and FireOn are all handled
       // inside this branch.
       if(Physics.Raycast(SRay, out SHitInfo))
       {

            Debug.DrawLine(SRay.origin, SHitInfo.point, Color.red, 5f);
            elapsed = 0;
            LastRay = SRay;
            LastHitInfo = SHitInfo;
            tracer = Instantiate(tracerEffect, SRay.origin, Quaternion.identity);
            // Of the three shots, only the standard one spawns a muzzle flash here, emitting 300
            // particles at once; the flash is removed a second later.
            ParticleSystem flash = Instantiate(MuzzleFlash, MuzzleSpawn.transform.position, MuzzleSpawn.transform.rotation);
            flash.Emit(300);
            Destroy(flash.gameObject, 1f);
           
         
            TrailMaterialScript = tracer.GetComponent<TrailMaterialManager>();
            TrailMaterialScript.SetStandard();
            tracer.AddPosition(SRay.origin);
            FireOn = true;
            EjectionScript.CasingToEject = EjectionScript.StandardShellGo;
            EjectionScript.EjectBullet();
       }
    }

    public void BulletTravel()
    {
        // When tracer is null, TrailScript keeps the component found for the previous tracer.
        if(tracer != null)
        {
        TrailScript = tracer.GetComponent<TrailMovement>();
        }
        
        // Travel time is the hit distance divided by BulletSpeed: 50 units at a speed of 100 gives
        // 0.5 seconds. Because the distance is a float, a speed of zero gives infinity rather than
        // an exception.
        // The values handed over are those of the shot fired last.
        TrailScript.duration = LastHitInfo.distance/BulletSpeed;
        TrailScript.StartPos = LastRay.origin;
        TrailScript.EndPos = LastHitInfo.point;

    }
    
    public void FireHP()
    {
        Debug.Log("FIRED HP");
         HPRay.origin = RaycastOrigin.position; 
        HPRay.direction = -RaycastOrigin.forward;
        EjectionScript = EjectionGO.GetComponent<EjectionManager>();

         if(Physics.Raycast(HPRay, out HPHitInfo))
       {

            Debug.DrawLine(HPRay.origin, HPHitInfo.point, Color.blue, 5f);
            elapsed = 0;
            LastRay = HPRay;
            LastHitInfo = HPHitInfo;
            tracer = Instantiate(tracerEffect, HPRay.origin, Quaternion.identity);
            TrailMaterialScript = tracer.GetComponent<TrailMaterialManager>();
            TrailMaterialScript.SetHP();
            tracer.AddPosition(HPRay.origin);
            FireOn = true;
            EjectionScript.CasingToEject = EjectionScript.HPShellGo;
            EjectionScript.EjectBullet();
       }
    }

    public void FireAP()
    {
        Debug.Log("FIRED AP");
         APRay.origin = RaycastOrigin.position; 
        APRay.direction = -RaycastOrigin.forward;
        EjectionScript = EjectionGO.GetComponent<EjectionManager>();

         if(Physics.Raycast(APRay, out APHitInfo))
       {

            Debug.DrawLine(APRay.origin, APHitInfo.point, Color.black, 5f);
            elapsed = 0;
            LastRay = APRay;
            LastHitInfo = APHitInfo;
            tracer = Instantiate(tracerEffect, APRay.origin, Quaternion.identity);

            TrailMaterialScript = tracer.GetComponent<TrailMaterialManager>();
            TrailMaterialScript.SetAP();

            tracer.AddPosition(APRay.origin);
            FireOn = true;
            EjectionScript.CasingToEject = EjectionScript.APShellGo;
            EjectionScript.EjectBullet();
       }
    }

    public void NoAmmo()
    {
        Debug.Log("No Ammo");
    }
}
