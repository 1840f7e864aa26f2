/*
 * Holds a pistol magazine as a last-in, first-out list of round prefabs, copied into the Bullets
 * array after each add or remove so that AmmoCount matches its length. Keys Z, X and C load the
 * three round types and V unloads the top one, but only while the magazine is parented directly to
 * MagParent. Magazine managers read Bullets to find the top round and call RemoveBullet when a
 * round is chambered or fired.
 */
using System.Collections.Generic;
using UnityEngine;

public class MagMak : MonoBehaviour
{
    public int AmmoCount;
    public int MaxAmmoCount;
    public GameObject Bullet1;
    public GameObject Bullet2;
    public GameObject Bullet3;
    public GameObject[] Bullets;
    public List<GameObject> BulletList = new List<GameObject>();
    public bool active;
    public Transform MagParent;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Only a direct child of MagParent counts; a magazine nested deeper or lying loose ignores
        // the keys.
        if (this.transform.parent == MagParent)
        {
            active = true;
        } else
        {
            active = false;
        }

         AmmoCount = Bullets.Length;
        for (int i = 0; i < Bullets.Length; i++)
        {
        }

       // Each add refreshes AmmoCount, so pressing Z, X and C together stops at MaxAmmoCount.
       if (Input.GetKeyDown(KeyCode.Z) && active && AmmoCount < MaxAmmoCount)
        {
           AddBullet1();
        }
        if (Input.GetKeyDown(KeyCode.X) && active && AmmoCount < MaxAmmoCount)
        {
           AddBullet2();
        }
        if (Input.GetKeyDown(KeyCode.C) && active && AmmoCount < MaxAmmoCount)
        {
           AddBullet3();
        }

        // Unloading, like loading, only works on a magazine under MagParent.
        if (Input.GetKeyDown(KeyCode.V) && active)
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
         // Removing from an empty magazine leaves the list empty and AmmoCount at zero.
         if (BulletList.Count > 0)
         {
         BulletList.RemoveAt(BulletList.Count-1);
         }
            Bullets = BulletList.ToArray();
            AmmoCount = Bullets.Length;
            
      }
}
