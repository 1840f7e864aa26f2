/*
 * Highlights one part of a disassembled weapon by bobbing it above this object's position and
 * repairing it through PartFix. Right and Left move PartNo and start bobbing. WeaponSelect.Back
 * clears BobingON, after which Update snaps every part back once.
 */
using UnityEngine;

public class PartSelect : MonoBehaviour
{
    public PartFix partFix;

    /// <summary>
    /// Runs 1 body, 2 barrel, 3 mag, 4 stock; 4 is reachable only when Stock is assigned.
    /// </summary>
    public int PartNo = 1; // Current highlighted part
    public float bobSpeed = 2f; // Speed of the bobbing effect
    public float bobHeight = 0.5f; // Height of the bobbing

    public GameObject Body;
    public GameObject Barell;
    public GameObject Mag;
    public GameObject Stock;

    private Vector3 startPos;

    public bool BobingON;

    private bool hasRun;
    
    void Start()
    {
    }

    void Update()
    {
        // Set the base starting position
        startPos = transform.position;


        if (BobingON == true)
        {
            // Cleared so the reset branch runs again the next time bobbing stops.
            hasRun = false;

            if (PartNo == 1)
            {
                Debug.Log("Body1");
                // With bobSpeed 2 and bobHeight 0.5, Y swings between -0.5 and +0.5 once every π
                // seconds, about 3.14.
                float newY = Mathf.Sin(Time.time * bobSpeed) * bobHeight;
                Body.transform.position = startPos + new Vector3(0, newY, 0);
                Debug.Log("Body2");
                // Called every frame while selected, so the part stays repaired as long as it is
                // highlighted.
                partFix.FixBody();
                Debug.Log("Body3");
            }
            
            if (PartNo == 2)
            {
                Debug.Log("Bar1");
                float newY2 = Mathf.Sin(Time.time * bobSpeed) * bobHeight;
                Barell.transform.position = startPos + new Vector3(0, newY2, 0);
                Debug.Log("Bar2");
                partFix.FixBarrel();
                Debug.Log("Bar3");
            }
            
            if (PartNo == 3)
            {
                float newY3 = Mathf.Sin(Time.time * bobSpeed) * bobHeight;
                Mag.transform.position = startPos + new Vector3(0, newY3, 0);
                partFix.FixMag();
            }

            if(Stock != null)
            {
                if (PartNo == 4)
                {
                    float newY4 = Mathf.Sin(Time.time * bobSpeed) * bobHeight;
                    Stock.transform.position = startPos + new Vector3(0, newY4, 0);
                    partFix.FixStock();
                }

            }
        }

        else
        {
            // Runs once per stop; all parts return to one shared position, this object's.
            if (hasRun == false) { 
                Body.transform.position = startPos; 
                Barell.transform.position = startPos; 
                Mag.transform.position = startPos;
                
                if(Stock != null){Stock.transform.position = startPos;}

                hasRun = true;
            }    
        }
    }
    
    
    /// <summary>
    /// Stops at 3 without a stock and at 4 with one; for example, from 3 with Stock null, PartNo
    /// stays 3.
    /// </summary>
    public void Right(){
        BobingON = true;
        if (Stock == null)
        {
            if (PartNo <= 2)
            {
                PartNo++;
            }
        }
        else if (PartNo <= 3)
        {
            PartNo++;
        }
    }
    
    /// <summary>
    /// From 1 the value stays at 1, yet bobbing is still turned on.
    /// </summary>
    public void Left(){
        BobingON = true;
        if (PartNo >= 2)
        {
        PartNo--;
        }
    }
}
