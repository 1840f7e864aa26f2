/*
 * Swaps magazines by reparenting them. Update tracks the magazine under MagParent and the first
 * one under MagHolder. Reload hands off to FireKS.Reload when the current magazine has neither
 * MagAKM nor MagMak, and otherwise raises the animator's Reload flag. ReloadLogic moves the
 * current magazine into the holder and the next one from Mags into MagParent.
 */
using UnityEngine;

public class MagSwap : MonoBehaviour
{
    public Transform MagChild;
    public Transform MagHolderChild;
    public GameObject MagParent;
    public GameObject MagHolder;

    public MagAKM MagAKM;
    public MagMak MagMak;
    public FireNEWks FireKS;
    public Animator animator;
    public GameObject Mag1;
     public GameObject Mag2;
      public GameObject Mag3;

    public int i = 0;

    public GameObject [] Mags = new GameObject[3];
    public GunCheck GunCheck;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        Debug.Log(Mags[1]);
        i++;
    }

    // Update is called once per frame
    void Update()
    {
        MagChild = MagParent.transform.GetChild(0);
        MagHolderChild = MagHolder.transform.GetChild(0);
        MagAKM = MagChild.GetComponent<MagAKM>();
        MagMak = MagChild.GetComponent<MagMak>();
    }

    public void Reload()
    {
        Debug.Log(MagAKM);
        Debug.Log(MagMak);
        if(MagAKM == null && MagMak == null) // the script for the single weapons is here because it is the only way to fake the reload with one magazine.
        {
            Debug.Log("1");
            FireKS.Reload();
        } else
        {
            Debug.Log("2");
            animator.SetBool("Reload", true);
        }



    } 

    public void ReloadLogic()
    {
        animator.SetBool("Reload", false);
        MagChild.transform.SetParent(MagHolder.transform);
        // i is read and then incremented, and reset after it passes 2. Since Start raises it to 1,
        // swaps use Mags[1], Mags[2] and Mags[0], then repeat.
        Mags[i++].transform.SetParent(MagParent.transform);
        MagAKM = MagChild.GetComponent<MagAKM>();
        if(i > 2)
        {
            i = 0;
        }
    }
}
