/*
 * Runs a popup for buying a plane gift pack. showCallBack shows the panel and picks its labels
 * from Globle.phoneType. buyCallBack orders product "015" through mm, and billingFished takes the
 * result: on success it grants plane 12008 and ten of buff 11017, saves, and closes. Update pulses
 * the popup's scale every frame.
 */
using UnityEngine;

public class PlaneGift : MonoBehaviour {

    public GameObject planeGiftObj;
    public mmCallback mm;
    public GameObject spLabel;
    public GameObject normalLabel;
    public UILabel infoLable;
    public UILabel btnLable;
    
    private float change;

    // Use this for initialization
    void Start () {
        change = 0.011f;
    }

    public void showCallBack()
    {
        planeGiftObj.SetActive(true);
        // Phone types 1 and 4 keep spLabel and hide normalLabel, while every other type does the
        // reverse. Type 4 also replaces the info and button text.
        if(Globle.phoneType != 1 && Globle.phoneType != 4)
        {
            spLabel.SetActive(false);
        }
        else
        {
            normalLabel.SetActive(false);
            if(Globle.phoneType == 4)
            {
                infoLable.text = "尊敬的用户，您确定要购买飞机礼包获得S级飞机*1强化体力*10等道具吗？";
                btnLable.text = "购 买";
            }
        }
    }
        
    public void buyCallBack()
    {
            mm.order("015");
    }
    
    public void closeCallBack()
    {
        planeGiftObj.SetActive(false);
    }
    
    public void billingFished(string info)
    {
        GameObject _alert = Instantiate(Resources.Load("prefab/Alert", typeof(GameObject))) as GameObject;
        _alert.transform.parent = planeGiftObj.transform.parent;
        _alert.transform.localScale = new Vector3(1, 1, 1);
        _alert.transform.localPosition = new Vector3(0,0,0);

        AlertScprit _alertScprit = _alert.GetComponent<AlertScprit>();
        // Only the exact string "true" counts as success; any other value shows the failure alert
        // and leaves the panel open.
        if(info == "true")
        {
            for(int i=0;i<Globle.allPlanes.Count;i++)
            {
                if(((PlaneData)Globle.allPlanes[i])._id == "12008")
                {
                    PlaneData _tempPlane = ((PlaneData)Globle.allPlanes[i]);
                    _tempPlane._hasGet = true;
                    // The changed value is written back into the list slot, so the change holds
                    // even if PlaneData is a value type.
                    Globle.allPlanes[i] = _tempPlane;
                }
            }
            for(int j=0;j<Globle.allBuff.Length;j++)
            {
                if(Globle.allBuff[j]._id == "11017")
                {
                    Globle.allBuff[j]._num = Globle.allBuff[j]._num + 10;
                }
            }
            // Saves before closing so the granted items persist.
            Globle.saveData();
            _alertScprit.setTitle("成功获得礼包！");
            closeCallBack();
        }
        else
        {
            _alertScprit.setTitle("未能获取礼包！");
        }
    }
    // Update is called once per frame
    void Update () {
        // The direction flips below 1 and above 1.1, stepping 0.011 per frame. From 1.0, ten
        // frames reach 1.11, then it shrinks, so the speed depends on frame rate.
        float scale = transform.localScale.x;
        if(scale < 1)
        {
            change = 0.011f;
        }
        if(scale > 1.1)
        {
            change = -0.011f;
        }
        scale = scale + change;
        transform.localScale = new Vector3(scale, scale , scale);
    }
}
