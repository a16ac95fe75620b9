/*
 * Sets up one plane slot: id "0" shows the empty frame and any other id shows sprite Plane{id}. A
 * nonzero type sets the type badge, and the new badge is hidden for old planes.
 */
using UnityEngine;

public class PlaneCell : MonoBehaviour {

    public UISprite _newIcon;
    public UISprite _typeIcon;
    
    public void initCell(string _id,int _type,bool _new)
    {
        string _spriteName = string.Empty;
        if(_id == "0")
            _spriteName = string.Format("Frame_Empty");
        else
            _spriteName = string.Format("Plane{0}",_id);
        
        base.GetComponent<UISprite>().spriteName = _spriteName;
        
        if(_type == 0)
        {
            _typeIcon.gameObject.SetActive(false);
        }
        else
        {
            _typeIcon.spriteName = "plane"+_type;
        }
        
        // This method only ever hides icons and never reactivates them.
        if(!_new)
        {
            _newIcon.gameObject.SetActive(false);
        }
    }
}
