using UnityEngine;

/// <summary>
/// Halves an enemy's speed for one second and then restores it.
/// </summary>
public class SlowDown : MonoBehaviour {
    Enemy target;
    float speed;
    float slowTime = 1;
    // Use this for initialization
    void Start() {
        target = GetComponent<Enemy>();
        // Remembers the speed from before the slow so it can be restored.
        speed = target.speed;
    }

    // Update is called once per frame
    void Update() {
        if (slowTime > 0) {
            slowTime -= Time.deltaTime;
            target.speed = speed*0.5f;
        }
        else {
            target.speed = speed;
            Destroy(this);
        }
    }
}
