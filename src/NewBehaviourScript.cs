/*
 * Rolls a number when G is pressed and logs a win if it falls below percent.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    private int rand;
    public int percent;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.G))
        {
            // The integer max is exclusive, so this gives 0 to 100, 101 values; percent 30 wins on
            // 30 of them.
            rand = Random.Range(0, 101);
            Debug.Log("Number is " + rand);
            if(rand < percent)
            {
                Debug.Log("YOU WIN");
            }
        }
    }
}
