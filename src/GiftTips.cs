/*
 * Fills a gift-pack purchase prompt. type 1, 2 or 3 picks the pack text and price (1, 20 or 10).
 * phoneType 4 swaps in purchase wording and the button label. phoneType 1 or 4 shows the
 * carrier-billing label instead of the normal one.
 */
using UnityEngine;

public class GiftTips : MonoBehaviour {
	public int type;
	public UILabel bigLabel;
	public UILabel smallLabel;

	public GameObject spLabel;
	public UILabel spInfoLabel;

	public GameObject normalLabel;

	public UILabel btnLable;

	public void closeCallBack()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// type must be set before init; any other value leaves the text labels unchanged.
	/// </summary>
	public void init(){
		if(type == 1)
		{
			bigLabel.text = "尊敬的用户，您确定要领取生命礼包获得生命回复（小）*5和生命回复（大）*5等道具吗？";
			smallLabel.text = "¥1";
			spInfoLabel.text = "您将通过运营商短信支付1元";
			if(Globle.phoneType == 4)
			{
				bigLabel.text = "尊敬的用户，您确定要购买生命礼包获得生命回复（小）*5和生命回复（大）*5等道具吗？";
			}
		}
		if(type == 2)
		{
			bigLabel.text = "尊敬的用户，您确定要领取武器礼包获得S级武器*1和强化伤害*10等道具吗？";
			smallLabel.text = "¥20";
			spInfoLabel.text = "您将通过运营商短信支付20元";
			if(Globle.phoneType == 4)
			{
				bigLabel.text = "尊敬的用户，您确定要购买武器礼包获得S级武器*1和强化伤害*10等道具吗？";
			}
		}
		if(type == 3)
		{
			bigLabel.text = "尊敬的用户，您确定要领取飞机礼包获得S级飞机*1强化体力*10等道具吗？";
			smallLabel.text = "¥10";
			spInfoLabel.text = "您将通过运营商短信支付10元";
			if(Globle.phoneType == 4)
			{
				bigLabel.text = "尊敬的用户，您确定要购买飞机礼包获得S级飞机*1强化体力*10等道具吗？";
			}
		}

		if(Globle.phoneType != 1&&Globle.phoneType != 4)
		{
			spLabel.SetActive(false);
		}else
		{
			normalLabel.SetActive(false);
		}

		if(Globle.phoneType == 4)
		{
			btnLable.text = "购 买";
		}
	}
}
