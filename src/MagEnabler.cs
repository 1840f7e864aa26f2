/*
 * Turns on the magazine script that matches the current weapon while this magazine sits under
 * MagParent, and turns it off otherwise, reading the weapon from GunCheck.weaponNo.
 */
using UnityEngine;

public class MagEnabler : MonoBehaviour
{
    public bool active;

    public Transform MagParent;

    public MagAKM MagAKM;
    public MagMak MagMak;
    public MagKS MagKS;
    public GunCheck GunCheck;
    // Start is called before the first frame update
    void Start()
    {
        MagMak = GetComponent<MagMak>();
        MagAKM = GetComponent<MagAKM>();
    }

    // Update is called once per frame
    void Update()
    {
        // The components are fetched every frame; on a magazine that lacks one of the two scripts,
        // that reference is null and its branch does nothing.
        MagMak = GetComponent<MagMak>();
        MagAKM = GetComponent<MagAKM>();
        if(transform.parent == MagParent)
        {
            active = true;
        } else
        {
            active = false;
        }

       if(active == true)
       {
        // weaponNo 0 selects MagAKM and 1 selects MagMak; any other value leaves both scripts as
        // they were.
        if(GunCheck.weaponNo == 0)
        {
            if(MagAKM != null)
            {
                MagAKM.enabled = true;
            }
            
        } else if(GunCheck.weaponNo == 1)
        {
            if(MagMak != null)
            {
                MagMak.enabled = true;
            }
        } 
       } else
       {
        if(GunCheck.weaponNo == 0)
        {
            if(MagAKM != null)
            {
                MagAKM.enabled = false;
            }
            
        } else if(GunCheck.weaponNo == 1)
        {
            if(MagMak != null)
            {
                MagMak.enabled = false;
            }
        } 
       }
        
    }
}
