/*
 * Builds three placeholder mail rows from _mailCellObj under this object, stacked by cellHeight
 * and labeled title00–title02 with counts x1–x3.
 */
using UnityEngine;

public class CreateMail : MonoBehaviour {

	public GameObject _mailCellObj;

	public int cellHeight = 0;
	
	// Use this for initialization
	void Start () {
		for(int i = 0 ; i<3 ; i ++)
		{
			GameObject obj = Instantiate(_mailCellObj) as GameObject;
			obj.name = string.Format("cell{0}",i);
			obj.transform.parent = transform;
			obj.transform.localScale = new Vector3(1,1,1);
			// The world y is (140 - cellHeight*i) computed in integers, then divided by 360f. With
			// cellHeight 100, row 1 lands at 40/360 ≈ 0.11.
			obj.transform.position = new Vector3(0,(140-(cellHeight*i))/360f,0);
			
			UILabel[] lbls = obj.GetComponentsInChildren<UILabel>();
			for(int j = 0 ; j < lbls.Length ; j ++)
			{
				if(lbls[j].name == "MailTitle")
				{
					lbls[j].text = string.Format("title0{0}",i);
				}else if(lbls[j].name == "Count")
				{
					lbls[j].text = string.Format("x{0}",i+1);
				}
			}
		}
	}
}
