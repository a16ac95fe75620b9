/*
 * Runs the first-purchase reward button. It pulses its own scale and opens the reward panel. It
 * grants the reward once when Globle.isFirstPay is 1 and otherwise shows the info panel.
 * payCallBack closes both panels and opens a QuickPurchase dialog in mode 3.
 */
using UnityEngine;

public class FirstPayBtn : MonoBehaviour {
	public GameObject firstPayObj;

	public GameObject infoObj;
	public GameObject getBtn;

	public GameObject quickPurchaseObj;
	
	private float change;
	
	// Use this for initialization
	void  Start (){
		change = 0.011f;
	}
	
	public void FirstPayCallBack(){
		firstPayObj.SetActive(true);
	}
	
	public void getCallBack(){

		if(Globle.isFirstPay == 1)
		{
			// Setting 2 before saving means a later tap goes to the info branch instead of
			// granting again.
			Globle.isFirstPay = 2;
			Globle.gold += 5000;
			Globle.money += 5;

			// Marks plane 12002 and gun 10002 as owned. Writing the element back at index i keeps
			// the change in the list whether the element type is a class or a struct.
			for(int i = 0 ; i < Globle.allPlanes.Count ; i ++)
			{
				if(((PlaneData)Globle.allPlanes[i])._id == string.Format("12002"))
				{
					PlaneData planeTemp = (PlaneData)Globle.allPlanes[i];
					planeTemp._hasGet = true;
					Globle.allPlanes[i] = planeTemp;
				}
			}
			
			for(int i = 0 ; i < Globle.allGuns.Count ; i ++)
			{
				if(((GunData)Globle.allGuns[i])._id == string.Format("10002"))
				{
					GunData gunTemp = (GunData)Globle.allGuns[i];
					gunTemp._hasGet = true;
					Globle.allGuns[i] = gunTemp;
				}
			}

			Globle.saveData();

			getBtn.SetActive(false);

			GameObject objAlert = Instantiate(Resources.Load("prefab/Alert",typeof(GameObject))) as GameObject;
			objAlert.transform.parent = firstPayObj.transform.parent;
			objAlert.transform.localScale = new Vector3(1,1,1);
			objAlert.transform.localPosition = new Vector3(0,0,0);
			AlertScprit aprit = objAlert.GetComponent<AlertScprit>();
			aprit.setTitle("领取成功！");
		}else
		{
			infoObj.SetActive(true);
		}
	}

	public void payCallBack()
	{
		infoObj.SetActive(false);
		firstPayObj.SetActive(false);

		Debug.Log("moneyClicked");
		
		GameObject obj = Instantiate(quickPurchaseObj) as GameObject;
		obj.transform.parent = firstPayObj.transform.parent;
		obj.transform.localScale = new Vector3(1,1,1);
		obj.transform.localPosition = new Vector3(0,0,0);
		
		QuickPurchase quickPurchase = obj.GetComponent<QuickPurchase>(); 
		quickPurchase.reset(3);
	}

	public void infoCloseCallBack()
	{
		infoObj.SetActive(false);
	}

	public void closeCallBack(){
		firstPayObj.SetActive(false);
	}
	

	// Update is called once per frame
	void Update () {
		// The scale bounces between about 1 and 1.1, moving 0.011 per frame and reversing
		// direction once past either bound.
		float t = transform.localScale.x;
		if(t < 1f)
		{
			change = 0.011f;
		}
		
		if(t > 1.1f)
		{
			change = -0.011f;
		}
		
		t += change;
		transform.localScale = new Vector3(t,t,t);
	}
}
