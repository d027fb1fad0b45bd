/*
 * Holds the level's house hit points and money and runs a level. StartLevel clears the scene, the
 * pools and old wave spawners, then adds one Invoker per configured wave; spawned enemies come
 * through AddEnemy with stats from the parsed config. Enemies report house hits through HitHouse
 * and deaths through EnemyDie, which end the level as a loss or a win. Clicking a slot stores
 * selectedPostion and opens the call or upgrade panel, whose callbacks AddFriend and LevelUpFriend
 * act on that slot.
 */
using UnityEngine;
using LitJson;

public class GameManager : MonoBehaviour {
    public TextAsset configTxt;
    public FriendPostion[] stamps;
    public FriendPostion selectedPostion;
	public CallFriend callFriend;
	public UpgradeFriend upgradeFriend;
	public EndPage endPage;
	public GameObject scene;
	
	public UILabel txtMoney;
    public UILabel txtHp;

	JsonData configJson;
	public static string levelName = "stage1";

    private int hp;
    private int money;


    void Start() {
        // The config is parsed once here, and every later lookup reads this tree.
        configJson = JsonMapper.ToObject(configTxt.text); 
		foreach(FriendPostion stamp in stamps) 
		{
			UIEventListener.Get(stamp.gameObject).onClick += ClickPosition;
		}
    }  

	void ClickPosition(GameObject go)
	{
		// AddFriend, LevelUpFriend and UpgradeFriend.Preview all act on this slot, so it must be
		// set before those panels are used.
		selectedPostion = go.GetComponent<FriendPostion>();
		if(selectedPostion.taken) 
		{
			upgradeFriend.Show(true);
		}
		else
		{
			callFriend.Show(true);
		}
	}

    public void StartLevel() {
		SoundManager.StopBGM();
		SoundManager.PlayBGM("Time_machine", true);
        Time.timeScale = 1;
        hp = 100;
        money = 100;
        txtHp.text = hp.ToString();
        txtMoney.text = money.ToString();
		callFriend.Reset();
        // Enemies and friends from the pools live under scene, so destroying its children destroys
        // pooled ones too; ReleaseAll then drops the stacks' references to them.
        foreach (Transform t in scene.transform) {
            Destroy(t.gameObject);
        }

        GameObjectPool.ReleaseAll();

        foreach (FriendPostion s in stamps) {
            s.taken = false;
            s.sprite.alpha = 1;
            s.friend = null;
        }
		
		// Removes old spawners so the previous level's waves stop.
		Invoker[] invokers = this.gameObject.GetComponents<Invoker>();
		foreach(Invoker invoker in invokers)
		{
			Destroy(invoker);
		}

        JsonData levelJson = configJson["level"][levelName];
        // Each wave's decimal fields go through a double cast, which LitJson allows only when the
        // config value was written as a decimal number.
        for (int i = 0; i < levelJson.Count; i++) 
        {
            JsonData wave = levelJson[i];
            Invoker invoker = this.gameObject.AddComponent<Invoker>();
            invoker.num = (int)wave["num"];
            invoker.cd = (float)((double)wave["cd"]);
            invoker.startTime = (float)((double)wave["startTime"]);
            invoker.interval = (float)((double)wave["interval"]);
            invoker.min = (float)((double)wave["min"]);
            invoker.src = (string)wave["src"];
        }
    }
	
	void GameOver()
	{
		callFriend.Show(false);
		upgradeFriend.Show(false);
		
		endPage.ShowWin(false);
	}
	
	void GameWin()
	{
		callFriend.Show(false);
		upgradeFriend.Show(false);
		endPage.ShowWin(true);
	}

    void HitHouse() {
        // The guard keeps GameOver from firing more than once.
        if (hp > 0) {
            hp--;
            txtHp.text = hp.ToString();
            if (hp <= 0) {
                GameOver();
            }
        }
    }

    public void AddEnemy(string name) {
        Enemy enemy = GameObjectPool.Instantiate("Enemy").GetComponent<Enemy>();
		enemy.anim.Library = Resources.Load(name, typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
        enemy.transform.parent = scene.transform;
        // Int Range gives y from -200 to 35. x 530 is on the right, and enemies walk left from
        // there.
        enemy.transform.localPosition = new Vector3(530, Random.Range(-200, 36), 0);

        JsonData enemyJson = configJson["enemy"][name];
        enemy.speed = (float)((double)enemyJson["speed"]);
        // Setting hp1 as well clears any reserved damage left on a pooled enemy.
        enemy.hp1 = enemy.hp2 = (int)enemyJson["hp"];
        enemy.range = (int)enemyJson["range"];
        enemy.money = (int)enemyJson["money"];
		enemy.attackSound = (string)enemyJson["attackSound"];
		enemy.deadSound = (string)enemyJson["deadSound"];
		enemy.Init();
    }

    public void EnemyDie(int moneyGet) {
        money += moneyGet;
        txtMoney.text = money.ToString();
		// The dying enemy has no hit points left, so none alive and none left in the waves means
		// it was the last one.
		int waiting = 0;
		foreach(Invoker invoker in gameObject.GetComponents<Invoker>())
		{
			waiting += invoker.num;
		}
		if(EnemiesAlive() == 0 && waiting == 0)
		{
			GameWin();
		}
    }

	/// <summary>
	/// Bodies keep their tag for 2 s, so only enemies with hit points left count.
	/// </summary>
	public static int EnemiesAlive()
	{
		int alive = 0;
		// Only active objects are found, so recycled enemies are not counted.
		foreach(GameObject go in GameObject.FindGameObjectsWithTag("enemy"))
		{
			if(go.GetComponent<Enemy>().hp2 > 0) alive++;
		}
		return alive;
	}

    public bool AddFriend(string name) {
        // Any friend costs a flat 100.
        if (money >= 100 && !selectedPostion.taken) {
            money -= 100;
            txtMoney.text = money.ToString();
            Friend friend = GameObjectPool.Instantiate("Friend").GetComponent<Friend>();
			friend.anim.Library = Resources.Load(name, typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
            friend.transform.parent = scene.transform;
			friend.transform.localPosition = selectedPostion.transform.localPosition;
            friend.fname = name;
            JsonData friendJson = configJson["friend"][name];
            friend.CD = (float)((double)friendJson["speed"]);
            friend.range = (int)friendJson["range"];
            friend.pow = (int)friendJson["pow"];
            friend.powup = (int)friendJson["powup"];
            friend.weapon = (string)friendJson["weapon"];
			friend.attackSound = (string)friendJson["attackSound"];
			
			selectedPostion.taken = true;
			// Nearly hides the empty-slot marker once the slot is occupied.
			selectedPostion.sprite.alpha = 0.01f;
			selectedPostion.friend = friend;
			return true;
        }
		return false;
    }
	
	public bool LevelUpFriend() 
	{
		Friend friend = selectedPostion.friend;
		// Cost grows with level: lv 0 pays 200 and lv 1 pays 300. Only pow rises.
		if(money >= (friend.lv+2)*100)
		{
			money -= (friend.lv+2)*100;
			txtMoney.text = money.ToString();
			friend.lv++;
			friend.pow += friend.powup;
			return true;
		}
		return false;
	}
}
