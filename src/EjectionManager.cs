/*
 * Spawns a spent casing prefab at this transform, throws it with randomised force and spin, and
 * removes it after 30 seconds. The caller picks the prefab by setting CasingToEject before calling
 * EjectBullet.
 */
using UnityEngine;

public class EjectionManager : MonoBehaviour
{
    public GameObject CasingToEject;
    public GameObject SpawnedCasing;
    public GameObject StandardShellGo;
    public GameObject HPShellGo;
    public GameObject APShellGo;
    public Rigidbody CasingRB;
    public float RandRotSide;
    public float RandRotUp;

    public float forceOut;
    public float forceUp;

    public float UpMultiplyer;
    public float OutMultiplyer;
    public float RotMultiplyer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Destroy(SpawnedCasing, 30);
    }

    public void EjectBullet()
    {
        SpawnedCasing = Instantiate(CasingToEject,transform.position, Quaternion.Euler(0,0,0));
        CasingRB = SpawnedCasing.GetComponent<Rigidbody>();

        // With both multipliers at 1, the outward push falls between -100 and -50 along the right
        // axis, sending casings to the local left, and the upward push falls between 50 and 100.
        forceOut = Random.Range(-50 * OutMultiplyer, -100 * OutMultiplyer);
        forceUp = Random.Range(50 * UpMultiplyer, 100 * UpMultiplyer);

        RandRotSide = Random.Range(50 * RotMultiplyer, 100 * RotMultiplyer);
        RandRotUp = Random.Range(5 * RotMultiplyer, 50 * RotMultiplyer);

        CasingRB.AddForce(transform.right * forceOut);
        CasingRB.AddForce(transform.up * forceUp);

        CasingRB.AddTorque(transform.up * RandRotSide);
        CasingRB.AddTorque(transform.right * RandRotUp);

        Destroy(SpawnedCasing, 30);
    }
}
