/*
 * Shows a confirm dialog whose type picks the title: types 1 and 2 offer the quick purchase view
 * and type 3 offers to quit. It grows its board into view and destroys itself on either button.
 */
using UnityEngine;

public class SelectAlert : MonoBehaviour {

	public UILabel title;
    public UISprite _board;
    private int _type;
    private GameObject quickPurchaseObj;
	void Start () 
    {
        quickPurchaseObj = Resources.Load("Prefab/QuickPurchaseView", typeof(GameObject)) as GameObject;
	}

    public void initAlert(int type)
    {
        _type = type;
        // Any other type leaves the title unchanged.
        switch (_type)
        {
            case 1:
                title.text = "金币不够，是否获取更多的金币?";
                break;
            case 2:
                title.text = "勋章不够，是否获取更多的勋章?";
                break;
            case 3:
                title.text = "若要退出游戏，请按确认按钮。";
                break;
        }
    }

    void confirmClicked()
    {
        if (_type == 3)
        {
            Debug.Log("back");
            Application.Quit();
        }
        else
        {
            Debug.Log(_type);
            GameObject quickObj = Instantiate(quickPurchaseObj) as GameObject;
            quickObj.transform.parent = transform.parent;
            quickObj.transform.localScale = new Vector3(1, 1, 1);
            quickObj.transform.localPosition = new Vector3(0, 0, 0);

            QuickPurchase purchase = quickObj.GetComponent<QuickPurchase>();
            // Types 1 and 2 open the purchase view with types 2 and 3.
            purchase.reset(_type + 1);
        }
        Destroy(transform.gameObject);
    }

    void cancelClicked()
    {
        Destroy(transform.gameObject);
    }
    float s = 0;
    void Update()
    {
        // The scale grows by 0.1 per frame, reaches about 1 after ten frames and then stops.
        if (s < 1)
        {
            s += 0.1f;
            _board.transform.localScale = new Vector3(s, s, 1);
        }
    }
}
