/*
 * Lookup tables that give the local position and scale of the gun model chosen by mark, which runs
 * from 1 to 9.
 */
using UnityEngine;

public class GunTransform : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public	Vector3	getGunPosition(int	mark)
	{
		// A mark outside 1 to 9 matches none of the tests and returns the zero vector. The tests
		// exclude each other, so at most one assignment happens.
		Vector3	gun	=	new Vector3(0.0f, 0.0f ,0.0f);
		if(mark	==	1)
		{
			gun		=	new Vector3(0.0f, -1.2f, 4.0f);
		}
		if(mark	==	2)
		{
			gun		=	new Vector3(-0.75f, -1.5f, 5.54f);
		}
		if(mark	==	3)
		{
			gun		=	new Vector3(-0.17f, -1.84f, 2.46f);
		}
		if(mark	==	4)
		{
			gun		=	new Vector3(0.0f, -1.85f, 1.56f);
		}
		if(mark	==	5)
		{
			gun		=	new Vector3(-5.96f, -2.64f, 3.19f);
		}
		if(mark	==	6)
		{
			gun		=	new Vector3(-0.46f, -2.76f, 3.88f);
		}
		if(mark	==	7)
		{
			gun		=	new Vector3(-0.09f, -1.89f, 2.91f);
		}
		if(mark	==	8)
		{
			gun		=	new Vector3(-0.88f, -2.56f, 7.37f);
		}
		if(mark	==	9)
		{
			gun		=	new Vector3(0.26f, -3.82f, 5.66f);
		}
		return	gun;
	}
	
	public	Vector3	getGunScale(int		mark)
	{
		// As with positions, an unknown mark yields a zero scale, which collapses the model if it
		// is applied. For example, mark 3 or 5 gives a uniform scale of 4.
		Vector3	gun	=	new Vector3(0.0f, 0.0f ,0.0f);
		if(mark	==	1)
		{
			gun		=	new Vector3(3.0f, 2.0f, 2.0f);
		}
		if(mark	==	2)
		{
			gun		=	new Vector3(1.75f, 2.0f, 2.0f);
		}
		if(mark	==	3)
		{
			gun		=	new Vector3(4.0f, 4.0f, 4.0f);
		}
		if(mark	==	4)
		{
			gun		=	new Vector3(4.0f,3.0f, 3.0f);
		}
		if(mark	==	5)
		{
			gun		=	new Vector3(4.0f, 4.0f, 4.0f);
		}
		if(mark	==	6)
		{
			gun		=	new Vector3(3.0f, 3.0f, 3.0f);
		}
		if(mark	==	7)
		{
			gun		=	new Vector3(3.0f, 3.0f, 3.0f);
		}
		if(mark	==	8)
		{
			gun		=	new Vector3(1.7f, 1.7f, 1.7f);
		}
		if(mark	==	9)
		{
			gun		=	new Vector3(1.5f, 1.5f, 1.5f);
		}
		return	gun;
	}
}
