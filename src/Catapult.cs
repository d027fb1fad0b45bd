/*
 * Projectile that flies without spinning, reserves its damage at launch, and applies it and
 * returns to the pool on landing.
 */
using UnityEngine;

public class Catapult : Attack {

    void Start() {
		speed = 600;
		rotationSpeed = 0;
    }
	
	public override void Init()
	{
		target.PreHit(damage);
	}
	
	public override void Hit()
	{
		target.Hit(damage);
		GameObjectPool.Recycle("Catapult", this.gameObject);
	}
}
