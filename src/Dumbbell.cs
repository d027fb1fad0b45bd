/*
 * Arcing projectile that, on landing, damages its target and jolts the camera. It halves the speed
 * of nearby enemies for a second, shows a ring and returns to the pool.
 */
using UnityEngine;

public class Dumbbell : Attack {
	private int eRange = 100;

	void Start() {
		speed = 300;
		a = new Vector3(0, -200, 0);
	}
	
	public override void Init()
	{
		target.PreHit(damage);
	}
	
	public override void Hit()
	{
		target.Hit(damage);
		// CameraShake pulls the camera back toward rest.
		Camera.main.transform.localPosition += Random.onUnitSphere * 7;
		// attack enemys
        GameObject[] gos = GameObject.FindGameObjectsWithTag("enemy");
        foreach (GameObject go in gos) {
			if(Vector3.Distance(transform.localPosition, go.transform.localPosition) < eRange)
			{
				// Allows one SlowDown per enemy; a second one would record the already halved
				// speed as its base.
				if(go.GetComponent<SlowDown>() == null)
				{
					go.AddComponent<SlowDown>();
				}
			}
		}
		
		GameObject cycle = GameObjectPool.Instantiate("Cycle");
		cycle.GetComponent<CycleAnim>().size = 200;
		cycle.transform.parent = GameObject.Find("Scene").transform;
		cycle.transform.localPosition = transform.localPosition;
		// recycle itself
		GameObjectPool.Recycle("Dumbbell", this.gameObject);
	}
}
