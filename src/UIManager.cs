/*
 * Holds ammo display fields and looks up a GunCheck on this object in Start; Update is empty.
 */
using UnityEngine;
using TMPro;

public class UIManager : MonoBehaviour
{
    public TextMeshProUGUI ammoText;
    public GunCheck GC;

    public int ammo;
    public string ammoString;

    void Start()
    {
        GC = GetComponent<GunCheck>();
    }

    void Update()
    {

    }
}
