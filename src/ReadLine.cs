/*
 * Reads a list of 2D points from an XML file under the data folder at start, turns each into a
 * Vector3 with z set to zero, then builds one GameObject with a PathNode per point. The nodes are
 * linked in a closed loop, and node "0" becomes the current node of this object's Move and of its
 * enemy's Move. Load must run before drawPoint, which reads linePoints and pointCount.
 */
using	UnityEngine;
using	System.IO;
using	System.Xml.Serialization;
using	System.Xml;
using	System.Text;

public	class	PositonData
{
	public	float	PosX;
	public	float	PosY;
}
public class	UserData
{
	public	PositonData[]	_iUser;
	
	void	_UserData()
	{
	}
}
public	class	ReadLine	:	MonoBehaviour
{
	public	string	_FileName="PositionData";
	private	string	_FileLocation;
	string	_data;
	Vector3[]	linePoints;
	int		pointCount;
	int		i;
	UserData	myData	=	new	UserData();
	// Use this for initialization
	void Start()
	{
		_FileLocation = Application.dataPath; 
		Load();
		drawPoint();
	}
	
	void	Load()
	{
		Debug.Log(_FileLocation+"/"+_FileName+".xml");
		// With the default name, this opens dataPath + "/PositionData.xml"; a missing file throws
		// here.
		StreamReader	r	=	File.OpenText(_FileLocation+"/"+_FileName+".xml");
		string	_info	=	r.ReadToEnd();
		r.Close();
		Debug.Log(_info);
		_data	=	_info;
		myData	=	(UserData)DeserializeObject(_data);
		// _iUser must be present in the XML, or this line throws.
		pointCount			=	myData._iUser.Length;
		linePoints		=	new	Vector3[pointCount];
		for(i	=	0;	i	<	myData._iUser.Length;	i++)
		{
			linePoints[i].x	=	myData._iUser[i].PosX;
			linePoints[i].y	=	myData._iUser[i].PosY;
			linePoints[i].z	=	0;
		}
	}
	
	void	drawPoint()
	{
		for(i	=	0;	i	<	pointCount;	i++)
		{
			GameObject	go	=	new	GameObject();
			go.AddComponent("PathNode");
			// Names are the index as text ("0", "1", …), which the lookups below depend on.
			go.name				=	i	+	string.Empty;
			go.transform.position=	new	Vector3(linePoints[i].x,linePoints[i].y,0);
		}
		for(i	=	0;	i	<	pointCount;	i++)
		{
			GameObject	go	=	GameObject.Find(string.Empty	+	i);
			PathNode pn 	= 	go.GetComponent<PathNode>();
			pn.m_parent		=	go.GetComponent<PathNode>();
			// The last node wraps to the first; with three points the chain is 0→1, 1→2, 2→0.
			if(i	==	pointCount	-	1)
			{
				pn.m_next	=	GameObject.Find("0").GetComponent<PathNode>();
			}
			else
			{
				pn.m_next	=	GameObject.Find(string.Empty	+	(i+1)).GetComponent<PathNode>();
			}
		}
		Move	mv	=	gameObject.GetComponent<Move>();
		// This needs a sensor component whose enemy has a Move.
		Move	enemyMove	=	gameObject.GetComponent<sensor>().enemy.GetComponent<Move>();
		mv.m_currentNode	=	GameObject.Find("0").GetComponent<PathNode>();
		enemyMove.m_currentNode	=	GameObject.Find("0").GetComponent<PathNode>();
	}
	
	private	object	DeserializeObject(string	pXmlizedString)
	{
		XmlSerializer	xs	=	new	XmlSerializer(typeof(UserData));
		// The XML text is encoded to UTF-8 bytes so the serializer can read it as a stream.
		MemoryStream	memoryStream	=	new	MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		XmlTextWriter	xmlTextWriter	=	new	XmlTextWriter(memoryStream, Encoding.UTF8);
		return	xs.Deserialize(memoryStream);
	}
	
	private	byte[]	StringToUTF8ByteArray(string	pXmlString)
	{
		UTF8Encoding	encoding	=	new	UTF8Encoding();
		byte[]		byteArray	=	encoding.GetBytes(pXmlString);
		return	byteArray;
	}

	// Update is called once per frame
	void Update () {
	}
}
