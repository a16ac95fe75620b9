/*
 * A popup button calls the Android activity's call method with an empty string when on a phone,
 * and destroys its own object when closed.
 */
using UnityEngine;

public class phoneObjBtn : MonoBehaviour {
	void Start () {}

	void Update () {}

	void callBack(){

		if (Globle.isPhone) 
		{
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
				{
					jo.Call ("call", string.Empty);
				}
			}
		}

	}

	void closeCallBack(){

		// Destroys this object, together with its children, at the end of the frame.
		Destroy (gameObject);
		
	}

}
