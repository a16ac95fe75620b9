/*
 * Handles clicks from an options panel by switching on the clicked object's tag string. Button
 * tags quit the application, or notify RootMenu and close the panel. Toggle tags flip flags on
 * Globle, start or stop music, swap landscape orientation or switch the quality level. The panel
 * closes by destroying its own GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class OptionBtn : MonoBehaviour
{
    
    static Dictionary<string, int> screenHeight;
    
    static Dictionary<string, int> screenWidth;
    
    void Awake()
    {
        UIToggle[] toggles = GetComponentsInChildren<UIToggle>();
    }
    
    void ButtonClick(GameObject obj)
    {
        string _tag = obj.tag;
        // The tag is the only key, so each button needs one of these tag strings; any other tag
        // does nothing.
        switch (_tag) {
        case "9":
            Application.Quit();
            break;
        case "10":
            break;
        case "11":
            // A GameObject named RootMenu must exist, or Find returns null and this line throws
            // before the panel is destroyed.
            GameObject.Find("RootMenu").GetComponent<RootMenu>().mailClicked();
            Destroy(this.transform.gameObject);
            break;
            
        }
    }
    
    void ToggleClick(GameObject obj)
    {
        UIToggle toggle = obj.GetComponent<UIToggle>();
        string _tag = obj.tag;
        switch (_tag) {
        case "1":
            // The flag and the music stay in step: clearing it stops the AudioSource on the object
            // tagged audioCamera, and setting it plays it.
            if (Globle.set_a) {
                Globle.set_a = false;
                GameObject.FindWithTag("audioCamera").GetComponent<AudioSource>().Stop();
            } else {
                Globle.set_a = true;
                GameObject.FindWithTag("audioCamera").GetComponent<AudioSource>().Play();
            }
            break;
        case "2":
            if (Globle.set_b) {
                Globle.set_b = false;
            } else {
                Globle.set_b = true;
            }
            break;
        case "3":
            if (Globle.set_c) {
                Globle.set_c = false;
            } else {
                Globle.set_c = true;    
            }
            break;
        case "4":
            if (Globle.set_d) {
                Globle.set_d = false;   
            } else {
                Globle.set_d = true;    
            }
            break;
        case "5":
            // Swaps to the opposite landscape side from how the device is held; portrait, face-up
            // or unknown orientations leave the screen unchanged.
            if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft) {
                Screen.orientation = ScreenOrientation.LandscapeRight;
            } else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight) {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }
            break;
        case "6":
            break;
        case "7":
            if (Globle.set_g) {
                Globle.set_g = false;
            } else {
                Globle.set_g = true;
            }
            break;
        case "8":
            if (Globle.set_h) {
                Globle.set_h = false;
            } else {
                Globle.set_h = true;
            }
            
            // The quality switch does not read set_h: any level above 0 drops to 0, and level 0
            // jumps to 3. For example, 2 goes to 0, and the next click goes to 3. The true
            // argument also applies expensive changes.
            int MyLevel = QualitySettings.GetQualityLevel ();
            if (MyLevel > 0) {
                QualitySettings.SetQualityLevel (0, true);
            } else {
                QualitySettings.SetQualityLevel (3, true);
            }
            break;
        }
        
    }
    
    /// <summary>
    /// Destroys the whole panel object, not just this component.
    /// </summary>
    void CloseClicked()
    {
        Destroy(this.transform.gameObject);
    }
}
