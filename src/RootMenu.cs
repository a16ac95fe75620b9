/*
 * Keeps a row of scene buttons in which the button for the current page is disabled. Awake finds
 * that button by matching button names against currentScene. Each click handler re-enables the
 * previous button, disables the one named for its target and loads that scene. mailClicked instead
 * opens a mail panel over the menu and passes it the previously active button and the Mail button.
 */
using UnityEngine;

public class RootMenu : MonoBehaviour 
{

    public GameObject mailPre;
    public string currentScene;

    public UIButton _lastClicked;
    public UIButton beforeMailClicked;
    private UIButton[] _allbuttons;
    // Use this for initialization
    void Awake()
    {
        // GetComponentsInChildren skips inactive children, so only buttons active at Awake can be
        // found by name later.
        _allbuttons = GetComponentsInChildren<UIButton>();

        if (_allbuttons == null)
        {
            Debug.Log("cant get buttons");
            return;
        }
        // If no button is named currentScene, _lastClicked keeps its serialized value; with
        // duplicate names the last match wins.
        for (int i = 0; i < _allbuttons.Length; i++)
        {
            if (_allbuttons[i].name == currentScene)
            {
                _lastClicked = _allbuttons[i];
            }
        }
        _lastClicked.isEnabled = false;
    }

    void armsClicked()
    {
        _lastClicked.isEnabled = true;
        for (int i = 0; i < _allbuttons.Length; i++)
        {
            if (_allbuttons[i].name == "Arms")
            {
                _lastClicked = _allbuttons[i];
            }
        }
        _lastClicked.isEnabled = false;
        Application.LoadLevel("ArmsShop");
    }

    void inviteClicked()
    {
        _lastClicked.isEnabled = true;
        for (int i = 0; i < _allbuttons.Length; i++)
        {
            if (_allbuttons[i].name == "Invite")
            {
                _lastClicked = _allbuttons[i];
            }
        }
        _lastClicked.isEnabled = false;
        Application.LoadLevel("Invite");
    }

    public void mailClicked()
    {  
        // The page button is handed to the mail panel, while _lastClicked itself is not changed,
        // so the next scene click re-enables it again.
        beforeMailClicked = _lastClicked;
        _lastClicked.isEnabled = true;
        // j starts at 0, so if no button is named Mail, the first button is disabled instead.
        int j = 0;
        for (int i = 0; i < _allbuttons.Length; i++)
        {
            if (_allbuttons[i].name == "Mail")
            {
                j = i;
            }
        }
        _allbuttons[j].isEnabled = false;

        GameObject obj = Instantiate(mailPre) as GameObject;

        // The panel is placed beside this menu under the same parent, at the parent's origin and
        // unit scale.
        obj.transform.parent = transform.parent;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.transform.localScale = new Vector3(1, 1, 1);

        obj.GetComponent<MailBtn>().initMail(beforeMailClicked, _allbuttons[j]);
    }

    void mainClicked()
    {
       
        _lastClicked.isEnabled = true;
        for (int i = 0; i < _allbuttons.Length; i++)
        {
            if (_allbuttons[i].name == "Main")
            {
                _lastClicked = _allbuttons[i];
            }
        }
        _lastClicked.isEnabled = false;
        Application.LoadLevel("IndexScene");
    }

    void planeClicked()
    {
        _lastClicked.isEnabled = true;
        for (int i = 0; i < _allbuttons.Length; i++)
        {
            if (_allbuttons[i].name == "Plane")
            {
                _lastClicked = _allbuttons[i];
            }
        }
        _lastClicked.isEnabled = false;
        Application.LoadLevel("PlaneShop");
    }

    void shopClicked()
    {
        _lastClicked.isEnabled = true;
        for (int i = 0; i < _allbuttons.Length; i++)
        {
            if (_allbuttons[i].name == "Shop")
            {
                _lastClicked = _allbuttons[i];
            }
        }
        _lastClicked.isEnabled = false;
        Application.LoadLevel("Store");
    }
}
