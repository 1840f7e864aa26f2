using UnityEngine;

[CreateAssetMenu(fileName = "NewPartData", menuName = "Gun Stuff/Part Degredation")]
public class PartData : ScriptableObject
{
    public string PartName;
    /// <summary>
    /// Health a part starts with; each Degrade call takes its damage off. A value of zero makes the
    /// health percent divide by zero.
    /// </summary>
    public int MaxThroughput;

}
