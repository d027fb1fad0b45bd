/*
 * Arcing, spinning projectile that restarts its flight animation when pooled and reserves its
 * damage at launch. On landing it applies the damage and returns to the pool.
 */
using UnityEngine;

public class Slipper : Attack {
	private tk2dSpriteAnimator anim;

	void Awake()
	{
		anim = GetComponent<tk2dSpriteAnimator>();
	}
	
    void OnEnable() {
		init = false;
		live = true;
		anim.Play("move");
	}

	void Start() {
		speed = 300;
		a = new Vector3(0, -400, 0);
    }
	
	public override void Init()
	{
		target.PreHit(damage);
	}
	
	public override void Hit()
	{
		target.Hit(damage);
		GameObjectPool.Recycle("Slipper", this.gameObject);
	}
}
