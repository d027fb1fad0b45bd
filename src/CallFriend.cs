/*
 * Panel of characters the player picks from to fill the selected slot. A pick asks
 * GameManager.AddFriend; on success that character turns opaque and stops taking clicks until
 * Reset dims and re-enables every character.
 */
using UnityEngine;

public class CallFriend : MonoBehaviour {
	public GameObject[] characters;
	private GameManager gm;
	void Start () {
		gm = GameObject.Find("Game").GetComponent<GameManager>();
		Reset();
	}
	
	void ClickFriend(GameObject go)
	{
		// add friend
		if(gm.AddFriend(go.name))
		{
			UIEventListener.Get(go).onClick -= ClickFriend;
			TweenAlpha.Begin(go, 0f, 1f);
			Show(false);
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
		}else
		{
			gameObject.SetActive(false);
			transform.localPosition = new Vector3(1000,1000,1000);
		}
	}
	
	
	public void Reset() 
	{
		foreach(GameObject ch in characters)
		{
			// Removing the handler first keeps repeated Reset calls from stacking handlers.
			UIEventListener.Get(ch).onClick -= ClickFriend;
			TweenAlpha.Begin(ch, 0f, 0.1f);
		}
		
		foreach(GameObject ch in characters)
		{
			UIEventListener.Get(ch).onClick += ClickFriend;
		}
	}
}
