/*
 * Controls a mail panel. initMail must run before CloseClicked, which re-enables mailBtn, disables
 * lastBtn and destroys this object. ReceiveAllClicked only shows an Alert prefab with a fixed
 * title.
 */
using UnityEngine;

public class MailBtn : MonoBehaviour {
	
	private GameObject alertObject;
	
	private UIButton lastBtn;
	private UIButton mailBtn;
	
	private void CloseClicked(){
		mailBtn.isEnabled = true;
		lastBtn.isEnabled = false;
		Destroy(transform.gameObject);
	}
	
	private void ReceiveAllClicked(){
		alertObject = Resources.Load("Prefab/Alert",typeof(GameObject)) as GameObject;
		GameObject tempAlert = Instantiate(alertObject) as GameObject;
		tempAlert.transform.parent = transform.parent;
		tempAlert.transform.localScale = new Vector3(1,1,1);
		tempAlert.transform.localPosition = new Vector3(0,0,0);
		tempAlert.GetComponent<AlertScprit>().setTitle("礼物已收到");
	}
	
	public void initMail(UIButton _lastBtn , UIButton _mailBtn){
		lastBtn = _lastBtn;
		mailBtn = _mailBtn;
	}
}
