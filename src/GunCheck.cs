/*
 * Sends fire, fire-stop and cock requests to whichever of three guns is the anchor's first child.
 * Update reads that child each frame and sets weaponNo to 0 for the AKM, 1 for the Makarov and 2
 * for the KS. The public handlers compare that cached child with the three gun objects and call
 * the matching fire component found under this object. Handlers use the child cached by the last
 * Update, so a swap made since then is seen one frame later.
 */
using UnityEngine;

public class GunCheck : MonoBehaviour
{
    public GameObject AKM;
    public GameObject Makarov;
    public GameObject KS;

    public FireNEWakm FireAKM;
    public FireNEWmak FireMak;
    public FireNEWks FireKS;
    public GameObject GunAnch;
    public Transform AnchChild;

    public int weaponNo;
    public bool fireON;
    void Start()
    {

    }

    void Update()
    {
        // GetChild(0) throws when the anchor has no child, so a gun must be parented there before
        // this component runs.
        AnchChild = GunAnch.transform.GetChild(0);

        if (AnchChild == AKM.transform)
        {
            weaponNo = 0;
        }
        if (AnchChild == Makarov.transform)
        {
            weaponNo = 1;
        }
        if (AnchChild == KS.transform)
        {
            weaponNo = 2;
        }
    }

    public void _GunCheck()
    {
        if (AnchChild == AKM.transform)
        {
            weaponNo = 0;
            // The fire component is found again on each call by searching this object's children,
            // and the first match is the one used.
            FireAKM = GetComponentInChildren<FireNEWakm>();
            FireAKM.FireGun();
        }
        if (AnchChild == Makarov.transform)
        {
            weaponNo = 1;
            FireMak = GetComponentInChildren<FireNEWmak>();
            FireMak.FireGun();
        }
        if (AnchChild == KS.transform)
        {
            weaponNo = 2;
            FireKS = GetComponentInChildren<FireNEWks>();
            FireKS.FireGun();
        }

    }

    public void _CockCheck()
    {
        if (AnchChild == AKM.transform)
        {
            FireAKM = GetComponentInChildren<FireNEWakm>();
            FireAKM.CockGun();
        }
        if (AnchChild == Makarov.transform)
        {
            FireMak = GetComponentInChildren<FireNEWmak>();
            FireMak.CockGun();
        }
        if (AnchChild == KS.transform)
        {
            FireKS = GetComponentInChildren<FireNEWks>();
            FireKS.CockGun();
        }

    }
    public void FireStop()
    {
        if (AnchChild == AKM.transform)
        {
            FireAKM = GetComponentInChildren<FireNEWakm>();
            FireAKM.FireStop();
        }
        if (AnchChild == Makarov.transform)
        {
            FireMak = GetComponentInChildren<FireNEWmak>();
            FireMak.FireStop();
        }
        if (AnchChild == KS.transform)
        {
            FireKS = GetComponentInChildren<FireNEWks>();
            FireKS.FireStop();
        }
    }
    
}
