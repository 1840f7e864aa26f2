/*
 * Makes the particle system held by the Fire component on the same object emit one particle every
 * frame.
 */
using UnityEngine;

public class MuzzleFlash : MonoBehaviour
{
    public Fire FireScript;

    // Start is called before the first frame update
    void Start()
    {
        FireScript = GetComponent<Fire>();
    }

    // Update is called once per frame
    void Update()
    {
        FireScript.MuzzleFlash.Emit(1);
    }

    public void Flash()
    {

    }
}
