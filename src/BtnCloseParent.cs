/*
 * On an NGUI click, hides the parent panel by moving it off screen and deactivating it.
 */
using UnityEngine;

public class BtnCloseParent : MonoBehaviour {

	void OnClick () 
	{
		transform.parent.localPosition = new Vector3(1000,1000,1000);
		transform.parent.gameObject.SetActive(false);
	}
}
