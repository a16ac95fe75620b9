/*
 * Shows a gift-pack popup, starts its purchase through mm.order, and applies the billing result.
 * showCallBack picks which label to hide from Globle.phoneType. billingFished treats only "true"
 * as success: it marks gun "10007" as owned, adds 10 to buff "11018", saves, and closes the popup.
 * Either way an Alert prefab reports the outcome.
 */
using UnityEngine;

public class GunGift : MonoBehaviour {
	public GameObject gunGiftObj;
	public mmCallback mm;
	public GameObject spLabel;
	public GameObject normalLabel;
	public UILabel infoLable;
	public UILabel btnLable;
	
	//节礼弹窗
	public void showCallBack(){
		gunGiftObj.SetActive (true);
		// Phone types 1 and 4 keep spLabel and hide normalLabel; every other type hides spLabel
		// instead.
		if (Globle.phoneType != 1 && Globle.phoneType != 4) {
			spLabel.SetActive(false);
		}else{
			normalLabel.SetActive(false);
				// Type 4 also replaces the info and button text.
				if (Globle.phoneType == 4){
					infoLable.text = "尊敬的用户，您确定要购买武器礼包获得S级武器*1和强化伤害*10等道具吗？";
					btnLable.text  = "购 买";
				}
		}
	}
	
	//购买
	public void buyCallBack(){
		mm.order("016");
	}
	
	//关闭
	public void closeCallBack(){
		gunGiftObj.SetActive (false);
	}
	
	//支付完成
	public void billingFished(string info){
		// The Alert is created before the result check so both branches can set its title; it is
		// parented to this object's parent at unit scale and at the origin.
		GameObject tempObject =  Instantiate (Resources.Load ("prefab/Alert",typeof(GameObject))) as GameObject;	
		tempObject.transform.parent = transform.parent;
		tempObject.transform.localScale = new Vector3 (1,1,1);
		tempObject.transform.localPosition = new Vector3 (0,0,0);
		AlertScprit tempScript = tempObject.GetComponent<AlertScprit>() as AlertScprit;
		
		if (info == "true"){
			
			for (int i=0;i<Globle.allGuns.Count;i++){
				if(((GunData)Globle.allGuns[i])._id == "10007"){
					GunData tempData = (GunData)Globle.allGuns[i];
					tempData._hasGet = true;
					// The edited GunData is stored back at index i, which keeps the change if
					// GunData is a value type.
					Globle.allGuns[i] = tempData;
				}
			}
			for (int i=0;i<Globle.allBuff.Length;i++){
				if(Globle.allBuff[i]._id == "11018"){
					Globle.allBuff[i]._num += 10;
				}
			}
			
			// Saving happens before the popup closes.
			Globle.saveData();
			tempScript.setTitle("成功获得礼包！");
			closeCallBack();
			
		}else{
			tempScript.setTitle("未能获取礼包！");
		}
	}
}
