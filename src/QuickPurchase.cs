/*
 * Builds a five-offer quick-purchase panel and applies each purchase to the balances in Globle.
 * One kind of offer spends medals (Globle.money) for gold, and the other buys medals by passing a
 * pay code to mm.order. reset must run before any click, because it fills the cost, pay-code and
 * reward arrays that ButtonClicked and billingFished index. ButtonClicked stores purchaseIndex so
 * that the later billing result credits the matching medal amount.
 */
using UnityEngine;

public class QuickPurchase : MonoBehaviour {

	public GameObject parent;
	public mmCallback mm;
	private int nowtype;
	private int purchaseIndex;
	
	private string[] costMoney;
	private string[] paycode;
	private string[] get_Gold;
	private string[] get_money;
	private string paycodeNow;
	public GameObject spLabel;
	void Awake()
	{

	}
	
	/// <summary>
	/// Type 1 sets num to 0, so no rows or sprites are built. Types 2 and 3 fill the title and five
	/// Cost/Get label pairs and add sprites under parent. costMoney always holds the gold-offer
	/// medal prices, whatever the type.
	/// </summary>
	public void reset(int type)
	{
		nowtype = type;
	
		int num = 5;
		UIAtlas priceAtlas = Resources.Load("Atlas/UI_A",typeof(UIAtlas))as UIAtlas;
		UIAtlas iconAtlas = Resources.Load("Atlas/UI_B",typeof(UIAtlas))as UIAtlas;
		string[] cost_Gold = new string[]{"10","30","50","100","500"};
		string[] cost_RMB = new string[]{"¥2","¥5","¥10","¥15","¥30"};
		string[] payCode =  new string[]{"007","011","012","013","014"};
		paycode = payCode;
		 costMoney = cost_Gold;
		string[] get_gold = new string[]{"10000","31000","54000","120000","600000"};
		get_Gold = get_gold;
		string[] get_medals = new string[]{"20","50","110","180","390"};
		// This changes only the fifth displayed price. The medals granted for that offer stay at
		// get_medals[4], which is 390.
		if(Globle.phoneType == 1)
		{
			cost_RMB[4] = "¥20";	
		}
		get_money = get_medals;
		string[] cost = new string[0];
		string[] get = new string[0];	
		string t = string.Empty;
		string priceSp = string.Empty;
		string iconSp = string.Empty;
		switch(type)
		{
		case 1:
			num = 0;
			break;
		case 2:
			t = "购买金币";
			priceSp = "Icon_Merit";
			cost = cost_Gold;
			get = get_gold;
			iconSp = "medalshop_icon_gold_";
			break;
		case 3:
			t = "购买勋章";
			cost = cost_RMB;
			get = get_medals;
			iconSp = "medalshop_icon_medal_";
			num = 5;
			break;
		}
		
		UILabel title = GameObject.Find("Board/QuickTitle").GetComponent<UILabel>();
		title.text = t;
		for(int i = 0;i<num;i++)
		{
			if(priceSp != string.Empty)
			{
				UISprite priceIcon = NGUITools.AddSprite(parent,priceAtlas,priceSp);
				priceIcon.name = "CostIcon";
				priceIcon.MakePixelPerfect();
				// Rows are 180 units apart. For i = 2 the price icon sits at x = -415 + 360 = -55,
				// and the offer icon sits at -360 + 360 = 0.
				priceIcon.transform.localPosition = new Vector3(-415 + i * 180,-142,0);
				priceIcon.transform.localScale = new Vector3(0.9f,0.9f,1);
			}
			GameObject.Find("Board/Cost0" + (i+1)).GetComponent<UILabel>().text = cost[i];
			GameObject.Find("Board/Get0" + (i+1)).GetComponent<UILabel>().text = get[i];
			Debug.Log(iconSp);
			UISprite img = NGUITools.AddSprite(parent,iconAtlas,iconSp + (i+1));
			img.name = "Icon";
			img.MakePixelPerfect();
			
			img.transform.localPosition = new Vector3(-360 + i * 180,20,0);
			img.transform.localScale = new Vector3(0.55f,0.55f,1);
			Debug.Log("cost0" + (i+1));
		}
	}
	
	private void ButtonClicked(GameObject obj)
	{
		// The button tag holds the 1-based offer number. For example, tag "3" in type 2 costs
		// costMoney[2] = 50 medals and grants get_Gold[2] = 54000 gold.
		int i = int.Parse(obj.tag);
		
		switch(nowtype)
		{
		case 2:
			//medal换Gold
			int goMoney = int.Parse(costMoney[i - 1]);
			if(Globle.money < goMoney)
			{
				GameObject alertObj = Instantiate(Resources.Load("prefab/Alert",typeof(GameObject))) as GameObject;
		  	 	alertObj.transform.parent = transform;
		  	 	alertObj.transform.localScale = new Vector3(1,1,1);
		  		alertObj.transform.localPosition = new Vector3(0,0,0);
		  		AlertScprit script = alertObj.GetComponent<AlertScprit>();
		  		script.setTitle("您的勋章不够，请购买勋章。");
			}
			else
			{
				Globle.money = Globle.money - goMoney;
				Globle.gold += int.Parse(get_Gold[i-1]);
				Globle.saveData();
				GameObject alertObj = Instantiate(Resources.Load("prefab/Alert",typeof(GameObject))) as GameObject;
		  	 	alertObj.transform.parent = transform;
		  	 	alertObj.transform.localScale = new Vector3(1,1,1);
		  		alertObj.transform.localPosition = new Vector3(0,0,0);
		  		AlertScprit script = alertObj.GetComponent<AlertScprit>();
		  		script.setTitle("购买成功！");
			}
			break;
		case 3:
			paycodeNow = paycode[i - 1];
			purchaseIndex = i - 1;
			Debug.Log(paycodeNow);
			// The outcome arrives later through billingFished, which reads purchaseIndex. A second
			// click before then overwrites it.
			mm.order(paycodeNow);
			break;
		}
	
	}
	
	public void billingFished(string info)
	{
		GameObject alertObj = Instantiate(Resources.Load("prefab/Alert",typeof(GameObject))) as GameObject;
		alertObj.transform.parent = transform;
		alertObj.transform.localScale = new Vector3(1,1,1);
		alertObj.transform.localPosition = new Vector3(0,0,0);
		AlertScprit script = alertObj.GetComponent<AlertScprit>();
		
		// Only the exact string "true" credits medals. Any other value shows the failure message.
		if(info == "true")
		{
			script.setTitle("勋章购买成功！");	
			if(Globle.isFirstPay == 0)
				Globle.isFirstPay = 1;
			Globle.money += int.Parse(get_money[purchaseIndex]);
			Globle.saveData();
		}
		else
		{
			script.setTitle("勋章购买失败！");	
		}
		
		
	}
	
	public void conFirmClicked()
	{
		Destroy(GameObject.Find("Alert(Clone)"));
		// Removes the open alert, then takes the success path, crediting medals for the last
		// stored purchaseIndex.
		billingFished("true");
	}
	
	private void logInClick(GameObject obj)
	{
		
	}

	private void CloseClicked()
	{
		Destroy(transform.gameObject);
	}
}
