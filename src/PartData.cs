using UnityEngine;

[CreateAssetMenu(fileName = "NewPartData", menuName = "Gun Stuff/Part Degredation")]
public class PartData : ScriptableObject
{
    public string PartName;
    /// <summary>
    /// Number of Degrade calls a part survives. A value of zero makes the health percent divide by
    /// zero.
    /// </summary>
    public int MaxThroughput;

}
