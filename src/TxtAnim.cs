/*
 * Floating label that rises 15 units a second and returns to the txtMoney pool after one second.
 */
using UnityEngine;

public class TxtAnim : MonoBehaviour {
	float startTime;

    void OnEnable() {
		startTime = Time.time;
    }

    void Update() {
        transform.localPosition += new Vector3(0, Time.deltaTime * 15 , 0);
		if( Time.time - startTime > 1)
		GameObjectPool.Recycle("txtMoney", gameObject);
    }
}
