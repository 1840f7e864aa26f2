/*
 * Toggles the workbench view. Entering needs the player inside the trigger, then swaps cameras,
 * disables the player, shows the three weapons and enables the workbench input manager; a second
 * call reverses each step. The trigger callbacks keep InTrigger current.
 */
using UnityEngine;

public class WorkBenchInteract : MonoBehaviour
{
    public Camswap camSwap;

    public PlayerDisabler Player;

    public bool InTrigger;

    public bool InWorkBench;

    public GameObject AKM;
    public GameObject KS;
    public GameObject Mak;

    public WorkBenchIntputManager WorkBenchIntputManager;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Any collider sets the flag; no tag or layer is checked.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        InTrigger = true;
    }

    private void OnTriggerExit(Collider other)
    {
        InTrigger = false;
    }

    /// <summary>
    /// Leaving does not require InTrigger, so the workbench can be exited from anywhere.
    /// </summary>
    public void Interact()
    {
        if (InTrigger && InWorkBench == false)
        {
            InWorkBench = true;
            Debug.Log("Deez1");
            camSwap.WorkBenchCamON();
            Player.PlayerDisabled();
            AKM.SetActive(true);
            KS.SetActive(true);
            Mak.SetActive(true);
            WorkBenchIntputManager.enabled = true;
        }
        else if (InWorkBench == true)
        {
            InWorkBench = false;
            Debug.Log("Deez2");
            camSwap.WorkBenchCamOFF();
            Player.PlayerEnabled();
            AKM.SetActive(false);
            KS.SetActive(false);
            Mak.SetActive(false);
            WorkBenchIntputManager.enabled = false;
        }
    }
}
