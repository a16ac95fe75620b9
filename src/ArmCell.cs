/*
 * Sets up one weapon slot sprite from an id, a type and a new-flag.
 */
using UnityEngine;

public class ArmCell : MonoBehaviour {

    public UISprite _newIcon;
    public UISprite _typeIcon;

public void initCell( string _id , int _type, bool _new)
{
    string _imgName = string.Empty;
        
    // Id "0" shows Frame_Empty; any other id, such as "3", picks sprite Weapon3.
    if( _id == "0")
    {
        _imgName = string.Format("Frame_Empty");
    }
    else
    {
       _imgName = string.Format("Weapon{0}", _id) ;
    }

   GetComponent<UISprite>().spriteName  = _imgName;
    
    if( _type == 0)
        _typeIcon.gameObject.SetActive(false);
    else 
        _typeIcon.spriteName = "gun" + _type;

    if( ! _new ) {
        _newIcon.gameObject.SetActive(false);
    }
}

}
