/*
 * Expanding, fading ring effect that returns to the pool half a second after it is enabled.
 */
using UnityEngine;

public class CycleAnim : MonoBehaviour {
	float startTime;
	bool init;
	public float size = 200;
    void OnEnable() {
		startTime = Time.time;
		init = false;
    }

    void Update() {
		// The tweens start on the first Update rather than in OnEnable, so a size set right after
		// pooling still takes effect.
		if(!init)
		{
			init = true;
			GetComponent<TweenAlpha>().Play(true);
			GetComponent<TweenScale>().to = new Vector3(size, size, 0);
			GetComponent<TweenScale>().Play(true);
		}
		if( Time.time - startTime > 0.5f)
		GameObjectPool.Recycle("Cycle", gameObject);
    }
}
