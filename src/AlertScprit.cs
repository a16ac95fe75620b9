/*
 * Pops up an alert panel. Start finds the child sprite named Board and shrinks it to zero, then
 * each Update grows it back to full size. setTitle writes text into child labels named Title.
 */
using UnityEngine;

public class AlertScprit : MonoBehaviour {
private UISprite _board;
private float s = 0;
	
	
	public void Start () {
	
		UISprite[] sprites= GetComponentsInChildren<UISprite>();
		
		
		
		for(int i=0; i<sprites.Length; i++)
		{
			
			if(sprites[i].name == "Board")
			{
				_board = sprites[i];
			
			}
		
		}
		
		
		_board.transform.localScale = new Vector3(0,0,1);
	
	}
	
	
	public void setTitle(string titleText)
	{
	 
		 UILabel[] labels= GetComponentsInChildren<UILabel>();
		  
		  for(int i=0; i<labels.Length; i++)
		  {
			
			  if(labels[i].name == "Title")
			  {
			   labels[i].text = titleText;
			
			  }
		
		  }
	}
	
	
	private void conFirmClicked()
	{
		Destroy(transform.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(s<1)
		{
			// Steps of 0.1 per frame bring the board to full scale in about ten frames.
			s+=0.1f;
		
			_board.transform.localScale = new Vector3(s,s,1);
		}
		
		
	}
}
