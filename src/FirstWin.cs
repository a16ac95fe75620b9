/*
 * Gift-pack popup whose texts depend on Globle.phoneType and whose buy button places an order
 * through mm. The billingFished result either grants items, saves and closes, or shows a failure
 * alert. Closing hides the popup and lets balance continue with afterRankAct.
 */
using UnityEngine;

public class FirstWin : MonoBehaviour {
	public	balanceBtn		balance;
	public	mmCallback		mm;
	public	GameObject		spLabel;
	public	GameObject		normalLabel;
	public	UILabel			infoLable;
	public	UILabel			btnLable;
	// Use this for initialization
	void Start () {
		// Types 1 and 4 show spLabel and hide normalLabel, and type 4 also rewrites the price,
		// info and button texts. Any other type hides spLabel.
		if(Globle.phoneType == 1 || Globle.phoneType == 4 )
		{
			normalLabel.SetActive(false);
			if(Globle.phoneType == 4)
			{
				GameObject.Find("spLabel/Label").GetComponent<UILabel>().text	=	"您将通过运营商短信支付30元";
				infoLable.text	=	"您已经成为了一名真正的飞行员，特此我们准备了精美的礼包，必备道具每样30个，请点击购买！";
				btnLable.text	=	"购 买";
			}
		}
		else
		{
			spLabel.SetActive(false);
		}
	}
	
	public void buyCallBack () {
		mm.order("020");
	}
	
	public	void	closeCallBack()
	{
		this.gameObject.SetActive(false);
		if(balance != null)
		{
			balance.afterRankAct();
		}
	}
	
	public	void	billingFished(string	info)
	{
		GameObject		newAlert	=	(GameObject)Instantiate(Resources.Load("prefab/Alert",typeof(GameObject)));
		newAlert.transform.parent		=	transform.parent;
		newAlert.transform.localScale	=	new Vector3(1.0f,1.0f,1.0f);
		newAlert.transform.localPosition=	new Vector3(0.0f, 0.0f, -525.2236f);
		AlertScprit	alertS	=	newAlert.GetComponent<AlertScprit>();
		// Only the exact string "true" counts as success. The inner loops add 30 to every item
		// with an id from 11012 to 11016 and every buff with an id from 11017 to 11020.
		if(info	==	"true")
		{
			for(int	i	=	0;i	<	Globle.allItems.Length;i++)
			{
				for(int	j	=	11012;	j	<	11017;	j++)
				{
					if(Globle.allItems[i]._id	==	j.ToString())
					{
						Debug.Log(Globle.allItems[i]._id);
						Globle.allItems[i]._num	+=	30;
					}
				}
			}
			for(int	i	=0;i	<	Globle.allBuff.Length;i++)
			{
				for(int		j		=	11017;	j	<	11021;	j++)
				{
					if(Globle.allBuff[i]._id == j.ToString())
					{
						Debug.Log(Globle.allBuff[i]._id);
						Globle.allBuff[i]._num	+=	30;
					}
				}
			}
			Globle.saveData();
			alertS.setTitle("成功获得礼包！");
			closeCallBack();
		}
		else
		{
			alertS.setTitle("未能获取礼包！");
		}
	}
}
