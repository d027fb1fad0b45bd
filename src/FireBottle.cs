/*
 * Arcing bottle that burns where it lands for five pulses one second apart. Each pulse hits every
 * active enemy within 50 units; the bottle then returns to the pool.
 */
using UnityEngine;

public class FireBottle : Attack {
	private tk2dSpriteAnimator anim;
	private int eRange = 50;

	void Awake()
	{
		anim = GetComponent<tk2dSpriteAnimator>();
	}
	
    void OnEnable() {
		init = false;
		live = true;
		// Drops the default 25-unit height offset so it aims at the enemy's own position.
		offset = Vector3.zero;
		anim.Play("move");
	}

	void Start() {
		speed = 300;
		a = new Vector3(0, -300, 0);
    }
	
	public override void Hit()
	{
		// Clears the spin left from flight so the fire stands upright.
		transform.localEulerAngles = Vector3.zero;
		Explode();
	}
	
	void Explode()
	{
		anim.Play("explode");
		Fire();
		Invoke("Fire", 1f);
		Invoke("Fire", 2f);
		Invoke("Fire", 3f);
		Invoke("Fire", 4f);
		Invoke("Recycle", 5f);
	}
	
	void Fire()
	{
		// attack enemys
        GameObject[] gos = GameObject.FindGameObjectsWithTag("enemy");
        foreach (GameObject go in gos) {
			if(Vector3.Distance(transform.localPosition, go.transform.localPosition) < eRange)
			{
				go.SendMessage("Hit", damage);
				go.SendMessage("PreHit", damage);
			}
		}
	}
	
	void Recycle()
	{
		GameObjectPool.Recycle("FireBottle", this.gameObject);
	}
}
