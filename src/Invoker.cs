/*
 * Spawner for one wave, added to the GameManager object. After startTime seconds it waits cd, then
 * spawns an src enemy every interval seconds until num runs out, and then removes itself.
 */
using UnityEngine;

public class Invoker : MonoBehaviour {
    public int num;
    public float startTime;
    public float interval;
    public float cd;
    public float min;
    public string src;
    public float addedTime;
    public float passTime;
    private GameManager gameManager;
    // Use this for initialization
    void Start() {
        addedTime = Time.time;
        gameManager = gameObject.GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update() {
        passTime = Time.time - addedTime;
        if (num > 0) {
            if (startTime <= passTime) {
                if (cd > 0) {
                    cd -= Time.deltaTime;
                } else {
                    // Each spawn shortens the gap by 0.03 down to min: 2.0 with min 1.9 gives
                    // 1.97, 1.94, 1.91, then 1.9.
                    interval = interval - 0.03f >= min ? interval - 0.03f : min;
                    num--;
                    cd = interval;
                    gameManager.AddEnemy(src);
                }
            }
        }
        else {
            Destroy(this);
        }
    }
}
