/*
 * Animates a five-star rating. First it flashes the Globle.star stars already earned, one after
 * another. Then it lights newly earned stars up to starNum every 0.4 seconds. Above five stars it
 * plays the rank animation, resets the row, raises Globle.lv by one and lights the remainder.
 */
using UnityEngine;

public class StarAct : MonoBehaviour {
	public	int		starNum;
	public	GameObject[]	star;
	public	GameObject	rankSp;
	private	int		mark;
	private	float	lightTime;
	private	float	darkTime;
	private	int	darkNum;
	private	bool	bDown;
	private	bool	bActDown;
	// Use this for initialization
	void Start () {
		mark		=	0;
		darkTime	=	Time.time	+	0.2f;
		lightTime	=	Time.time	+	0.35f;
		darkNum		=	1;
		// With no earned stars the flashing phase is skipped, and lighting starts at star index 0.
		bDown		=	Globle.star	==	0;
		bActDown	=	false;
		star		=	new	GameObject[5];
		for(int	i	=	0;	i	<	5;	i++)
		{
			star[i]	=	GameObject.Find("starSprite"	+	(	i	+	1	));	
		}
		string	lvName	=	string.Empty;
		lvName	=	string.Empty	+	Globle.lv/100+	string.Empty	+	Globle.lv%100/10	+	string.Empty	+	Globle.lv%10;
		for(int	i	=	0;	i	<	Globle.star;	i++	)
		{
			star[i].renderer.material.mainTexture	=	(Texture)Resources.Load("Models/FiveStar/rankMap/five star");	
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(mark	<	Globle.star	&&	bDown	==	false)
		{
			if(Time.time	>=	darkTime)
			{
				star[mark].renderer.material.color	=	new	Color(1.0f,1.0f,1.0f);
				// The first tick only whitens star 0. Each later tick whitens the current star,
				// advances mark and grays the next one, ending the phase when mark reaches
				// Globle.star.
				if(darkNum	==	1)
				{
					darkNum	=	2;
				}
				else
				{
					mark	=	mark	+	1;
					if(mark	<	Globle.star)
					{
						star[mark].renderer.material.color	=	new	Color(0.5f,0.5f,0.5f);
					}
					else
					{
						bDown	=	true;	
					}
				}
				darkTime	=	darkTime	+	0.3f;
			}
			if(Time.time	>=	lightTime	&&	mark	==	0)
			{
				star[0].renderer.material.color	=	new	Color(0.5f,0.5f,0.5f);
				// After graying star 0 at 0.35 seconds, this moves the lighting start past the
				// flashing phase. With Globle.star 2 it becomes 0.8 seconds after Start.
				lightTime	=	lightTime	-	0.15f	+	Globle.star * 0.3f;
			}
		}
		if(Time.time	>=	lightTime	&&	bDown	==	true	&&	bActDown	==	false)
		{
			// Example with starNum 7 and Globle.star 2: stars 2 to 4 light, and mark 5 plays
			// rankSp. Mark 6 dims all five, raises the level and lights star 0. Mark 7 lights star
			// 1, and mark 8 ends the sequence.
			if(starNum	>	5)
			{
				if(mark	<	5)
				{
					star[mark].renderer.material.mainTexture	=	(Texture)Resources.Load("Models/FiveStar/materials/five star");
					star[mark].animation.Play();
					mark	=	mark	+	1;	
				}
				else
				{
					if(mark	==	5)
					{
						rankSp.animation.Play();
						mark	=	mark + 1;
					}
					else
					{
						if(mark	==	6)
						{
							for(int	i	=	0;	i	<	5;	i++)
							{
								star[i].renderer.material.mainTexture	=	(Texture)Resources.Load("Models/FiveStar/materials/five star_b");
								star[i].renderer.material.color			=	new	Color(0.5f,0.5f,0.5f);
							}
							Globle.lv		=	Globle.lv	+	1;
							string	lvName	=	string.Empty;
							lvName	=	string.Empty	+	Globle.lv/100+	string.Empty	+	Globle.lv%100/10	+	string.Empty	+	Globle.lv%10;
							star[mark - 6].renderer.material.mainTexture	=	(Texture)Resources.Load("Models/FiveStar/materials/five star");
							star[mark - 6].animation.Play();
							mark	=	mark	+	1;	
						}
						else
						{
							if(mark	<	starNum	+	1)
							{
								star[mark - 6].renderer.material.mainTexture	=	(Texture)Resources.Load("Models/FiveStar/materials/five star");
								star[mark - 6].animation.Play();
								mark	=	mark	+	1;	
							}
							else
							{
								ActDown();
							}
						}
					}
				}
				lightTime	=	lightTime	+	0.4f;
			}
			else
			{
				if(starNum	>=	0)
				{
					if(starNum	>	Globle.star)
					{
						star[mark].renderer.material.mainTexture	=	(Texture)Resources.Load("Models/FiveStar/materials/five star");
						star[mark].animation.Play();
						lightTime	=	lightTime	+	0.4f;
						if(mark	<	(starNum	-	1))
						{
							mark	=	mark	+	1;	
						}
						else
						{
							ActDown();
						}
					}
				}
			}
		}
	}
	
	void	ActDown()
	{
		bActDown	=	true;	
	}
}
