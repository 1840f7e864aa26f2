/*
 * Drives the workbench weapon menu. Update glides this object toward the target for WeapNo, Right
 * and Left step WeapNo between 1 and 3 while no gun is selected, and Select raises the chosen
 * weapon's Cinemachine camera, plays its Deconstruct trigger and hands input to part selection.
 * Back reassembles the weapon and stops part bobbing; BackFunct returns the cameras and
 * MenuManager to weapon selection. Raising Main's priority back to 1 also clears GunSelected in
 * Update.
 */
using Cinemachine;
using UnityEngine;

public class WeaponSelect : MonoBehaviour
{

    /// <summary>
    /// Starts at 2, the AKM in Select's mapping.
    /// </summary>
    public int WeapNo = 2;

    public Transform AKMTarget; // The target to move to
    public Transform KSTarget; // The target to move to
    public Transform MakTarget; // The target to move to
    /// <summary>
    /// Lerp factor per second; at 7 and 60 fps each frame closes about 12% of the remaining gap, so
    /// the movement eases out.
    /// </summary>
    public float speed = 7f; // Speed of movement

    public bool GunSelected;
    
    public CinemachineVirtualCamera Main;
    public CinemachineVirtualCamera AKM;
    public CinemachineVirtualCamera KS;
    public CinemachineVirtualCamera Mak;

    public Animator AKMAnimator;
    public Animator MakAnimator;
    public Animator KSAnimator;
    
    public MenuManager MenuManager;
    
    public PartSelect AKMPartSelect;
    public PartSelect KSPartSelect;
    public PartSelect MakPartSelect;
    
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

        if (WeapNo == 3 && MakTarget != null) // Check if the target is assigned
        {
            // Vector3.Lerp clamps its factor to 1, so a very long frame snaps straight to the
            // target.
            transform.position = Vector3.Lerp(transform.position, MakTarget.position, speed * Time.deltaTime);
        }
        
        if (WeapNo == 2 && AKMTarget != null) // Check if the target is assigned
        {
            transform.position = Vector3.Lerp(transform.position, AKMTarget.position, speed * Time.deltaTime);
        }

        if (WeapNo == 1 && KSTarget != null) // Check if the target is assigned
        {
            transform.position = Vector3.Lerp(transform.position, KSTarget.position, speed * Time.deltaTime);
        }
        
        
        // Main back at priority 1 re-enables Right and Left.
        if (Main.Priority == 1)
        {
            GunSelected = false;
        }
    }


    public void Right()
    {
        // Allows 1 to 2 and 2 to 3; at 3 it stops.
        if (GunSelected == false && WeapNo <= 2)
        {
            WeapNo++;
        }
    }
    
    public void Left()
    {
        if (GunSelected == false && WeapNo >= 2)
        {
            WeapNo--;
        }
    }

    public void Select()
    {
        // Set before the null check, so browsing locks even if no camera is assigned.
        GunSelected = true;
        Debug.Log("sel run");
        if (AKM != null)
        {
            if (WeapNo == 1)
            {
                // Cinemachine makes the highest-priority virtual camera live, so the single 1
                // picks which view blends in.
                Main.Priority = 0;
                AKM.Priority = 0;
                KS.Priority = 1;
                Mak.Priority = 0;
                KSAnimator.SetTrigger("Deconstruct");
                this.MenuManager.PartSelect = true;
                this.MenuManager.WeaponSelect = false;

            }

            if (WeapNo == 2)
            {
                Main.Priority = 0;
                AKM.Priority = 1;
                KS.Priority = 0;
                Mak.Priority = 0;
                AKMAnimator.SetTrigger("Deconstruct");
                this.MenuManager.PartSelect = true;
                this.MenuManager.WeaponSelect = false;

            }

            if (WeapNo == 3)
            {
                Main.Priority = 0;
                AKM.Priority = 0;
                KS.Priority = 0;
                Mak.Priority = 1;
                MakAnimator.SetTrigger("Deconstruct");
                this.MenuManager.PartSelect = true;
                this.MenuManager.WeaponSelect = false;

            }
        }
    }

    public void Back()
    {
        // Only reassembles the weapon and stops bobbing; cameras and menu flags stay until
        // BackFunct runs.
        if (WeapNo == 1)
        {
            KSPartSelect.BobingON = false;
            KSAnimator.SetTrigger("Construct");
        }
        
        if (WeapNo == 2)
        {
            AKMPartSelect.BobingON = false;
            AKMAnimator.SetTrigger("Construct");
        }
        
        if (WeapNo == 3)
        {
            MakPartSelect.BobingON = false;
            MakAnimator.SetTrigger("Construct");
        }
    }
    public void BackFunct()
    {
        GunSelected = false;
        Debug.Log("sel off");
        // Main at 1 with the weapon cameras at 0 makes the main view live again.
        Main.Priority = 1;
        Debug.Log("1");
        if (this.MenuManager != null)
        {
            this.MenuManager.PartSelect = false;
            this.MenuManager.WeaponSelect = true;

        }

        // Each guarded block zeroes all three weapon cameras.
        if (AKM != null)
        {
            AKM.Priority = 0;
            KS.Priority = 0;
            Mak.Priority = 0;
        }
        if (KS != null)
        {
            AKM.Priority = 0;
            KS.Priority = 0;
            Mak.Priority = 0;
        }
        if (Mak != null)
        {
            AKM.Priority = 0;
            KS.Priority = 0;
            Mak.Priority = 0;
        }
    }
    
    
}
