/*
 * Placed defender: once its cooldown runs out, it scans every frame for the nearest eligible
 * enemy, throws a pooled weapon at it, then waits CD seconds.
 */
using UnityEngine;

public class Friend : MonoBehaviour {
    public string fname;
    public int lv;
    public tk2dSpriteAnimator anim;
    private float ccd;
    public float CD = 0.8f;
    public float range = 500;
    public int pow = 4;
    public int powup = 4;
    public int lvUpCost = 100;
    public string weapon = "Bullet";
	public string attackSound = "SD_firebottle";
    void Awake() {
        anim = GetComponent<tk2dSpriteAnimator>();
    }

    void Update() {
        if (ccd > 0) {
            ccd -= Time.deltaTime;
        } else {
            FindTargetAndAttack();
        }
    }
	

    void Attack(Enemy target) {
        // The weapon string serves as both pool name and component type, so it must name an Attack
        // subclass registered in the pool.
        Attack attack = GameObjectPool.Instantiate(weapon).GetComponent(weapon) as Attack;
        attack.transform.parent = GameObject.Find("Scene").transform;
        attack.transform.localPosition = transform.localPosition;
        attack.damage = pow;
        attack.target = target;
        ccd = CD;
        anim.Play("attack");
		SoundManager.PlaySFX(attackSound);
    }

    void FindTargetAndAttack() {
        float min = float.MaxValue;
        float distance;
        Enemy targetEnemy = null;
        GameObject[] gos = GameObject.FindGameObjectsWithTag("enemy");
        foreach (GameObject go in gos) {
            Enemy e = go.GetComponent<Enemy>();
            // Skips dead enemies and enemies whose remaining health is already covered by
            // projectiles in flight.
            if (e.hp2 != 0 && e.hp1 > 0) {
                // Signed x gap. Friend at -200, enemies at 100 and 300, range 500: the gaps are
                // 300 and 500, so the first is picked. An enemy to the left gives a negative gap
                // and wins.
                distance = e.transform.localPosition.x - transform.localPosition.x;
                if (distance < min && distance < range) {
                    min = distance;
                    targetEnemy = e;
                }
            }
        }
        if (targetEnemy) {
            Attack(targetEnemy);
        }
    }
}
