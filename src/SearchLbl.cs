/*
 * Animates the label by cycling through four strings with zero to three dots, advancing one every
 * 0.2 seconds.
 */
using UnityEngine;

public class SearchLbl : MonoBehaviour {

	string[] lblText;
    int i = 0;
    private float next;
    private float rate = 0.2f;    
    
	// Use this for initialization
	void Start ()
    {
        lblText = new string[]{"正在匹配对手", "正在匹配对手.",
		 						"正在匹配对手..", "正在匹配对手..."};
	}
	
	// Update is called once per frame
	void Update () 
    {
       // After the fourth string, one frame resets i to 0, and the next due frame starts again
       // from the first string.
       if (i < 4)
       {
           if (Time.time > next)
           {
               next = Time.time + rate;
               GetComponent<UILabel>().text = lblText[i];
               i++;
           }
       }
       else
       {
           i = 0;
       }
	}
}
