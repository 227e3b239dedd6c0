/*
 * Holds one pooled bullet's state. Start registers it in the shared pool, SetFire copies firing
 * parameters from a BulletObj template, and SetStartCondition puts a reused bullet back into the
 * active set with a fresh start time.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class Bullet : MonoBehaviour 
{
    public float speed;
    public float damage;
    /// <summary>
    /// Reciprocal of the larger absolute component of the move vector; SetFire computes it.
    /// </summary>
    private float coValue;
    private GameObject whose;
    public float startTime;
    public bool willDestroy;
    public BulletObj bulletObj = new BulletObj();
    
    void Start()
     {
        Pool.instance.bulletPool.Add(this);
        startTime = Pool.poolingTime;
        willDestroy = false;
     }

    public void SetFire(BulletObj bo, GameObject whoseBullet)
    {
        whose = whoseBullet;
        // Values are copied one by one into this bullet's own BulletObj, so later changes to the
        // template passed as bo do not reach this bullet.
        bulletObj.speed = bo.speed;
        bulletObj.liveTime = bo.liveTime;
        bulletObj.damage = bo.damage; 
        damage = bo.damage;
        bulletObj.moveVector = bo.moveVector;
        bulletObj.fireTime = bo.fireTime;
        bulletObj.bulletSize = bo.bulletSize;

        // Example: moveVector (0.5, -2) gives |y| = 2 as the larger component, so coValue = 0.5.
        // Equal magnitudes take the y branch.
        if (Mathf.Abs(bulletObj.moveVector.x) > Mathf.Abs(bulletObj.moveVector.y))
        {
            coValue = 1f / Mathf.Abs(bulletObj.moveVector.x);
        }
        else
        {
            coValue = 1f / Mathf.Abs(bulletObj.moveVector.y);
        }
    }


    public void SetStartCondition()
    {
        // Rejoining the active pool and resetting startTime and willDestroy let a recycled bullet
        // start a fresh lifetime.
        Pool.instance.AddActiveBulletPool(this);
        startTime = Pool.poolingTime;
        willDestroy = false;
    }

    public void MyOnTriggerEnter2D(GameObject coll)
    {
    }

    public void StaticEnemyTrigger(StaticEnemy se)
    {
        
    }

    public void BulletTrigger(Bullet bl)
    {
        
    }

    public void PlayerTrigger(Player pl)
    {
        
    }
}
