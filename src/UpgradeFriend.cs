/*
 * Upgrade panel for the friend on GameManager's selected slot. Show fills it through Preview. The
 * upgrade button calls LevelUpFriend, refreshing the panel on success and playing a sound when
 * money is short.
 */
using UnityEngine;

public class UpgradeFriend : MonoBehaviour {
	
	public UISprite friendIcon;
	public UILabel friendLv;
	public UILabel currLv;
	public UILabel currPow;
	public UILabel currSpeed;
	public UILabel currRange;
	public UILabel nextLv;
	public UILabel nextPow;
	public UILabel nextSpeed;
	public UILabel nextRange;
	public UILabel cost;
	
	public GameObject btn_upgrade;
	public GameObject stars;
	private GameManager gm;
	void Start () {
		gm = GameObject.Find("Game").GetComponent<GameManager>();
		UIEventListener.Get(btn_upgrade).onClick += UpgradeClick;
	}
	
	void UpgradeClick(GameObject go)
	{
		// upgrade
		if(gm.LevelUpFriend())
		{
			// Refresh the panel so it shows the new level and the next cost; it hides the stars,
			// so they are shown after it.
			Preview();
			stars.SetActive(true);
			stars.GetComponent<UISpriteAnimation>().Reset();
		}else
		{
			SoundManager.PlaySFX("nomaney");
		}
	}
	
	public void Show(bool isShow)
	{
		if(isShow)
		{
			gameObject.SetActive(true);
			transform.localPosition = Vector3.zero;
			Preview();
		}else
		{
			gameObject.SetActive(false);
			transform.localPosition = new Vector3(1000,1000,1000);
		}
	}
	
	public void Preview()
	{
		stars.SetActive(false);
		Friend f = gm.selectedPostion.friend;
		friendIcon.spriteName = f.fname;
		
		// Levels display one higher than lv: lv 0 shows Lv.1.
		currLv.text = (f.lv+1).ToString();
		currPow.text = f.pow.ToString();
		// CD is the number of seconds between shots.
		currSpeed.text = f.CD.ToString();
		currRange.text = f.range.ToString();
		
		friendLv.text = "Lv."+currLv.text; 
		nextLv.text = (f.lv+2).ToString();
		// Mirrors LevelUpFriend, which raises only pow, so speed and range repeat the current
		// values. For example, lv 0, pow 4 and powup 4 show pow 4 going to 8 for a cost of 200.
		nextPow.text = (f.pow + f.powup).ToString();
		nextSpeed.text = f.CD.ToString();
		nextRange.text = f.range.ToString();
		cost.text = ((f.lv+2)*100).ToString();
	}
}
