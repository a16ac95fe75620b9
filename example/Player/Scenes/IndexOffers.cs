// The main menu's SMS offers (gift packs, plane and gun gifts, first pay), built into IndexScene's panel:
// an entry button each carrying its script (and, for the paid offers, a child carrying its own billing),
// and the hidden boards they open.
using UnityEngine;

public static class IndexOffers {
	public static void Build(GameObject panel) {
		// The four packs (billing type 5): the shop board with its carrier texts and four buy buttons; the small
		// buttons of the one-time packs 2 and 4 go with them.
		GameObject shopBtn = Entry(panel, "GiftShopBtn", "GiftShopCallBack");
		giftShop shop = shopBtn.AddComponent<giftShop>();
		shop.mm = Billing(shopBtn, "GiftShopBilling", 5);
		shop.mm.giftShopObj = shop;
		GameObject spLabel;
		UILabel info;
		shop.giftShopObj = shop.infoObj = Board(panel, "GiftShop", "礼包", shopBtn, out spLabel, out info);
		Make.Label(spLabel, "Label_2", string.Empty);
		giftPhoneChange phone = shop.giftShopObj.AddComponent<giftPhoneChange>();
		phone.spLabel = spLabel;
		phone.normalLabel = shop.giftShopObj.transform.FindChild("normalLabel").gameObject;
		UIButton[] buy = new UIButton[4];
		UILabel[] buyLabels = new UILabel[4];
		for (int i = 0; i < 4; i++) {
			buy[i] = BuyButton(shop.giftShopObj, "GiftBuy_" + (i + 1), shopBtn, "GiftCallBack_" + (i + 1), out buyLabels[i]);
		}
		shop.btn_1 = buy[0]; shop.btn_2 = buy[1]; shop.btn_3 = buy[2]; shop.btn_4 = buy[3];
		phone.btnLable_1 = buyLabels[0]; phone.btnLable_2 = buyLabels[1]; phone.btnLable_3 = buyLabels[2]; phone.btnLable_4 = buyLabels[3];
		shop.samllBtn_2 = Make.Button(shop.giftShopObj, "GiftSmallBtn_2", shopBtn, "GiftCallBack_2");
		shop.samllBtn_4 = Make.Button(shop.giftShopObj, "GiftSmallBtn_4", shopBtn, "GiftCallBack_4");

		// The plane gift (type 6) and the gun gift (type 7): board, carrier texts, buy and close.
		GameObject planeBtn = Entry(panel, "PlaneGiftBtn", "showCallBack");
		PlaneGift plane = planeBtn.AddComponent<PlaneGift>();
		plane.mm = Billing(planeBtn, "PlaneGiftBilling", 6);
		plane.mm.planeGiftObj = plane;
		plane.planeGiftObj = Board(panel, "PlaneGift", "飞机礼包", planeBtn, out plane.spLabel, out plane.infoLable);
		plane.normalLabel = plane.planeGiftObj.transform.FindChild("normalLabel").gameObject;
		BuyButton(plane.planeGiftObj, "PlaneGiftBuy", planeBtn, "buyCallBack", out plane.btnLable);

		GameObject gunBtn = Entry(panel, "GunGiftBtn", "showCallBack");
		GunGift gun = gunBtn.AddComponent<GunGift>();
		gun.mm = Billing(gunBtn, "GunGiftBilling", 7);
		gun.mm.gunGiftObj = gun;
		gun.gunGiftObj = Board(panel, "GunGift", "武器礼包", gunBtn, out gun.spLabel, out gun.infoLable);
		gun.normalLabel = gun.gunGiftObj.transform.FindChild("normalLabel").gameObject;
		BuyButton(gun.gunGiftObj, "GunGiftBuy", gunBtn, "buyCallBack", out gun.btnLable);

		// The entry buttons' labels, which the market version (phone type 4) turns to 购 买.
		giftBtnLabel entryLabels = shopBtn.AddComponent<giftBtnLabel>();
		entryLabels.btnLable_1 = Make.Label(shopBtn, "Label", "领 取");
		entryLabels.btnLable_2 = Make.Label(planeBtn, "Label", "领 取");
		entryLabels.btnLable_3 = Make.Label(gunBtn, "Label", "领 取");

		// First pay: the board with its claim button, the info panel whose pay button opens the medal board.
		GameObject firstBtn = Entry(panel, "FirstPayBtn", "FirstPayCallBack");
		FirstPayBtn first = firstBtn.AddComponent<FirstPayBtn>();
		first.firstPayObj = Make.Hidden(Make.Go("FirstPayPanel", panel));
		first.getBtn = Make.Button(first.firstPayObj, "FirstPayGet", firstBtn, "getCallBack");
		Make.Button(first.firstPayObj, "FirstPayClose", firstBtn, "closeCallBack");
		first.infoObj = Make.Hidden(Make.Go("FirstPayInfo", first.firstPayObj));
		Make.Button(first.infoObj, "FirstPayPay", firstBtn, "payCallBack");
		Make.Button(first.infoObj, "FirstPayInfoClose", firstBtn, "infoCloseCallBack");
		first.quickPurchaseObj = Common.QuickPurchase;
	}

	/// <summary>A main-menu button whose click sends function to the script it carries.</summary>
	static GameObject Entry(GameObject panel, string name, string function) {
		return Make.Button(panel, name, null, function);
	}

	/// <summary>The offer's own billing object under owner: an mmCallback of that type (the owner links back to it).</summary>
	static mmCallback Billing(GameObject owner, string name, int type) {
		mmCallback mm = Make.Go(name, owner).AddComponent<mmCallback>();
		mm.type = type;
		return mm;
	}

	/// <summary>A hidden board "<name>Panel": spLabel with its Label (info, the carrier's text), normalLabel (the other carriers'), and a close button to owner.</summary>
	static GameObject Board(GameObject panel, string name, string text, GameObject owner, out GameObject spLabel, out UILabel info) {
		GameObject board = Make.Hidden(Make.Go(name + "Panel", panel));
		spLabel = Make.Go("spLabel", board);
		info = Make.Label(spLabel, "Label", text);
		Make.Label(board, "normalLabel", text);
		Make.Button(board, name + "Close", owner, "closeCallBack");
		return board;
	}

	static UIButton BuyButton(GameObject board, string name, GameObject owner, string function, out UILabel label) {
		GameObject go = Make.Button(board, name, owner, function);
		label = Make.Label(go, "Label", "领 取");
		return go.GetComponent<UIButton>();
	}
}
