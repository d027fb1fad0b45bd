using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene by clicks and frames. The pools and Time are static, so the scene is
/// laid out once and each test begins from a fresh level start.
/// </summary>
public class GameTests {
	static readonly bool loaded = Load();
	readonly StringWriter sounds = new StringWriter();

	static bool Load() {
		Program.Load();
		return true;
	}

	public GameTests() {
		Assert.True(loaded);
		Console.SetOut(sounds);
	}

	static void Fresh(string stage) {
		foreach (string name in new[] { "btn_continue", "pausescreen_resume", "btn_close", "btn_close" }) Program.Click(name);
		GameObject.Find("UI").SendMessage("ShowPage", "LevelPage");
		Assert.True(Program.Click(stage));
	}

	static bool Until(Func<bool> done, float seconds) {
		for (float t = 0; t < seconds; t += Program.Frame) {
			if (done()) return true;
			Engine.RunFrame(Program.Frame);
		}
		return done();
	}

	static void Buy(string spot, string helper) {
		Assert.True(Program.Click(spot));
		Assert.True(Program.Click(helper));
	}

	static int Money() { return int.Parse(Program.gm.txtMoney.text); }

	static UILabel Number(Color color) {
		foreach (Transform t in Program.gm.scene.transform) {
			UILabel label = t.GetComponent<UILabel>();
			if (label != null && t.gameObject.activeSelf && label.color == color) return label;
		}
		return null;
	}

	static void StopWaves() {
		foreach (Invoker invoker in Program.gm.gameObject.GetComponents<Invoker>()) UnityEngine.Object.Destroy(invoker);
		Engine.RunFrame(Program.Frame);
	}

	/// <summary>An enemy from the game's own spawn, put at x, y with the given speed.</summary>
	static Enemy Spawn(float x, float y, float speed) {
		Program.gm.AddEnemy("walker");
		Transform last = null;
		foreach (Transform t in Program.gm.scene.transform) last = t;
		Enemy enemy = last.GetComponent<Enemy>();
		enemy.transform.localPosition = new Vector3(x, y, y / 100);
		enemy.speed = speed;
		return enemy;
	}

	/// <summary>A throw as Friend.Attack makes it, from 150 left of the target.</summary>
	static Attack Throw(string weapon, Enemy target, int damage) {
		Attack attack = GameObjectPool.Instantiate(weapon).GetComponent(weapon) as Attack;
		attack.transform.parent = Program.gm.scene.transform;
		attack.transform.localPosition = target.transform.localPosition - new Vector3(150, 0, 0);
		attack.damage = damage;
		attack.target = target;
		return attack;
	}

	[Fact]
	public void MenusSwitchPagesWithMusic() {
		GameObject.Find("UI").SendMessage("ShowPage", "StartPage");
		Assert.StartsWith("StartPage |", Program.Status());
		Assert.True(Program.Click("btn_start"));
		Assert.StartsWith("LevelPage |", Program.Status());
		Assert.True(Program.Click("btn_levelback"));
		Assert.StartsWith("StartPage |", Program.Status());
		Assert.False(Program.Click("stage1"));
		Assert.Contains("bgm Dawn", sounds.ToString());
	}

	[Fact]
	public void LevelStartsAndWavesComeFromTheRight() {
		Fresh("stage1");
		Assert.Equal("GamePage | hp 100 money 100 enemies 0", Program.Status());
		Assert.Contains("bgm Time_machine", sounds.ToString());
		Program.Wait(1.5f);
		Assert.Equal(1, GameManager.EnemiesAlive());
		Enemy enemy = GameObject.FindGameObjectsWithTag("enemy")[0].GetComponent<Enemy>();
		Assert.InRange(enemy.transform.localPosition.x, 500, 530);
		Program.Wait(4);
		Assert.Equal(2, GameManager.EnemiesAlive());
	}

	[Fact]
	public void EnemiesStrikeTheHouseUntilTheLevelIsLost() {
		Fresh("stage1");
		Program.Wait(42);
		int hp = int.Parse(Program.gm.txtHp.text);
		Program.Wait(3);
		Assert.InRange(hp - int.Parse(Program.gm.txtHp.text), 12, 18);
		Assert.True(Until(() => Program.Status().Contains("end_loss"), 30));
		Assert.Equal("0", Program.gm.txtHp.text);
		Vector3 position = GameObject.FindGameObjectsWithTag("enemy")[0].transform.localPosition;
		Program.Wait(1);
		Assert.Equal(position, GameObject.FindGameObjectsWithTag("enemy")[0].transform.localPosition);
	}

	[Fact]
	public void BuyingHelpersOnSpots() {
		Fresh("stage1");
		Assert.True(Program.Click("spot1"));
		Assert.Contains("CallFriend", Program.Status());
		Assert.True(Program.Click("gunner"));
		Assert.Equal("GamePage | hp 100 money 0 enemies 0", Program.Status());
		Assert.Equal(Program.gm.stamps[0].transform.localPosition, Program.gm.stamps[0].friend.transform.localPosition);
		Buy("spot2", "kid");
		Assert.Contains("sfx nomaney", sounds.ToString());
		Assert.Equal(0, Money());
		Assert.True(Until(() => Money() >= 100, 60));
		int money = Money();
		Assert.True(Program.Click("btn_close"));
		Assert.True(Program.Click("spot1"));
		Assert.Contains("UpgradeFriend", Program.Status());
		Assert.False(Program.gm.AddFriend("granny"));
		Assert.True(Program.Click("btn_close"));
		Assert.True(Program.Click("spot2"));
		Assert.True(Program.Click("gunner"));
		Assert.Equal(money, Money());
		Assert.True(Program.Click("kid"));
		Assert.Equal(money - 100, Money());
	}

	[Fact]
	public void EveryWeaponHitsWithARedNumber() {
		foreach (string helper in new[] { "gunner", "kid", "granny", "bomber", "lifter", "arsonist" }) {
			Fresh("stage1");
			Buy("spot1", helper);
			Assert.True(Until(() => Number(Color.red) != null, 30), helper);
			Assert.Equal(Program.gm.stamps[0].friend.pow.ToString(), Number(Color.red).text);
		}
	}

	[Fact]
	public void KillsPayAndTheLastOneWins() {
		Fresh("stage1");
		Buy("spot1", "gunner");
		Assert.True(Until(() => Money() > 0, 30));
		Assert.Equal(20, Money());
		Assert.Equal("20", Number(Color.yellow).text);
		Assert.True(Until(() => Program.Status().Contains("end_win"), 60));
		Assert.DoesNotContain("bigwin", Program.Status());

		// The only enemy on screen dies while the wave still has five to send.
		Fresh("stage1");
		Assert.True(Until(() => GameManager.EnemiesAlive() == 1, 5));
		Enemy first = GameObject.FindGameObjectsWithTag("enemy")[0].GetComponent<Enemy>();
		Throw("Bullet", first, 20);
		Assert.True(Until(() => first.hp2 == 0, 2));
		Assert.DoesNotContain("EndPage", Program.Status());

		Fresh("stage7");
		Buy("spot1", "gunner");
		foreach (string[] buy in new[] { new[] { "spot2", "bomber" }, new[] { "spot3", "granny" } }) {
			Assert.True(Until(() => Money() >= 100, 30));
			Buy(buy[0], buy[1]);
		}
		sounds.GetStringBuilder().Clear();
		Assert.True(Until(() => Program.Status().Contains("end_win bigwin"), 90));
		Assert.Contains("bgm Time_machine", sounds.ToString());
	}

	[Fact]
	public void UpgradeRaisesPowerAndCostsMoreEachLevel() {
		Fresh("stage5");
		Buy("spot1", "gunner");
		Assert.True(Program.Click("spot1"));
		Assert.Contains("level 1 power 10 next 15 cost 200", Program.Status());
		Assert.True(Until(() => Money() >= 200, 60));
		int money = Money();
		Assert.True(Program.Click("btn_upgrade"));
		Assert.Contains("UpgradeFriend | stars | level 2 power 15 next 20 cost 300", Program.Status());
		Assert.Equal(money - 200, Money());
		Assert.True(Until(() => Money() >= 200, 60));
		Assert.True(Money() < 300);
		Assert.True(Program.Click("btn_upgrade"));
		Assert.Contains("sfx nomaney", sounds.ToString());
		Assert.Contains("level 2", Program.Status());
	}

	[Fact]
	public void PauseResumeRestartAndHome() {
		Fresh("stage1");
		Program.Wait(3);
		Transform enemy = GameObject.FindGameObjectsWithTag("enemy")[0].transform;
		foreach (string resume in new[] { "pausescreen_bkg", "pausescreen_resume" }) {
			Assert.True(Program.Click("pausescreen_pause"));
			Assert.Contains("pauseScreen", Program.Status());
			Vector3 position = enemy.localPosition;
			Program.Wait(2);
			Assert.Equal(position, enemy.localPosition);
			Assert.True(Program.Click(resume));
			Program.Wait(1);
			Assert.NotEqual(position, enemy.localPosition);
		}
		Assert.True(Program.Click("spot1"));
		Assert.True(Program.Click("gunner"));
		Assert.True(Program.Click("pausescreen_pause"));
		Assert.True(Program.Click("pausescreen_restart"));
		Assert.Equal("GamePage | hp 100 money 100 enemies 0", Program.Status());
		Assert.Null(Program.gm.stamps[0].friend);
		Assert.True(Program.Click("pausescreen_pause"));
		Assert.True(Program.Click("pausescreen_home"));
		Assert.StartsWith("StartPage |", Program.Status());
	}

	[Fact]
	public void ContinueAndCloseButtons() {
		Fresh("stage1");
		Assert.True(Program.Click("spot1"));
		Assert.True(Program.Click("btn_close"));
		Assert.DoesNotContain("CallFriend", Program.Status());
		Buy("spot1", "gunner");
		Assert.True(Program.Click("spot1"));
		Assert.True(Program.Click("btn_close"));
		Assert.DoesNotContain("UpgradeFriend", Program.Status());
		Assert.True(Until(() => Program.Status().Contains("end_win"), 60));
		Assert.True(Program.Click("btn_continue"));
		Assert.StartsWith("LevelPage |", Program.Status());
	}

	[Fact]
	public void PreHitClampsAndHelpersSkipADoomedTarget() {
		Fresh("stage1");
		StopWaves();
		Enemy doomed = Spawn(0, -100, 0), other = Spawn(100, -100, 0);
		doomed.PreHit(25);
		Assert.Equal(0, doomed.hp1);
		doomed.PreHit(5);
		Assert.Equal(0, doomed.hp1);
		Buy("spot1", "gunner");
		Bullet bullet = GameObject.Find("Bullet").GetComponent<Bullet>();
		Assert.Same(other, bullet.target);
	}

	[Fact]
	public void WaveGapShrinksToItsMinimumAndTheWaveEnds() {
		Fresh("stage1");
		StopWaves();
		Invoker wave = Program.gm.gameObject.AddComponent<Invoker>();
		wave.num = 3;
		wave.interval = 1;
		wave.min = 0.95f;
		wave.src = "walker";
		Assert.True(Until(() => wave.num == 2, 1));
		Assert.Equal(0.97f, wave.interval, 3);
		Assert.True(Until(() => wave.num == 1, 2));
		Assert.Equal(0.95f, wave.interval, 3);
		Assert.True(Until(() => Program.gm.gameObject.GetComponents<Invoker>().Length == 0, 2));
		Assert.Equal(3, GameManager.EnemiesAlive());
	}

	[Fact]
	public void PoolHandsBackARecycledObjectOnce() {
		GameObject first = GameObjectPool.Instantiate("Cycle");
		GameObjectPool.Recycle("Cycle", first);
		GameObjectPool.Recycle("Cycle", first);
		Assert.False(first.activeSelf);
		Assert.Same(first, GameObjectPool.Instantiate("Cycle"));
		Assert.True(first.activeSelf);
		Assert.NotSame(first, GameObjectPool.Instantiate("Cycle"));
	}

	[Fact]
	public void ThrowLeadsAWalkingTarget() {
		Fresh("stage1");
		StopWaves();
		Enemy walker = Spawn(100, -100, 40);
		Engine.RunFrame(Program.Frame);
		float x = walker.transform.localPosition.x;
		Attack stone = Throw("Catapult", walker, 1);
		Assert.True(Until(() => !stone.live, 2));
		Assert.True(stone.transform.localPosition.x < x - 5);
		Assert.InRange(stone.transform.localPosition.x - walker.transform.localPosition.x, -2, 2);
	}

	[Fact]
	public void AreaWeaponsReachOnlySoFar() {
		Fresh("stage1");
		StopWaves();
		// The landing point is the target raised by the throw's offset of 25.
		Enemy target = Spawn(0, -100, 0), inside = Spawn(59, -75, 0), outside = Spawn(61, -75, 0);
		Throw("Craker", target, 5);
		Assert.True(Until(() => target.hp2 < 20, 2));
		Assert.Equal(new[] { 15, 15, 20 }, new[] { target.hp2, inside.hp2, outside.hp2 });
		Assert.True(GameObject.Find("Cycle").activeInHierarchy);

		Fresh("stage1");
		StopWaves();
		target = Spawn(0, -100, 0);
		inside = Spawn(99, -75, 30);
		outside = Spawn(101, -75, 0);
		Throw("Dumbbell", target, 5);
		Assert.True(Until(() => target.hp2 < 20, 2));
		Assert.True(Vector3.Distance(Camera.main.transform.localPosition, new Vector3(0, 0, -100)) > 1);
		Assert.Null(outside.GetComponent<SlowDown>());
		Engine.RunFrame(Program.Frame);
		Assert.Equal(15, inside.speed);
		Program.Wait(1.2f);
		Assert.Equal(30, inside.speed);
		Assert.Null(inside.GetComponent<SlowDown>());

		Fresh("stage1");
		StopWaves();
		// A bottle lands on the target itself.
		target = Spawn(0, -100, 0);
		inside = Spawn(49, -100, 0);
		outside = Spawn(51, -100, 0);
		Throw("FireBottle", target, 2);
		Program.Wait(6);
		Assert.Equal(new[] { 10, 10, 20 }, new[] { target.hp2, inside.hp2, outside.hp2 });
	}
}
