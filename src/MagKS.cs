/*
 * Holds a magazine as a list of round prefabs, copied into the Bullets array after every change,
 * with AmmoCount set to the array's length. Rounds are added at the end and removed from the end,
 * so the last loaded round is the next one taken. The Z key loads Bullet1 while the count is below
 * MaxAmmoCount, and V unloads one round.
 */
using System.Collections.Generic;
using UnityEngine;

public class MagKS : MonoBehaviour
{
    public int AmmoCount;
    public int MaxAmmoCount;
    public GameObject Bullet1;
    public GameObject Bullet2;
    public GameObject Bullet3;
    public GameObject[] Bullets;
    public List<GameObject> BulletList = new List<GameObject>();
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        AmmoCount = Bullets.Length;
        for (int i = 0; i < Bullets.Length; i++)
        {
        }

       if (Input.GetKeyDown(KeyCode.Z) && AmmoCount < MaxAmmoCount)
        {
           AddBullet1();
        }

        if (Input.GetKeyDown(KeyCode.V))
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
         // On an empty list this only refreshes the array and leaves AmmoCount at zero.
         if (BulletList.Count > 0)
         {
         BulletList.RemoveAt(BulletList.Count-1);
         }
            Bullets = BulletList.ToArray();
            AmmoCount = Bullets.Length;
            
      }
}
