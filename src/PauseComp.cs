/*
 * Pause overlay driven by button names. Pausing freezes time and shows the screen; resume,
 * background, restart and home each hide it and restore time. Restart calls StartLevel on the Game
 * object, and home asks ancestors for the start page.
 */
using UnityEngine;

public class PauseComp : MonoBehaviour {
	public GameObject pauseScreen;
	public GameObject bkg;
	public GameObject btn_pause;
	public GameObject btn_resume;
	public GameObject btn_restart;
	public GameObject btn_home;
	
	void Start () {
		UIEventListener.Get(bkg).onClick += BtnClick;
		UIEventListener.Get(btn_pause).onClick += BtnClick;
		UIEventListener.Get(btn_resume).onClick += BtnClick;
		UIEventListener.Get(btn_restart).onClick += BtnClick;
		UIEventListener.Get(btn_home).onClick += BtnClick;
	}
	
	
	void BtnClick (GameObject go) 
	{
		string name = go.name;
		// Matches GameObject names, not field names; an unlisted name does nothing.
		switch(name)
		{
		case "pausescreen_home":
			SendMessageUpwards("ShowPage", "StartPage");
			ShowPause(false);
			break;
		case "pausescreen_bkg":
		case "pausescreen_resume":
			ShowPause(false);
			break;
		case "pausescreen_restart":
			GameObject.Find("Game").SendMessage("StartLevel");
			ShowPause(false);
			break;
		case "pausescreen_pause":
			ShowPause(true);
			break;
		}
	}
	
	public void ShowPause(bool isPause)
	{
		if(isPause)
		{
			Time.timeScale = 0;
			pauseScreen.SetActive(true);
			pauseScreen.transform.localPosition = Vector3.zero;
		}else
		{
			Time.timeScale = 1;
			pauseScreen.SetActive(false);
			pauseScreen.transform.localPosition = new Vector3(1000,1000,1000);
		}
	}
}
