/*
 * Repairs one weapon part at a time. Each Fix method reads the part's PartDegMB, paints its
 * material with the degradation colour and resets that part's health to its data's MaxThroughput.
 * PartSelect calls these every frame for the highlighted part, so repairs happen while a part is
 * selected.
 */
using UnityEngine;

public class PartFix : MonoBehaviour
{
    public GameObject Body;

    public Material BodyMat;

    [HideInInspector] public PartDegMB BodyPartDeg;

    public GameObject Barrel;

    public Material BarrelMat;

    [HideInInspector] public PartDegMB BarrelPartDeg;

    public GameObject Mag;

    public Material MagMat;

    [HideInInspector] public PartDegMB MagPartDeg;

    public GameObject Stock;

    public Material StockMat;

    [HideInInspector] public PartDegMB StockPartDeg;

    public Color newColor;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Re-reads the body component every frame, keeping BodyPartDeg current for other readers.
        BodyPartDeg = Body.GetComponent<PartDegMB>();
    }

    public void FixBody()
    { 
        BodyPartDeg = Body.GetComponent<PartDegMB>();
        
        newColor = BodyPartDeg.newColor;
        // Alpha is forced to zero; the material is a shared asset, so every renderer using BodyMat
        // changes.
        newColor.a = 0;

        BodyMat.color = newColor;

        // Each part has its own health field on PartDegMB; the body uses ReciverHealth with
        // ReciverData.
        BodyPartDeg.ReciverHealth = BodyPartDeg.ReciverData.MaxThroughput;

        Debug.Log("fix");
    }

    public void FixBarrel()
    { 
        BarrelPartDeg = Barrel.GetComponent<PartDegMB>();
        
        newColor = BarrelPartDeg.newColor;
        newColor.a = 0;

        BarrelMat.color = newColor;

        BarrelPartDeg.BarrelHealth = BarrelPartDeg.BarrelData.MaxThroughput;

        Debug.Log("fix");
    }

    public void FixMag()
    { 
        MagPartDeg = Mag.GetComponent<PartDegMB>();
        
        newColor = MagPartDeg.newColor;
        newColor.a = 0;

        MagMat.color = newColor;

        MagPartDeg.MagHealth = MagPartDeg.MagData.MaxThroughput;

        Debug.Log("fix");
    }

    public void FixStock()
    { 
        StockPartDeg = Stock.GetComponent<PartDegMB>();
        
        newColor = StockPartDeg.newColor;
        newColor.a = 0;

        StockMat.color = newColor;

        StockPartDeg.StockHealth = StockPartDeg.StockData.MaxThroughput;

        Debug.Log("fix");
    }
}
