using UnityEngine;

public class TrailMaterialManager : MonoBehaviour
{
    public Material Standard;
    public Material AP;
    public Material HP;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // The renderer is looked up every frame, and each key press replaces the material; if
        // several of the keys go down in the same frame, the last check (I, for HP) wins.
        Renderer renderer = GetComponent<Renderer>();
            if (Input.GetKeyDown(KeyCode.P))
            {
                renderer.material = Standard;
                Debug.Log("Material Standard");
            }

            if (Input.GetKeyDown(KeyCode.O))
            {
                renderer.material = AP;
                Debug.Log("Material AP");
            }

            if (Input.GetKeyDown(KeyCode.I))
            {
                renderer.material = HP;
                Debug.Log("Material HP");
            }
     

     


        
    }
    public void SetStandard()
    {
            Renderer renderer = GetComponent<Renderer>();
              renderer.material = Standard;
                Debug.Log("Material Standard");
    }

    public void SetAP()
    {
            Renderer renderer = GetComponent<Renderer>();
              renderer.material = AP;
                Debug.Log("Material AP");
    }

    public void SetHP()
    {
            Renderer renderer = GetComponent<Renderer>();
              renderer.material = HP;
                Debug.Log("Material HP");
    }
}
