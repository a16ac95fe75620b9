/*
 * Cycles a child UISprite through frames Arrow0001 to Arrow0007, advancing at most once per 0.1
 * seconds, then wrapping.
 */
using UnityEngine;

public class ArrowAnim : MonoBehaviour 
{
    float next;
    int i = 1;
    float rate = 0.1f;
	void Update () 
    {
        if (i < 8)
        {
            if (Time.time > next)
            {
                next = Time.time + rate;
                this.GetComponentInChildren<UISprite>().spriteName = "Arrow000"+i;
                ++i;
            }
        }else {i = 1;}
	}
}
