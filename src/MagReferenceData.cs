/*
 * Editor-creatable asset holding references to both magazine scripts and both gun objects.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewMagSriptBollocks", menuName = "Gun Stuff/Mag Swap/Mag Sript References")]
public class MagReferenceData : ScriptableObject
{
    public MagAKM MagAKM;
    public MagMak MagMak;

    public GameObject AKM;
    public GameObject Makarov;
}
