/*
 * Runs a gift-pack shop. A button callback records which pack was picked and asks the shared
 * billing object to order it. The result comes back through billingFished, which shows an alert,
 * adds the pack's contents to the global inventories and saves them. Packs 2 and 4 are one-time
 * purchases, tracked by Globle.isPayA and Globle.isPayB.
 */
using UnityEngine;

public class giftShop : MonoBehaviour {

	public GameObject giftShopObj;
	public GameObject infoObj;
	public mmCallback mm;
	public UILabel bigLabel;
	public UILabel samllLabel;
	public UIButton btn_1;
	public UIButton btn_2;
	public UIButton btn_3;
	public UIButton btn_4;
	public GameObject samllBtn_2;
	public GameObject samllBtn_4;

	/// <summary>
	/// Set by each GiftCallBack before ordering and read later by billingFished, so the result is
	/// applied to the pack that was last requested.
	/// </summary>
	private int index;



	void Start () 
	{
		// A flag value of 1 means the pack was already bought, so its large and small buttons are
		// disabled at load.
		if(Globle.isPayA == 1)
		{
			btn_2.isEnabled = false;
			samllBtn_2.SetActive(false);
		}
		
		if(Globle.isPayB == 1)
		{
			btn_4.isEnabled = false;
			samllBtn_4.SetActive(false);
		}
		
	}

	public void GiftShopCallBack()
	{

		giftShopObj.SetActive(true);

	}

	public void GiftCallBack_1()
	{

		index = 1;
		mm.order ("021");
	}
	
	public void GiftCallBack_2()
	{
		index = 2;
		mm.order ("019");
	}
	
	public void GiftCallBack_3()
	{
		index = 3;
		mm.order ("017");
	}
	
	public void GiftCallBack_4()
	{
		index = 4;
		mm.order ("018");
	}

	/// <summary>
	/// Reports success directly without placing an order, which grants whichever pack index was
	/// last set.
	/// </summary>
	public void payCallBack()
	{
		billingFished("true");
	}
	
	public void closeCallBack()
	{
		giftShopObj.SetActive(false);

	}

	
	public void billingFished(string info)
	{	
		Debug.Log (index);
		// The alert is loaded from Resources and placed under infoObj's parent at unit scale and
		// the local origin, whether the purchase succeeded or failed.
		GameObject alertObj = Instantiate (Resources.Load ("prefab/Alert", typeof(GameObject))) as GameObject;
		alertObj.transform.parent = infoObj.transform.parent;
		alertObj.transform.localScale = new Vector3 (1, 1, 1);
		alertObj.transform.localPosition = new Vector3 (0, 0, 0);

		AlertScprit panelElement = alertObj.GetComponent<AlertScprit> ();
		
		if (info == "true") {

			panelElement.setTitle("成功获得礼包！");
			
			infoObj.SetActive (false);
			if (index == 1) {
				for (int i = 0; i < Globle.allMissiles.Length; i ++) {
					// The bounds are exclusive, so missiles with ids 11007 through 11011 each gain
					// 10.
					if (int.Parse (Globle.allMissiles [i]._id) > 11006 && int.Parse (Globle.allMissiles [i]._id) < 11012) {
						
						Debug.Log (Globle.allMissiles [i]._id);
						Globle.allMissiles [i]._num = Globle.allMissiles [i]._num + 10;
					}
				}
			}

			if (index == 2) {
				for (int i = 0; i < Globle.allPlanes.Count; i ++) {
					
					// The list element is cast to a struct copy, so the flag is set on temPlane
					// and then stored back into the same index.
					if(((PlaneData)Globle.allPlanes[i])._id == "12008")
					{
						PlaneData temPlane = (PlaneData)Globle.allPlanes[i];
						temPlane._hasGet = true;
						Globle.allPlanes[i] = temPlane;
					}
				}

				for (int i = 0; i < Globle.allGuns.Count; i ++) {
				
					if(((GunData)Globle.allGuns[i])._id == "10007")
					{
						GunData temGun = (GunData)Globle.allGuns[i];
						temGun._hasGet = true;
						Globle.allGuns[i] = temGun;
					}
				}

				

				// A single loop checks each buff against both ids, so each matching buff gets 10.
				for (int i = 0; i < Globle.allBuff.Length; i ++) {
					
					if (Globle.allBuff[i]._id == "11017") {
						
						Debug.Log (Globle.allBuff[i]._id);
						Globle.allBuff[i]._num = Globle.allBuff[i]._num + 10;
					}
					
					if (Globle.allBuff[i]._id == "11018") {
						
						Debug.Log (Globle.allBuff[i]._id);
						Globle.allBuff[i]._num = Globle.allBuff[i]._num + 10;
					}
				}
				
				// After the first purchase, pack 2 is marked as bought, and its buttons are
				// disabled for this screen and, through the flag, for later loads.
				if(Globle.isPayA == 0)
				{
					Globle.isPayA = 1;
					btn_2.isEnabled = false;
					samllBtn_2.SetActive(false);
				}

			}

			if (index == 3) {
				
				for (int i = 0; i < Globle.allItems.Length; i ++) {
					
					if (Globle.allItems[i]._id == "11016") {
						
						Debug.Log (Globle.allItems[i]._id);
						// Item 11016 is the only reward for pack 3, adding 15, and this pack can
						// be bought again.
						Globle.allItems[i]._num = Globle.allItems[i]._num + 15;
					}
				}
		

			}

			if (index == 4) {
				
				for (int i = 0; i < Globle.allPlanes.Count; i ++) {
					
					if(((PlaneData)Globle.allPlanes[i])._id == "12005")
					{
						PlaneData temPlane = (PlaneData)Globle.allPlanes[i];
						temPlane._hasGet = true;
						Globle.allPlanes[i] = (PlaneData)temPlane;
					}
				}
				
				for (int i = 0; i < Globle.allGuns.Count; i ++) {
					
					if(((GunData)Globle.allGuns[i])._id == "10004")
					{
						GunData temGun = (GunData)Globle.allGuns[i];
						temGun._hasGet = true;
						Globle.allGuns[i] = temGun;
					}
				}
				
				
				
				// Pack 4 grants the same two buffs as pack 2, but adds 5 each.
				for (int i = 0; i < Globle.allBuff.Length; i ++) {
					
					if (Globle.allBuff[i]._id == "11017") {
						
						Debug.Log (Globle.allBuff[i]._id);
						Globle.allBuff[i]._num = Globle.allBuff[i]._num + 5;
					}
					
					if (Globle.allBuff[i]._id == "11018") {
						
						Debug.Log (Globle.allBuff[i]._id);
						Globle.allBuff[i]._num = Globle.allBuff[i]._num + 5;
					}

				}
				
				if(Globle.isPayB == 0)
				{
					Globle.isPayB = 1;
					btn_4.isEnabled = false;
					samllBtn_4.SetActive(false);
				}
			}
			
			
		} else {
			
			panelElement.setTitle("未能获取礼包！");
			
		}
		
		
		// Saves on both success and failure, so any changes made above are stored immediately.
		Globle.saveData ();
	}
	

}
