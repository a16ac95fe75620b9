using UnityEngine;

public class PathNode : MonoBehaviour {
	public	PathNode	m_parent;
	public	PathNode	m_next;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Clears the old next's back link before relinking. node must not be null.
	/// </summary>
	public	void	SetNext(PathNode	node)
	{
		if(m_next	!=	null)
		{
			m_next.m_parent	=	null;
		}
		m_next			=	node;
		node.m_parent	=	this;
	}
	
	void	OnDrawGizmos()
	{
	}
}
