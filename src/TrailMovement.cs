/*
 * Moves the object in a straight line from StartPos to EndPos over duration seconds, with Fire
 * setting all three values.
 */
using UnityEngine;

public class TrailMovement : MonoBehaviour
{
    public Fire FireScript;
    public float elapsed;
    public float percentComplete;
    public float duration = 6f;
   public Vector3 StartPos;
   public Vector3 EndPos;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //adding time to elapsed
        elapsed += Time.deltaTime;
        percentComplete = elapsed / duration;
        // Lerp clamps the fraction, so once duration has passed the object rests at EndPos; with
        // duration 0.5, the object is halfway after 0.25 seconds.
        transform.position = Vector3.Lerp(StartPos, EndPos, percentComplete);

    }
}
