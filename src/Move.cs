/*
 * Moves an object in x and y along a chain of PathNode objects. It waits waitTime seconds at each
 * node, heads on, and destroys itself after the last node. Enemies also tumble randomly while
 * being pulled upright.
 */
using UnityEngine;

public class Move : MonoBehaviour {
	public	PathNode	m_currentNode;
	public	float		m_speed	=30;
	public	float		waitTime	=	5f;
	public		float		moveTime;
	
	private		Transform	myTransform;
	
	Vector3			positionTarget  =Vector3.zero;
	Quaternion		mainRot			=	Quaternion.identity;
	
	public	Vector3		PositionTarget	=Vector3.zero;
	public	float		DampingTarget	=	10.0f;
	
	public	float		RotationSpeed	=	50.0f;
	private	Vector3		RotationAxis_;
	
	public	bool		isEnemy;
	private	Vector3		gravity;
	// Use this for initialization
	void Start () {
		positionTarget		=	this.transform.position;
		// The first node's z is pushed to 100000, and later nodes get 80 on arrival. MoveTo keeps
		// the object's own z, so only PositionTarget sees these values.
		m_currentNode.transform.position	=	new	Vector3(m_currentNode.transform.position.x, m_currentNode.transform.position.y, 100000);
		PositionTarget		=	m_currentNode.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		MoveTo();
		RotateTo();
	}
	
	public	void	RotateTo()
	{
		if(isEnemy	==	true)
		{
			Vector3		dir	=	PositionTarget	-	transform.position;
			RotationAxis_.x=	Random.Range(-100,100);
			RotationAxis_.y=	Random.Range(-100,100);
			RotationAxis_.z=	Random.Range(-100,100);
			RotationAxis_.Normalize();
			gameObject.transform.rotation *= Quaternion.AngleAxis(40*Time.deltaTime,RotationAxis_);
	   		Quaternion q =Quaternion.FromToRotation(gameObject.transform.up,Vector3.up);
	    	q = Quaternion.Slerp(Quaternion.identity,q,Time.deltaTime*0.5f);
	    	gameObject.transform.rotation *= q;
		}
	}
	
	public	void	MoveTo()
	{
		if(Time.time	>	moveTime)
		{
			Vector3		pos		=		transform.position;
			Vector3		targPos	=		new	Vector3(m_currentNode.transform.position.x, m_currentNode.transform.position.y, pos.z);
			
			float		dist	=		Vector3.Distance(pos, targPos);
			// Arrival means within 1 unit in x and y. moveTime then blocks movement until
			// Time.time passes it, which creates the wait at each node.
			if(dist	<	1.0f)
			{
				Debug.Log("dist");
				Debug.Log(Time.time);
				Debug.Log(moveTime);
				moveTime	=	Time.time	+	waitTime;
				if(m_currentNode.m_next	==	null)
				{
					Destroy(	gameObject);
				}
				else
				{
					Debug.Log("next");
					m_currentNode	=	m_currentNode.m_next;
					
					m_currentNode.transform.position	=	new Vector3(m_currentNode.transform.position.x, m_currentNode.transform.position.y, 80.0f);
					PositionTarget		=	m_currentNode.transform.position;
				}
			}
			// Exponential easing: with m_speed 30 at 60 frames per second the factor is 1/60*30/3,
			// about 0.17, so each frame closes about a sixth of the gap.
			transform.position		=	new Vector3(
													Mathf.Lerp(pos.x, targPos.x, Time.deltaTime*m_speed/3),
													Mathf.Lerp(pos.y, targPos.y, Time.deltaTime*m_speed/3),
													pos.z);
		}
	}
}
