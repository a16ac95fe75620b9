/*
 * On Start, spawns one m_enemy at this object's position, tags four scene objects found by name,
 * adds an Enemy component, and gives Move its starting node and a speed of 5.
 */
using UnityEngine;

public class EnemySpawn : MonoBehaviour 
{	
	public Transform m_enemy;

	public PathNode m_startNode;

	protected Transform m_transform;
	
	void Start () 
	{		
		m_transform = transform;
		
		GameObject enemy = (Instantiate( m_enemy, m_transform.position, Quaternion.identity ) as Transform).gameObject;
		GameObject.Find("jm01").tag = "body";
		GameObject.Find("Object01").tag = "wing";
		GameObject.Find("Object02").tag = "empennage";
		GameObject.Find("Object03").tag = "head";
		enemy.AddComponent("Enemy");
		Move m = enemy.GetComponent<Move>();
		m.m_currentNode = m_startNode;
		m.m_speed =5f;
	}
	
	void Update () 
	{
	
	}
}
