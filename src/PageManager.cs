/*
 * Shows one named page at a time and routes the start, back and level buttons. ShowPage activates
 * the page whose name matches and moves the rest off screen, so an unknown name hides every page.
 * Other components reach it through SendMessageUpwards.
 */
using UnityEngine;

public class PageManager : MonoBehaviour {
	public GameObject[] pages;
	public GameObject[] btns;
	public GameObject[] levelBtns;
	
	void Start () {
		ShowPage("StartPage");
		foreach(GameObject btn in btns) 
		{
			UIEventListener.Get(btn).onClick += BtnClick;
		}
		foreach(GameObject btn in levelBtns) 
		{
			UIEventListener.Get(btn).onClick += LevelBtnClick;
		}
	}
	
	void ShowPage (string name) 
	{
		Time.timeScale=1;
		float scale = 1;
		switch(name)
		{
		case "StartPage":
			SoundManager.PlayBGM("Dawn", false);
			// On a 1136-wide screen the 960-wide menus are stretched horizontally by about 1.18.
			if(Screen.width == 1136)
			{
				scale = 1136f/ 960;
			}
			break;
		case "LevelPage":
			SoundManager.PlayBGM("Dawn", false);
			if(Screen.width == 1136)
			{
				scale = 1136f/ 960;
			}
			break;
		case "GamePage":
			break;
		}
		
		foreach(GameObject page in pages) 
		{
			if(page.name == name) 
			{
				page.SetActive(true);
				page.transform.localPosition = Vector3.zero;
				page.transform.localScale = new Vector3(scale, 1 ,1);
			}
			else
			{
				page.SetActive(false);
				page.transform.localPosition = new Vector3(1000,1000,1000);
			}
		}
	}
	
	void BtnClick (GameObject go) 
	{
		string name = go.name;
		switch(name)
		{
		case "btn_start":
			ShowPage("LevelPage");
			break;
		case "btn_levelback":
			ShowPage("StartPage");
			break;
		}
	}
	
	void LevelBtnClick (GameObject go) {
		ShowPage("GamePage");
		// The level button's name becomes the config level key, set before StartLevel reads it.
		GameManager.levelName = go.name;
		// game start level
		GameObject.Find("Game").SendMessage("StartLevel");
	}
}
