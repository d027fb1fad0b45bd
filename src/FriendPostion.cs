/*
 * Slot a friend can stand on, tracking whether it is taken and by whom.
 */
using UnityEngine;

public class FriendPostion : MonoBehaviour {
	public bool taken;
	public Friend friend;
	public UISprite sprite;
	public int id;
	void Awake()
	{
		sprite = GetComponent<UISprite>();
	}
}
