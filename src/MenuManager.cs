/*
 * Routes left and right input to whichever menu is active. While WeaponSelect is set it cycles
 * weapons, and while PartSelect is set it cycles parts of the chosen weapon. WeaponSelect.Select
 * and BackFunct flip the two flags.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    public WeaponSelect weaponSelect;

    public PartSelect AKMPartSelect;
    public PartSelect KSPartSelect;
    public PartSelect MakPartSelect;
    
    public bool WeaponSelect;
    public bool PartSelect;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Right()
    {
        // The two checks are not else-linked: if both flags were set, one press would move the
        // weapon and the part together.
        if (WeaponSelect == true)
        {
            weaponSelect.Right();
        }

        // WeapNo maps 1 to KS, 2 to AKM and 3 to Mak, matching the cameras WeaponSelect.Select
        // activates.
        if (PartSelect == true)
        {
            if (weaponSelect.WeapNo == 1)
            {
                KSPartSelect.Right();
            }
            if (weaponSelect.WeapNo == 2)
            {
                AKMPartSelect.Right();
            }
            if (weaponSelect.WeapNo == 3)
            {
                MakPartSelect.Right();
            }
        }
    }

    public void Left()
    {
        if (WeaponSelect == true)
        {
            weaponSelect.Left();
        }

        if (PartSelect == true)
        {
            if (weaponSelect.WeapNo == 1)
            {
                KSPartSelect.Left();
            }
            if (weaponSelect.WeapNo == 2)
            {
                AKMPartSelect.Left();
            }
            if (weaponSelect.WeapNo == 3)
            {
                MakPartSelect.Left();
            }
        }
    }
}
