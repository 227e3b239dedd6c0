/*
 * Plain data holder for one bullet's parameters: speed, damage, lifetime, move vector, fire
 * interval, size and move speed. The parameterless constructor fills defaults, and the other
 * constructor sets all seven values in the order of its arguments.
 */
using UnityEngine;

public class BulletObj 
{

	/// <summary>
	/// Defaults: speed 1, damage 5, liveTime 1.5, zero moveVector, fireTime 0.5, bulletSize 1 and
	/// moveSpeed 2.
	/// </summary>
	public BulletObj()
	{
		speed = 1f;
		damage = 5f;
		liveTime = 1.5f;
		moveVector = Vector3.zero;
		fireTime = 0.5f;
		bulletSize = 1f;
        moveSpeed = 2f;
	}

	public BulletObj(float _speed, float _damage, float _liveTime, Vector3 _movementVec, float _fireTime, float _bulletSize, float _moveSpeed)
	{
		        speed = _speed;
                damage = _damage;
                liveTime = _liveTime;
                moveVector = _movementVec;
                fireTime = _fireTime;
                bulletSize = _bulletSize;
                moveSpeed = _moveSpeed;
	}

	public float speed
	{
		get;
		set;
	}

	public float damage
	{
		get;
		set;
	}

	public float liveTime
	{
		get;
		set;
	}

	public Vector3 moveVector
	{
		get;
		set;
	}

	public float fireTime
	{
		get;
		set;
	}

	public float bulletSize
	{
		get;
		set;
	}

    public float moveSpeed
    {
        get;
        set; 
    }
}
