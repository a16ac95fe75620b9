/*
 * Runs the top bar: it shows Globle gold, money and name, and each click handler instantiates a
 * popup prefab under this bar's parent or grandparent at local origin and unit scale. Update
 * copies gold and money every frame, so the labels follow later changes to Globle. On Android,
 * Escape opens a SelectAlert popup kept in the _alertObj field, and no second one opens while that
 * object exists.
 */
using UnityEngine;

public class TopBar : MonoBehaviour {
	public GameObject settingObj;
	public GameObject quickPurchaseObj;
	public GameObject phoneObj;
	private GameObject _alertObj;

	public UILabel gold;
	public UILabel money;
	public UISprite rank;
	public UILabel name;

	void Awake () {
	
	}

	void Start () {
		gold.text = Globle.gold.ToString();
		money.text = Globle.money.ToString ();
		name.text = Globle.name;
		// The same set_a flag later decides whether OptionToggle1 starts active in settingClicked.
		if (Globle.set_a) {
			GameObject.FindWithTag("audioCamera").GetComponent<AudioSource>().Play();
		}
	}
	
	void powerClicked()
	{
		// This local _alertObj hides the field of that name, so quick-purchase popups never block
		// the Escape popup in Update.
		GameObject _alertObj =(GameObject) Instantiate(quickPurchaseObj);
		QuickPurchase _qu = _alertObj.GetComponent<QuickPurchase> ();
		// Here reset runs before reparenting, while goldClicked and moneyClicked call it after,
		// with 2 and 3.
		_qu.reset (1);

		_alertObj.transform.parent = transform.parent.transform.parent;
		_alertObj.transform.localScale = new Vector3 (1, 1, 1);
		_alertObj.transform.localPosition = new Vector3 (0, 0, 0);
	}

	void goldClicked()
	{
		GameObject _alertObj =(GameObject) Instantiate(quickPurchaseObj);
		_alertObj.transform.parent = transform.parent.transform.parent;
		_alertObj.transform.localScale = new Vector3 (1, 1, 1);
		_alertObj.transform.localPosition = new Vector3 (0, 0, 0);
		QuickPurchase _qu = _alertObj.GetComponent<QuickPurchase> ();
		_qu.reset (2);
	}

	void moneyClicked()
	{
		Debug.Log ("moneyClicked");
		GameObject _alertObj = (GameObject)Instantiate (quickPurchaseObj);
		_alertObj.transform.parent = transform.parent.transform.parent;
		_alertObj.transform.localScale = new Vector3 (1, 1, 1);
		_alertObj.transform.localPosition = new Vector3 (0, 0, 0);
		QuickPurchase _qu = _alertObj.GetComponent<QuickPurchase> ();
		_qu.reset (3);
	}

	void settingClicked()
	{
		GameObject obj = (GameObject)Instantiate (settingObj);
		obj.transform.parent = transform.parent;
		obj.transform.localPosition = new Vector3 (0, 0, 0);
		obj.transform.localScale = new Vector3 (1, 1, 1);
		if (Globle.set_a) {
			// The toggles are found by name across the whole scene after the prefab is created;
			// set_a to set_h map in order to OptionToggle1 to OptionToggle8, and a false flag
			// leaves that toggle as the prefab set it.
			GameObject.Find("OptionToggle1").GetComponent<UIToggle>().startsActive = true;
		}
		if(Globle.set_b) {
			GameObject.Find("OptionToggle2").GetComponent<UIToggle>().startsActive = true;
		}
		if(Globle.set_c) {
			GameObject.Find("OptionToggle3").GetComponent<UIToggle>().startsActive = true;
		}
		if(Globle.set_d) {
			GameObject.Find("OptionToggle4").GetComponent<UIToggle>().startsActive = true;
		}
		if(Globle.set_e) {
			GameObject.Find("OptionToggle5").GetComponent<UIToggle>().startsActive = true;
		}
		if(Globle.set_f) {
			GameObject.Find("OptionToggle6").GetComponent<UIToggle>().startsActive = true;
		}
		if(Globle.set_g) {
			GameObject.Find("OptionToggle7").GetComponent<UIToggle>().startsActive = true;
		}
		if(Globle.set_h) {
			GameObject.Find("OptionToggle8").GetComponent<UIToggle>().startsActive = true;
		}

	}

	void eventClicked()
	{

	}

	void phoneClicked()
	{
		GameObject obj = (GameObject)Instantiate (phoneObj);
		obj.transform.parent = transform.parent.transform.parent;
		obj.transform.localScale = new Vector3 (1, 1, 1);
		obj.transform.localPosition = new Vector3 (0, 0, 0);
	}

	void Update () {
		gold.text = Globle.gold.ToString();
		money.text = Globle.money.ToString ();
		if (Application.platform == RuntimePlatform.Android) {
			// Because UnityEngine.Object overrides ==, the field also reads as null once the popup
			// object is destroyed, which lets Escape open a new one.
			if (Input.GetKeyDown (KeyCode.Escape) && _alertObj == null) {
				Debug.Log ("back");
				_alertObj = (GameObject)Instantiate (Resources.Load ("Prefab/SelectAlert") as GameObject);
				_alertObj.transform.parent = transform.parent;
				_alertObj.transform.localPosition = new Vector3 (0, 0, 0);
				_alertObj.transform.localScale = new Vector3 (1, 1, 1);
				_alertObj.GetComponent<SelectAlert> ().initAlert (3);
			}
		}

	}
}
