using UnityEngine;

public class anisprite : MonoBehaviour 
{
	public 	float	myTime	;	// 计时
	
	public	int	columnSize	;	// 图片集中的帧列数
	public	int	rowSize		;	// 图片集中的帧行数

	
	public	int	colFrameStart;  //从图片集中的哪一列开始播放
	public	int	rowFrameStart;	//从图片集中的哪一行开始播放
	
	public	int	totalFrames	;	//总共播放多少帧（从起始帧开始）
	
	public	int	framesPerSecond;//每秒播放多少帧
	
	public	float	totalTime;	//总共播放多少时间
	
	public	bool	isplay		=	true;		//是否播放

	private	float	startTime;
	
	// Use this for initialization
	void Start () 
	{
		startTime	=	Time.time;
	}
	
	/// <summary>
	/// Shows one frame of a columnSize x rowSize sheet via texture scale and offset. Returns false
	/// once myTime passes a nonzero totalTime.
	/// </summary>
	private bool aniSprite() //播放序列帧做动画
	{
		isplay		=	true;
		
		myTime		+=	Time.deltaTime;
		// A totalTime of 0 plays forever.
		if (totalTime != 0 && myTime > totalTime)
		{
			myTime	=	0;
			isplay	=	false;	//time up
			return isplay;
		}
		
		int	index = (int)((Time.time - startTime) * framesPerSecond);
		// A totalFrames of 0 throws DivideByZeroException.
		index	%= totalFrames; //total frames
		
		Vector2	size = new Vector2(1.0f/columnSize, 1.0f/rowSize);//compute frame size
		
		// Example: 4 columns, 2 rows, index 5 gives cc 1, rc 1, size (0.25, 0.5) and offset (0.25,
		// 0).
		int	cc	=	index	%	columnSize;
		int	rc	=	index	/	columnSize;
		
		//compute frame offset
	    Vector2 offset = new Vector2((cc + colFrameStart) * size.x, 
	    							1.0f - size.y -	(rc + rowFrameStart) * size.y);//origin is left bottom
		
		renderer.material.mainTextureScale	=	size;
		renderer.material.mainTextureOffset	=	offset;
		
		return isplay;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isplay)
		{
			aniSprite();
		}
		else
		{
			// Once stopped, it also hides itself on reactivation unless isplay is set true from
			// outside.
			gameObject.SetActive(false);
		}
	}
}
