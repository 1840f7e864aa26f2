/*
 * Moves guns between the anchor held in hand and holster points on the body. Each request runs a
 * coroutine that raises WeaponIsBeingSwapped, waits ADSBufferTime, performs the swap and waits
 * again before clearing the flag. A swap deposits the held gun, parents the chosen gun under the
 * anchor and then withdraws it, which sets its pose, animator, fire component and GunCode. Update
 * re-reads the anchor's first child each frame, and the swap methods refresh it themselves after
 * reparenting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeaponSwap : MonoBehaviour
{
    public GameObject GunAnch;
    public GameObject AKMGO;
    public GameObject KSGO;
    public GameObject MakarovGO;

    public GameObject BackHolder;
    public GameObject MakHolder;

    public Transform AnchChild;
    public GameObject AnchChildGO;

    public bool WeaponIsBeingSwapped;
    public float ADSBufferTime;

    public int GunCode;


    void Start()
    {

    }

    void Update()
    {
        // Caches the held gun from the anchor's first child; GetChild(0) throws if the anchor is
        // empty.
        AnchChild = GunAnch.transform.GetChild(0);
        AnchChildGO = AnchChild.gameObject;
    }

    public void Gun1()
    {
        // Pressing the key of the gun already held leaves everything as it is.
        if(AnchChildGO != AKMGO)
        {
            Deposit();
            // Deposit runs first and takes the old gun off the anchor, so the re-read below finds
            // the new gun at index 0 as long as the anchor holds nothing else.
            AKMGO.transform.SetParent(GunAnch.transform);
            AnchChild = GunAnch.transform.GetChild(0);
            AnchChildGO = AnchChild.gameObject;
            Debug.Log("1 ran");
            Withdraw();
        }
    }
    public void Gun2()
    {
        if (AnchChildGO != KSGO)
        {
            Deposit();
            KSGO.transform.SetParent(GunAnch.transform);
            AnchChild = GunAnch.transform.GetChild(0);
            AnchChildGO = AnchChild.gameObject;
            Debug.Log("2 ran");
            Withdraw();
        }
    }
    public void Gun3()
    {
        if (AnchChildGO != MakarovGO)
        {
            Deposit();
            MakarovGO.transform.SetParent(GunAnch.transform);
            AnchChild = GunAnch.transform.GetChild(0);
            AnchChildGO = AnchChild.gameObject;
            Debug.Log("3 ran");
            Withdraw();
        }
    }
    /// <summary>
    /// Moves the held gun to its holster, with the AKM and KS going to BackHolder and the Makarov
    /// to MakHolder, each at the holder's origin with a fixed rotation. It also turns off that
    /// gun's animator and fire component. If the held object is none of the three guns, nothing
    /// moves.
    /// </summary>
    public void Deposit()
    {
        Debug.Log("Deposit ran");
        if (AnchChildGO == AKMGO)
        {
            AnchChild.transform.SetParent(BackHolder.transform);
            AnchChild.transform.localPosition = Vector3.zero;
            AnchChild.transform.localRotation = Quaternion.Euler(50, 90, 0);
            AnchChild.GetComponent<Animator>().enabled = false;
            AnchChild.GetComponent<FireNEWakm>().enabled = false;
            Debug.Log("AKM Deposited");
        }
        if (AnchChildGO == KSGO)
        {
            AnchChild.transform.SetParent(BackHolder.transform);
            AnchChild.transform.localPosition = Vector3.zero;
            AnchChild.transform.localRotation = Quaternion.Euler(50, 90, 0);
            AnchChild.GetComponent<Animator>().enabled = false;
            AnchChild.GetComponent<FireNEWks>().enabled = false;
            Debug.Log("KS Deposited");
        }
        if (AnchChildGO == MakarovGO)
        {
            AnchChild.transform.SetParent(MakHolder.transform);
            AnchChild.transform.localPosition = Vector3.zero;
            AnchChild.transform.localRotation = Quaternion.Euler(-90, 180, 0);
            AnchChild.GetComponent<Animator>().enabled = false;
            AnchChild.GetComponent<FireNEWmak>().enabled = false;
            Debug.Log("Makarov Deposited");
        }
    }
    /// <summary>
    /// SetParent keeps the world position by default, so the local pose is reset here; without this
    /// the new gun would stay where it hung in the world. The gun's animator and fire component are
    /// switched back on, and GunCode is set to 1 for the AKM, 2 for the KS and 3 for the Makarov.
    /// These numbers differ from GunCheck's weaponNo, which uses 0, 2 and 1 for the same guns.
    /// </summary>
    public void Withdraw()
    {
        Debug.Log("Withdraw ran " + AnchChildGO);
        if (AnchChildGO == AKMGO)
        {
            AnchChild.transform.localPosition = Vector3.zero;
            AnchChild.transform.localRotation = Quaternion.Euler(0,0,0);
            AnchChild.GetComponent<Animator>().enabled = true;
            AnchChild.GetComponent<FireNEWakm>().enabled = true;
            GunCode = 1;
            Debug.Log("AKM Withdrawn");
        }
        if (AnchChildGO == KSGO)
        {
            AnchChild.transform.localPosition = new Vector3(0,.06f,.08f);
            AnchChild.transform.localRotation = Quaternion.Euler(0, 0, 0);
            AnchChild.GetComponent<Animator>().enabled = true;
            AnchChild.GetComponent<FireNEWks>().enabled = true;
            GunCode = 2;
            Debug.Log("KS Withdrawn");
        }
        if (AnchChildGO == MakarovGO)
        {
            AnchChild.transform.localPosition = Vector3.zero;
            AnchChild.transform.localRotation = Quaternion.Euler(0, 0, 0);
            AnchChild.GetComponent<Animator>().enabled = true;
            AnchChild.GetComponent<FireNEWmak>().enabled = true;
            GunCode = 3;
            Debug.Log("Makarov Withdrawn");
        }
    }
    public void InputWeapon1()
    {

        // Stopping every running swap coroutine first can leave WeaponIsBeingSwapped true mid-way,
        // and the new coroutine keeps it true until it finishes.
        StopAllCoroutines();
        StartCoroutine(Gun1R());
    }
    public void InputWeapon2()
    {

        StopAllCoroutines();
        StartCoroutine(Gun2R());
    }
    public void InputWeapon3()
    {
        StopAllCoroutines();
        StartCoroutine(Gun3R());
    }

    IEnumerator Gun1R()
    {
        WeaponIsBeingSwapped = true;
        yield return new WaitForSeconds(ADSBufferTime);
        // A press made during the delay stops this coroutine and starts its own, so only the
        // last swap asked for runs.
        Gun1();
        // The second wait holds the flag for another ADSBufferTime after the swap; with
        // ADSBufferTime at 0.2 the flag stays up for about 0.4 s in total.
        yield return new WaitForSeconds(ADSBufferTime);
        WeaponIsBeingSwapped = false;
        Debug.Log("Weap is being swapped is off");
    }
    IEnumerator Gun2R()
    {
        WeaponIsBeingSwapped = true;
        yield return new WaitForSeconds(ADSBufferTime);
        Gun2();
        yield return new WaitForSeconds(ADSBufferTime);
        WeaponIsBeingSwapped = false;
        Debug.Log("Weap is being swapped is off");
    }
    IEnumerator Gun3R()
    {
        WeaponIsBeingSwapped = true;
        yield return new WaitForSeconds(ADSBufferTime);
        Gun3();
        yield return new WaitForSeconds(ADSBufferTime);
        WeaponIsBeingSwapped = false;
        Debug.Log("Weap is being swapped is off");
    }
}
