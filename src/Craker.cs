/*
 * Arcing projectile that explodes on landing and damages every active enemy within 60 units, not
 * only its target. It spawns a ring effect and returns to the pool when the explode animation
 * ends.
 */
using UnityEngine;

public class Craker : Attack {
	private tk2dSpriteAnimator anim;
	private int eRange = 60;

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
	
	public override void Hit()
	{
		Explode();
	}
	
	void Explode()
	{
		anim.Play("explode");
		// Assigning replaces any earlier completion callback, so only this recycle runs.
		anim.AnimationCompleted = HitCompleteDelegate;
		// attack enemys
        GameObject[] gos = GameObject.FindGameObjectsWithTag("enemy");
        foreach (GameObject go in gos) {
			if(Vector3.Distance(transform.localPosition, go.transform.localPosition) < eRange)
			{
				// Both calls are needed because the empty base Init reserves no damage at launch,
				// so real and reserved hit points both drop here.
				go.SendMessage("Hit", damage);
				go.SendMessage("PreHit", damage);
			}
		}
		
		GameObject cycle = GameObjectPool.Instantiate("Cycle");
		cycle.GetComponent<CycleAnim>().size = 120;
		cycle.transform.parent = GameObject.Find("Scene").transform;
		cycle.transform.localPosition = transform.localPosition;
	}
	
	void HitCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) 
	{
		GameObjectPool.Recycle("Craker", this.gameObject);
    }
}
