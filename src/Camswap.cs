/*
 * Switches the player's Cinemachine cameras by priority between face, aim-down-sights and
 * workbench views, and scales look sensitivity while aiming. The aim camera is re-read from the
 * current weapon anchor every frame. A buffer flag keeps the face camera active while a weapon
 * swap is in progress.
 */
using Cinemachine;
using UnityEngine;

public class Camswap : MonoBehaviour
{
    public CinemachineVirtualCamera FaceCam;
    public CinemachineVirtualCamera ADSCam;
    public CinemachineVirtualCamera WorkBenchCam;
    public bool onoff;

    public GameObject gunAnch;

    public GameObject CamParent;

    private PlayerLook look;
    

    public WeaponSwap WS;

    public bool ADS;
    public bool ADSBuffer = false;
    public int i;
    // Start is called before the first frame update
    void Start()
    {
        look = GetComponent<PlayerLook>();
        WS = GetComponent<WeaponSwap>();
    }


    // Update is called once per frame
    void Update()
    {
        // Re-fetched each frame so the aim camera follows whichever weapon currently sits under
        // the anchor.
        ADSCam = WS.AnchChildGO.GetComponentInChildren<CinemachineVirtualCamera>();

        if (ADS && WS.WeaponIsBeingSwapped)
        {
            ADSBuffer = true;
            FaceCam.Priority = 1;
            ADSCam.Priority = 0;
        }

        else
        {
            ADSBuffer = false;
        }
    }

    public void functOnoffADS()
    {
        
            ADS = true;
            ADSBufferCheck(); 
            // Aiming divides sensitivity by five, so a lookSensitivity of 10 gives 2 on both axes.
            look.xSensitivity = look.lookSensitivity/5;
            look.ySensitivity = look.lookSensitivity/5;
            Debug.Log("ranADS");
    }

    public void functOnoffNoADS()
    {
      
            ADS = false;
            ADSBufferCheck(); 
            look.xSensitivity = look.lookSensitivity; 
            look.ySensitivity = look.lookSensitivity;
    }

    /// <summary>
    /// With aiming on and no swap in progress, the aim camera wins with priority 1; in every other
    /// case the face camera does.
    /// </summary>
    public void ADSBufferCheck()
    {
        if (ADS)
        {
            if (ADSBuffer)
            {
                FaceCam.Priority = 1;
                ADSCam.Priority = 0;
                
            }
            else
            {
                FaceCam.Priority = 0;
                ADSCam.Priority = 1;
                
            }
        }
        else
        {
            FaceCam.Priority = 1;
            ADSCam.Priority = 0;
        }
    }
    
    public void WorkBenchCamON()
    {
        FaceCam.Priority = 0;
        ADSCam.Priority = 0;
        WorkBenchCam.Priority = 1;
    }

    public void WorkBenchCamOFF()
    {
        WorkBenchCam.Priority = 0;
        FaceCam.Priority = 1;
    }

   
}
