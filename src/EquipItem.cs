/*
 * Manages a loadout screen with up to two item slots (shown by the selected markers) and one
 * missile (shown by Selected03). These choices are mirrored in the _isEquiped flags of
 * Globle.allItems and Globle.allMissiles. Start rebuilds the markers from those flags, and the
 * click handlers toggle equipment using the button's tag as the array index. ConfirmClicked hands
 * control back to the parent ReadyRoom. itemSelectedNum, p and s carry marker state between calls
 * and must stay in step with the flags.
 */
using UnityEngine;



public class EquipItem : MonoBehaviour {
	public UIButton[] itemsBtn;
	public UIButton[] missilesBtn;

	public GameObject[] selected;
	/// <summary>
	/// Number of item markers currently filled.
	/// </summary>
	private int itemSelectedNum = 0;
	private GameObject missileSelected;

	void Awake()
	{
		// GameObject.Find only sees active objects, so the marker is looked up before being hidden
		// here.
		missileSelected = GameObject.Find("Board/Selected03");
		missileSelected.SetActive(false);
	}
	
	// Use this for initialization
	void Start () {
		selected[0].SetActive(false);
		selected[1].SetActive(false);
		
		for(int i = 0 ; i < itemsBtn.Length ; i++)
		{
			if(itemsBtn[i].gameObject.activeInHierarchy)
			{
				itemsBtn[i].GetComponentInChildren<UILabel>().text = Globle.allItems[i]._num.ToString();
				
				if(Globle.allItems[i]._isEquiped)
				{
					if(itemSelectedNum < 2)
					{
						selected[itemSelectedNum].SetActive(true);
						selected[itemSelectedNum].transform.localPosition = itemsBtn[i].transform.localPosition+new Vector3(-20,65,0);
						selected[itemSelectedNum].GetComponent<ItemSelected>().selectedData = i;
						itemSelectedNum = itemSelectedNum+1;
					}else
					{
						// A third or later equipped item is unequipped, so the equipped flags
						// never outnumber the two markers.
						Globle.allItems[i]._isEquiped = false;
					}
				}
			}
		}
		
		
		for(int i = 0 ; i < missilesBtn.Length ; i++)
		{
			missilesBtn[i].GetComponentInChildren<UILabel>().text = Globle.allMissiles[i]._num.ToString();
			if(Globle.allMissiles[i]._isEquiped)
			{
				missileSelected.SetActive(true);
				missileSelected.transform.localPosition = missilesBtn[i].transform.localPosition+new Vector3(-20,65,0);
				// If several missiles are flagged, the marker and s end on the last one.
				s = i;
			}
		}
	}
	
	/// <summary>
	/// Index of the item marker filled most recently; when both markers are full, the other one is
	/// replaced.
	/// </summary>
	private int p = 0;
	
	void itemClicked(GameObject obj)
	{
		// The button's tag must be the numeric index, e.g. tag "2" for allItems[2]. Items with no
		// stock are ignored.
		int i = int.Parse(obj.tag);
		
		if(Globle.allItems[i]._num <= 0)
		{
			return;
		}
		if(Globle.allItems[i]._isEquiped)
		{
			for(int j = 0 ; j < 2 ; j++)
			{
				if(selected[j].GetComponent<ItemSelected>().selectedData == i)
				{
					Globle.allItems[selected[j].GetComponent<ItemSelected>().selectedData]._isEquiped = false;
					selected[j].GetComponent<ItemSelected>().selectedData = -1;
					selected[j].SetActive(false);
					Debug.Log(selected[0].GetComponent<ItemSelected>().selectedData.ToString()+"  "+selected[1].GetComponent<ItemSelected>().selectedData.ToString());
				}
			}
			
			itemSelectedNum -- ;
		}else
		{
			if(itemSelectedNum < 2)
			{
				for(int j = 0 ; j < 2 ; j++)
				{
					// A marker counts as free when its selectedData is -1; the first free one
					// takes the item.
					if(selected[j].GetComponent<ItemSelected>().selectedData == -1)
					{
						selected[j].SetActive(true);
						selected[j].transform.localPosition = obj.transform.localPosition+new Vector3(-20,65,0);
						selected[j].GetComponent<ItemSelected>().selectedData = i;
						itemSelectedNum = itemSelectedNum+1;
						Globle.allItems[i]._isEquiped = true;
						p = j;
						Debug.Log(selected[0].GetComponent<ItemSelected>().selectedData.ToString()+"  "+selected[1].GetComponent<ItemSelected>().selectedData.ToString());
						return; 
					}
				}
			}else
			{
				// Both markers are full, so the marker other than p is overwritten and its old
				// item unequipped. With p = 1, marker 0 takes the new item and p becomes 0, so
				// replacements alternate.
				for(int j = 0 ; j < 2 ; j++)
				{
					if(p!=j)
					{
						Globle.allItems[selected[j].GetComponent<ItemSelected>().selectedData]._isEquiped = false;
						selected[j].transform.localPosition = obj.transform.localPosition+new Vector3(-20,65,0);
						selected[j].GetComponent<ItemSelected>().selectedData = i;
						Globle.allItems[i]._isEquiped = true;
						p = j;
						Debug.Log(selected[0].GetComponent<ItemSelected>().selectedData.ToString()+"  "+selected[1].GetComponent<ItemSelected>().selectedData.ToString());
						return; 
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Clears both markers and their item flags. Markers already at -1 are left untouched.
	/// </summary>
	void itemReset(GameObject obj)
	{
		p = 0;
		itemSelectedNum = 0;
		for(int i = 0 ; i < 2 ; i++)
		{
			if(selected[i].GetComponent<ItemSelected>().selectedData != -1)
			{
				Globle.allItems[selected[i].GetComponent<ItemSelected>().selectedData]._isEquiped = false;
				selected[i].GetComponent<ItemSelected>().selectedData = -1;
				selected[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Index of the equipped missile, or -1 when none; keeps at most one missile flag set.
	/// </summary>
	private int s = -1;
	void missileClicked(GameObject obj)
	{
		int i = int.Parse(obj.tag);
		
		if(Globle.allMissiles[i]._num <= 0)
		{
			return;
		}
		if(Globle.allMissiles[i]._isEquiped)
		{
			missileSelected.SetActive(false);
			
			Globle.allMissiles[i]._isEquiped = false;
			s = -1;
		}else
		{
			// Unflags the previous missile before equipping the new one, so only one stays
			// equipped.
			if(s != -1)
			{
				Globle.allMissiles[s]._isEquiped = false;
			}
			missileSelected.SetActive(true);
			missileSelected.transform.localPosition = obj.transform.localPosition+new Vector3(-20,65,0);
			
			Globle.allMissiles[i]._isEquiped = true;
			s = i;
		}
	}
	
	void missileReset(GameObject obj)
	{
		missileSelected.SetActive(false);
		if(s != -1)
		{
			Globle.allMissiles[s]._isEquiped = false;
		}
		s = -1;
	}
	
	void ConfirmClicked(GameObject obj)
	{
		// resetItems on the parent ReadyRoom runs before this panel hides itself.
		transform.parent.GetComponent<ReadyRoom>().resetItems();
		gameObject.SetActive(false);
	}
}
