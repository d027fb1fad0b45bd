/*
 * Walking enemy. While it has hit points it walks left to a stop point picked by Init, then plays
 * its attack and sends HitHouse upward once a second. hp2 is its real health; hp1 is health minus
 * damage already thrown at it, lowered by PreHit at launch so shooters pick other targets. On
 * death it pays its money to GameManager and returns to the pool 2 s later.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
    public tk2dSpriteAnimator anim;
    private Vector3 targetPosition;
    private GameManager gm;

    public float speed = 30;
    public int money = 10;
    public int hp1 = 20;
    public int hp2 = 20;
    public int range = 20;
	public string attackSound = "null";
	public string deadSound = "SD_dead1";
	private float CD = 1;
    void Awake() {
        anim = GetComponent<tk2dSpriteAnimator>();
    }

    void Start() {
        gm = GameObject.Find("Game").GetComponent<GameManager>();
    }


    // Update is called once per frame
    void Update() {
        if (hp2 > 0) {
            if (transform.localPosition.x > targetPosition.x) {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPosition, speed * Time.deltaTime);
                // Sets z from y so depth follows screen height.
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.y / 100);
				if(!anim.IsPlaying("move")) 
				{
					anim.Play("move");
				}
            } else {
				if(!anim.IsPlaying("attack")) 
				{
					anim.Play("attack");
				}
				
				// With CD at its starting value of 1, the first house hit comes one second after
				// arrival.
				if (CD > 0) {
					CD -= Time.deltaTime;
				} else {
					if(attackSound != "null")
					{
						SoundManager.PlaySFX(attackSound);
					}
					gameObject.SendMessageUpwards("HitHouse");
					CD = 1;
				}
				
            }
        }
    }

    public void Init() {
        // Range uses the int overload with an exclusive maximum: range 20 gives x from -235 to
        // -226.
        targetPosition = new Vector3(-250 + range + Random.Range(-5,5), -100 + Random.Range(-15,15), 0);
    }

    public void PreHit(int damage) {
        if (hp1 > 0) {
            hp1 -= damage;
            if (hp1 <= 0) {
                hp1 = 0;
            }
        }
    }

    public void Hit(int damage) {
        if (hp2 > 0) {
            hp2 -= damage;
            if (hp2 <= 0) {
                Die();
            }
            ShowTxt(Color.red, damage.ToString());
        }
    }

    public void Die() {
        // Clamps a negative hp2 to 0, because Friend targeting skips only enemies whose hp2 is
        // exactly 0.
        hp2 = 0;
        anim.Play("dead");
		SoundManager.PlaySFX(deadSound);
        ShowTxt(Color.yellow, money.ToString());
        gm.EnemyDie(money);
        Invoke("RecycleItself", 2);
    }

    void ShowTxt(Color c, string t) {
        UILabel txt = GameObjectPool.Instantiate("txtMoney").GetComponent<UILabel>();
        txt.text = t;
        txt.color = c;
        txt.transform.parent = GameObject.Find("Scene").transform;
        // Damage numbers sit lower than the money label so the two don't overlap.
        if (c == Color.red) {
            txt.transform.localPosition = transform.localPosition + new Vector3(0, 60, 0);
        } else {
            txt.transform.localPosition = transform.localPosition + new Vector3(0, 75, 0);
        }
    }

    public void RecycleItself() {
        GameObjectPool.Recycle("Enemy", this.gameObject);
    }
}
