/*
 * Holds static atlas references that any script can read; none are assigned here.
 */
using UnityEngine;

public class ResourceLoad  {

    public static  UIAtlas UI_A;
    public static  UIAtlas UI_B;
    public static  UIAtlas UI_C;
    public static  UIAtlas planeAndGun;
    public static  UIAtlas ranks;
    
}
