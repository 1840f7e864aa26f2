/*
 * Tracks wear across a gun's barrel, magazine, receiver and optional stock, each a PartDegMB. The
 * firing scripts call one Degrade method per shot; it sets a damage value by round type, copies it
 * to every part and tells each part to degrade. Update copies the jam state into Jammed, which
 * FireNEWakm checks before each shot, and recomputes AvgDurability from the parts' health
 * percentages.
 */
using UnityEngine;

public class PartDegManager : MonoBehaviour
{
    public PartDegMB BarrelDeg;
    public PartDegMB MagDeg;
    public PartDegMB ReciverDeg;
    public PartDegMB StockDeg;
    public float AvgDurability;
    public bool Jammed;
    public float damage = 1f;
    public float StandardDamage = 1f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        Debug.Log(BarrelDeg.Jammed);
        
        // Jammed is true when any part is jammed; the stock counts only where there is one.
        if(BarrelDeg.Jammed == true || MagDeg.Jammed == true || ReciverDeg.Jammed == true || (StockDeg != null && StockDeg.Jammed == true))
        {
            Debug.Log("1");
            Jammed = true;
            
        } else
        {
            Debug.Log("2");
            Jammed = false;
        }

        // The parts' damage values are copied again every frame from the last damage set, so they
        // hold between shots.
        BarrelDeg.damage = damage;
            MagDeg.damage = damage;
            ReciverDeg.damage = damage;
            if(StockDeg != null)
            {
                StockDeg.damage = damage;
            }

        if(StockDeg != null)
        {
            // The average is unweighted: barrel 80, magazine 60, receiver 100 and stock 40 give
            // 70, and without a stock only the first three are averaged, giving 80.
            AvgDurability = (BarrelDeg.BarrelHealthPercent + MagDeg.MagHealthPercent + ReciverDeg.ReciverHealthPercent + StockDeg.StockHealthPercent) / 4;
        } else
        {
          AvgDurability = (BarrelDeg.BarrelHealthPercent + MagDeg.MagHealthPercent + ReciverDeg.ReciverHealthPercent) / 3;  
        }
        
    }

    public void DegradeStandard()
    {
        // Damage is StandardDamage times a factor for the round: 1 for standard, 2 for AP and 0.5
        // for HP. With the default of 1, an AP shot passes 2 to each part.
        damage = StandardDamage * 1;
       BarrelDeg.damage = damage;
            MagDeg.damage = damage;
            ReciverDeg.damage = damage;
            if(StockDeg != null)
            {
                StockDeg.damage = damage;
            }


            BarrelDeg.Degrade();
            MagDeg.Degrade();
            ReciverDeg.Degrade();
            if(StockDeg != null)
            {
                StockDeg.Degrade();
            }
    }
    public void DegradeAP()
    {
       damage = StandardDamage * 2;
       BarrelDeg.damage = damage;
        MagDeg.damage = damage;
        ReciverDeg.damage = damage;
        if(StockDeg != null)
        {
            StockDeg.damage = damage;
        }


        BarrelDeg.Degrade();
        MagDeg.Degrade();
        ReciverDeg.Degrade();
        if(StockDeg != null)
        {
            StockDeg.Degrade();
        }
        
        
    }
    public void DegradeHP()
    {
        damage = StandardDamage * 0.5f; 
        BarrelDeg.damage = damage;
        MagDeg.damage = damage;
        ReciverDeg.damage = damage;
        if(StockDeg != null)
        {
             StockDeg.damage = damage;
        }


        

        BarrelDeg.Degrade();
        MagDeg.Degrade();
        ReciverDeg.Degrade();
        if(StockDeg != null)
        {
            StockDeg.Degrade();
        }
        
        
    }

    
}
