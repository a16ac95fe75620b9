/*
 * Sends a purchase code to the Android activity when running on a phone; otherwise it reports
 * success at once. The result comes back through billingFished, which passes it to one of seven
 * screen scripts chosen by type. Each purchasing screen needs its own instance, with type and the
 * matching field set.
 */
using UnityEngine;

public class mmCallback : MonoBehaviour {

	//每个MM计费一个实例
	public int type;
	public QuickPurchase purchase;
	public balanceBtn balance;
	public ContinueStreak CSObj;
	public FirstWin firstWinObj;
	public giftShop giftShopObj;
	public PlaneGift planeGiftObj;
	public GunGift gunGiftObj;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void order(string paycodeNow)
	{
		//调用MM计费
		
		if (Globle.isPhone) 
		{
			Debug.Log ("-------1");
			// Gets the running activity from UnityPlayer.currentActivity and calls its Java order
			// method; the using blocks release the Java references afterwards.
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
			{
				Debug.Log ("-------2");
				
				
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
				{
					Debug.Log ("-------3");

					jo.Call ("order", paycodeNow);
				}
			}
		} 
		else {

			// Without a phone, every order succeeds at once, which is how purchases complete in
			// the editor.
			billingFished ("true");
		
		}

	}
	
	/// <summary>
	/// Passes the text unchanged; receivers such as giftShop treat only "true" as success.
	/// </summary>
	public void billingFished(string info)
	{

		if (type == 1) {
			purchase.billingFished(info);
		}

		if (type == 2) {
			balance.billingFished(info);
		}

		if (type == 3) {
			CSObj.billingFished(info);
		}

		if (type == 4) {
			firstWinObj.billingFished(info);
		}
		
		if (type == 5) {
			giftShopObj.billingFished(info);
		}

		if (type == 6) {
			planeGiftObj.billingFished(info);
		}
		
		if (type == 7) {
			gunGiftObj.billingFished(info);
		}
	}
}
