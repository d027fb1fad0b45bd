/*
 * Fast projectile that reserves its damage at launch, applies it on landing and returns to the
 * pool 0.8 s later.
 */
using UnityEngine;

public class Bullet : Attack {

    void Start() {
		speed = 2100;
    }
	
	public override void Init()
	{
		target.PreHit(damage);
	}
	
	public override void Hit()
	{
		target.Hit(damage);
		Invoke("Recycle", 0.8f);
	}
	
	void Recycle()
	{
		GameObjectPool.Recycle("Bullet", this.gameObject);
	}
}
