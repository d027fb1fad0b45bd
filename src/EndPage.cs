/*
 * End-of-level panel. ShowWin picks the win or loss sprite and music and shows the panel, and
 * either button asks ancestors to show the level page.
 */
using UnityEngine;

public class EndPage : MonoBehaviour {
	public GameObject btn_continue;
	public GameObject bigwin;
	public UISprite sprite;
	void Start () {
		UIEventListener.Get(btn_continue).onClick += BtnClick;
		UIEventListener.Get(bigwin).onClick += BtnClick;
	}
	
	void BtnClick (GameObject go) 
	{
		// A loss freezes time, so time is restored before leaving.
		Time.timeScale = 1;
		SendMessageUpwards("ShowPage", "LevelPage");
		gameObject.SetActive(false);
		transform.localPosition = new Vector3(1000,1000,1000);
	}
	
	public void ShowWin(bool isWin)
	{
		if(isWin)
		{
			if(GameManager.levelName == "stage7")
			{
				bigwin.SetActive(true);
				SoundManager.StopBGM();
				SoundManager.PlayBGM("Time_machine", true);
			}else
			{
				bigwin.SetActive(false);
			}
			sprite.spriteName = "end_win";
		}else
		{
			Time.timeScale = 0;
			sprite.spriteName = "end_loss";
			SoundManager.PlayBGM("Dawn", false);
		}
		gameObject.SetActive(true);
		transform.localPosition = Vector3.zero;
		// Resizes the sprite to the image just chosen.
		sprite.MakePixelPerfect();
	}
	
	
}
