/*
 * Drives a gift purchase dialog: giftBtnLabel swaps the three buy-button captions on one phone
 * type, while giftInfo wires its confirm and close buttons in Start. The confirm handler reads the
 * clicked button's tag as a step marker, so repeated clicks move from buying, to offering a quick
 * medal purchase, to closing. A successful buy deducts Globle.money and calls purchaseSucced,
 * which adds gold or unlocks and stocks the gift's contents in the shared Globle tables, then
 * saves them through Globle.saveData.
 */
using UnityEngine;

public class giftBtnLabel : MonoBehaviour {
    public UILabel btnLable_1;
    public UILabel btnLable_2;
    public UILabel btnLable_3;

	// Use this for initialization
	void Start () {
        // All three captions get the same text; on other phone types the labels keep whatever text
        // they already had.
        if (Globle.phoneType == 4)
        {
            btnLable_1.text = "购 买";
            btnLable_2.text = "购 买";
            btnLable_3.text = "购 买";
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
}

public class giftInfo : MonoBehaviour {

    public GameObject sureBtn;
    public GameObject closeBtn;
    public GameObject infoLabel;
    public GiftData choosedGift;

	// Use this for initialization
	void Start () {
        // Handlers are assigned rather than added, so any earlier onClick on these buttons is
        // replaced.
        UIEventListener.Get(sureBtn).onClick = sureBtnClick;
        UIEventListener.Get(closeBtn).onClick = closeBtnClick;
	}
	
	// Update is called once per frame
	void Update () {

	}

    private void closeBtnClick(GameObject button)
    {
        this.gameObject.SetActive(false);
    }

    private void sureBtnClick(GameObject button)
    {
        // The tag holds the dialog's step: a click on "1" either completes the purchase and sets
        // "3" or, when funds are short, sets "2" so the next click opens the quick-purchase view.
        if (button.tag == "1")
        {
            // The comparison is strict, so with costMoney 100 and money 100 the else branch runs.
            if (choosedGift.costMoney < Globle.money)
            {
                infoLabel.GetComponent<UILabel>().text = "购买成功！";
                button.tag = "3";
                Globle.money -= choosedGift.costMoney;
                purchaseSucced();
            }
            else
            {
                infoLabel.GetComponent<UILabel>().text = "您的勋章不够，是否购买勋章？";
                button.tag = "2";
            }
        }
        else if (button.tag == "2")
        {
            // The view is parented beside this dialog, and its scale and position are reset so it
            // appears at the parent's origin at normal size.
            GameObject obj = Instantiate(Resources.Load("prefab/QuickPurchaseView", typeof(GameObject))) as GameObject;
            obj.transform.parent = this.transform.parent;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = new Vector3(0, 0, 0);

            QuickPurchase c = obj.GetComponent<QuickPurchase>();
            c.reset(3);
            this.gameObject.SetActive(false);
        }
        else if (button.tag == "4")
        {
            Destroy(this.gameObject);
        }
        else
        {
            // Tag "3" after a purchase, and any other tag, just hides the dialog.
            this.gameObject.SetActive(false);
        }
    }
    
    public void purchaseSucced()
    {
        // Gifts with ids below 15004 only add gold; others grant each entry of giftId, with
        // giftNum read at the same index as the count.
        if (int.Parse(choosedGift.id) < 15004)
        {
            Globle.gold += choosedGift.addGold;
        }else{
            for (int i = 0; i < choosedGift.giftId.Length; i++)
            {
                UISprite tempSprite = new UISprite();
                Debug.Log(choosedGift.giftId[i]);
                // Ids are sorted by open ranges: 12001 to 12020 unlock planes, 11012 to 11016
                // items, 11017 to 11020 buffs, 11007 to 11011 missiles, 10001 to 10012 guns; other
                // ids are skipped.
                if (choosedGift.giftId[i] > 12000 && choosedGift.giftId[i] < 12021)
                {//飞机
                    for (int j = 0; j < Globle.allPlanes.Count; j++)
                    {
                        if (((PlaneData)Globle.allPlanes[j])._id == choosedGift.giftId[i].ToString())
                        {
                            PlaneData tempPlane = (PlaneData)Globle.allPlanes[j];
                            tempPlane._hasGet = true;
                            Globle.allPlanes[j] = tempPlane;
                        }
                    }
                }
                else if (choosedGift.giftId[i] > 11011 && choosedGift.giftId[i] < 11017)
                {//补给品
                    for (int j = 0; j < Globle.allItems.Length; j++)
                    {
                        if (Globle.allItems[j]._id == choosedGift.giftId[i].ToString())
                        {
                            Globle.allItems[j]._num = Globle.allItems[j]._num + choosedGift.giftNum[i];
                        }
                    }
                } else if (choosedGift.giftId[i] > 11016 && choosedGift.giftId[i] < 11021)
                {//buff
                    for (int j = 0; j < Globle.allBuff.Length; j++)
                    {
                        if (Globle.allBuff[j]._id == choosedGift.giftId[i].ToString())
                        {
                            Globle.allBuff[j]._num = Globle.allBuff[j]._num + choosedGift.giftNum[i];
                        }
                    }
                }
                else if (choosedGift.giftId[i] > 11006 && choosedGift.giftId[i] < 11012)
                {//导弹
                    for (int j = 0; j < Globle.allMissiles.Length; j++)
                    {
                        if (Globle.allMissiles[j]._id == choosedGift.giftId[i].ToString())
                        {
                            Debug.Log(choosedGift.giftNum[i]);
                            Globle.allMissiles[j]._num = Globle.allMissiles[j]._num + choosedGift.giftNum[i];
                        }
                    }
                }
                else if (choosedGift.giftId[i] > 10000 && choosedGift.giftId[i] < 10013)
                {//副炮
                    for (int j = 0; j < Globle.allGuns.Count; j++)
                    {
                        if (((GunData)Globle.allGuns[j])._id == choosedGift.giftId[i].ToString())
                        {
                            GunData tempGun = (GunData)Globle.allGuns[j];
                            tempGun._hasGet= true;
                            Globle.allGuns[j] = tempGun;
                        }
                    }
                }
            }
        }

        // Saving runs on both branches, after the gold or items have been granted.
        Globle.saveData();   
    }
}
