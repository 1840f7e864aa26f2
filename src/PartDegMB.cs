using UnityEngine;

/// <summary>
/// Shows wear on up to four gun parts and sets Jammed when a part's health percent reaches zero or
/// below.
/// </summary>
public class PartDegMB : MonoBehaviour
{
    public float damage = 1;
    public PartData BarrelData;
    public PartData MagData;
    public PartData ReciverData;
    public PartData StockData;

    /// <summary>
    /// Health counts down from the part's MaxThroughput by damage per Degrade call: 1 for a standard
    /// shot, 2 for AP and 0.5 for HP.
    /// </summary>
    public float BarrelHealth;
    public float MagHealth;
    public float ReciverHealth;
    public float StockHealth;
    public int BarrelHealthPercent;
    public int MagHealthPercent;
    public int ReciverHealthPercent;
    public int StockHealthPercent;
    public int AvrgHealthPercent;

    public Material Material;
    public Color newColor;

    public bool Jammed;
    // Start is called before the first frame update
    void Start()
    {
        if (BarrelData != null)
        {
            BarrelHealth = BarrelData.MaxThroughput;
        }
        if (MagData != null)
        {
            MagHealth = MagData.MaxThroughput;
        }
         if (ReciverData != null)
        {
            ReciverHealth = ReciverData.MaxThroughput;
        }
         if (StockData != null)
        {
            StockHealth = StockData.MaxThroughput;
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Applies the colour worked out on the previous frame, so the material trails the health
        // values by one frame.
        Material.color = newColor;
        if (BarrelData != null)
        {
            BarrelHealthPercent = Mathf.RoundToInt(BarrelHealth / BarrelData.MaxThroughput * 100);
            // Alpha is one minus the health fraction: 75 percent gives an alpha of 0.25, and 0
            // percent gives 1. Each part below overwrites this, so the last assigned part decides
            // the alpha.
            newColor.a = -(((float)BarrelHealthPercent / 100) - 1);
        }
        if (MagData != null)
        {
           MagHealthPercent = Mathf.RoundToInt(MagHealth / MagData.MaxThroughput * 100);
            newColor.a = -(((float)MagHealthPercent / 100) - 1);
        }
         if (ReciverData != null)
        {
            ReciverHealthPercent = Mathf.RoundToInt(ReciverHealth / ReciverData.MaxThroughput * 100);
            newColor.a = -(((float)ReciverHealthPercent / 100) - 1);
        }
         if (StockData != null)
        {
            StockHealthPercent = Mathf.RoundToInt(StockHealth / StockData.MaxThroughput * 100);
            newColor.a = -(((float)StockHealthPercent / 100) - 1);
        }

        // The first check sets or clears Jammed and the others only set it, so any assigned part
        // worn to zero jams.
        if (BarrelHealthPercent <= 0 && BarrelData != null)
        {
            Jammed = true;
        }
        else
        {
            Jammed = false;
        }
        if (MagHealthPercent <= 0 && MagData != null)
        {
            Jammed = true;
        }
        if (ReciverHealthPercent <= 0 && ReciverData != null)
        {
            Jammed = true;
        }
        if (StockHealthPercent <= 0 && StockData != null)
        {
            Jammed = true;
        }
    }

    public void Degrade()
    {
        // Every assigned part loses the damage its manager set for the round fired.
        if (BarrelData != null)
        {
            BarrelHealth -= damage;
        }
         if (ReciverData != null)
        {
            ReciverHealth -= damage;
        }
         if (MagData != null)
        {
            MagHealth -= damage;
        }
         if (StockData != null)
        {
            StockHealth -= damage;
        }
    }

    /// <summary>
    /// Writes the last computed colour back so the material keeps it while the component is off.
    /// </summary>
    public void OnDisable()
    {
        Material.color = newColor;
    }
}
