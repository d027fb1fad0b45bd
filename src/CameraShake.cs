/*
 * Each frame moves the camera 1.7 times its gap to rest, so it overshoots and settles: an offset
 * of 7 becomes -4.9, then 3.43.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	private Vector3 rest = new Vector3(0,0,-100);
    void Start() {
    }

    void Update() {
		transform.localPosition += (rest - transform.localPosition) * 1.7f;
    }
}
