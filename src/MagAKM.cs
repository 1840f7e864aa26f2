/*
 * Holds a magazine's rounds as an ordered list of prefab references, used last in, first out. The
 * Z, X and C keys push one of three round prefabs, but only while the magazine is attached to
 * MagParent and holds fewer than MaxAmmoCount rounds. RemoveBullet, called from the V key or from
 * the firing code, pops the last round. Bullets is an array copy of BulletList that is rebuilt
 * after every change.
 */
using System.Collections.Generic;
using UnityEngine;

public class MagAKM : MonoBehaviour
{
    public int AmmoCount = 0;
    public int MaxAmmoCount;
    public List<GameObject> BulletList = new List<GameObject>();
    public GameObject Bullet1;
    public GameObject Bullet2;
    public GameObject Bullet3;

    public GameObject [] Bullets;

    public bool active;

    public Transform MagParent;
     
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if(transform.parent == MagParent)
        {
            active = true;
        } else
        {
            active = false;
        }
      
      // AmmoCount is refreshed here and after every add or remove, so it never lags the array.
      AmmoCount = Bullets.Length;
       
       if(Input.GetKeyDown(KeyCode.Z) && active == true && AmmoCount < MaxAmmoCount && active == true)
       {
        AddBullet1();
       }

        if(Input.GetKeyDown(KeyCode.X) && active == true && AmmoCount < MaxAmmoCount)
       {
        AddBullet2();
       }

       if(Input.GetKeyDown(KeyCode.C) && active == true && AmmoCount < MaxAmmoCount)
       {
        AddBullet3();
       }

       if(Input.GetKeyDown(KeyCode.V) && active == true)
       {
        RemoveBullet();
       }

    
        
    }

    public void AddBullet1()
    {
        BulletList.Add(Bullet1);
        Bullets = BulletList.ToArray();
        AmmoCount = Bullets.Length;
    }

    public void AddBullet2()
    {
        BulletList.Add(Bullet2);
        Bullets = BulletList.ToArray();
        AmmoCount = Bullets.Length;
    }

    public void AddBullet3()
    {
        BulletList.Add(Bullet3);
        Bullets = BulletList.ToArray();
        AmmoCount = Bullets.Length;
    }

    public void RemoveBullet()
    {
        if(BulletList.Count == 0)
        {
            return;
        }
        BulletList.RemoveAt(BulletList.Count - 1);
        Bullets = BulletList.ToArray();
        AmmoCount = Bullets.Length;
    }


    
}
