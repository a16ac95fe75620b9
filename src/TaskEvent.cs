/*
 * Holds twelve fixed tasks and picks one at random with getTaskInfo. When taskMath receives that
 * task's index, it copies the task's gold and experience awards into the public fields.
 */
using UnityEngine;

/// <summary>
/// One task entry: the text to show, plus the gold and experience it pays.
/// </summary>
public	class	taskData	{
	public	string	description;
	public	int		goldAward;
	public	int		expAward;
}

public class TaskEvent : MonoBehaviour {
	public	string	taskDescription;
	public	int		taskGoldAward;
	public	int		taskExpAward;
	private	taskData[]	taskList;
	private	int		taskMark;

	// Use this for initialization
	void Start () {
		taskGoldAward	=	0;
		taskExpAward	=	0;
		// Entries come in four groups of three. Each group pays 30, 50 and 100 gold, with 1
		// experience only on its third entry.
		taskList		=	new	taskData[12];
		taskList[0]		=	new	taskData();
		taskList[0].goldAward	=	30;
		taskList[0].expAward	=	0;
		taskList[0].description	=	"枪支打出30%伤害";
		taskList[1]		=	new	taskData();
		taskList[1].goldAward	=	50;
		taskList[1].expAward	=	0;
		taskList[1].description	=	"枪支打出60%伤害";
		taskList[2]		=	new	taskData();
		taskList[2].goldAward	=	100;
		taskList[2].expAward	=	1;
		taskList[2].description	=	"枪支打出90%伤害";
		taskList[3]		=	new	taskData();
		taskList[3].goldAward	=	30;
		taskList[3].expAward	=	0;
		taskList[3].description	=	"导弹打出30%伤害";
		taskList[4]		=	new	taskData();
		taskList[4].goldAward	=	50;
		taskList[4].expAward	=	0;
		taskList[4].description	=	"导弹打出60%伤害";
		taskList[5]		=	new	taskData();
		taskList[5].goldAward	=	100;
		taskList[5].expAward	=	1;
		taskList[5].description	=	"导弹打出90%伤害";
		taskList[6]		=	new	taskData();
		taskList[6].goldAward	=	30;
		taskList[6].expAward	=	0;
		taskList[6].description	=	"子弹打出暴击伤害8次";
		taskList[7]		=	new	taskData();
		taskList[7].goldAward	=	50;
		taskList[7].expAward	=	0;
		taskList[7].description	=	"子弹打出暴击伤害15次";
		taskList[8]		=	new	taskData();
		taskList[8].goldAward	=	100;
		taskList[8].expAward	=	1;
		taskList[8].description	=	"子弹打出暴击伤害30次";
		taskList[9]		=	new	taskData();
		taskList[9].goldAward	=	30;
		taskList[9].expAward	=	0;
		taskList[9].description	=	"导弹命中敌机尾翼";
		taskList[10]	=	new	taskData();
		taskList[10].goldAward	=	50;
		taskList[10].expAward	=	0;
		taskList[10].description=	"导弹命中敌机机身";
		taskList[11]	=	new	taskData();
		taskList[11].goldAward	=	100;
		taskList[11].expAward	=	1;
		taskList[11].description=	"导弹命中敌机机头";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public	void	getTaskInfo()
	{
		// The integer overload excludes the upper bound, so taskMark is 0 to 11, which is a valid
		// index.
		taskMark		=	Random.Range(0, 12);
		taskDescription	=	taskList[taskMark].description;
	}
	
	public	bool	taskMath(int mark)
	{
		if(mark	==	taskMark)
		{
			// 20 lies outside 0 to 11, so no later mark can match until getTaskInfo picks again.
			// On a miss, the award fields keep their previous values.
			taskMark		=	20;
			taskGoldAward	=	taskList[mark].goldAward;
			taskExpAward	=	taskList[mark].expAward;
			return	true;
		}
		return	false;
	}
}
