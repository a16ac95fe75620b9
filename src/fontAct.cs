/*
 * Fades a label from opaque to invisible over one second, shrinking its font to 40 times the alpha
 * unless it starts at 70 or more.
 */
using UnityEngine;

public class fontAct : MonoBehaviour {

    public UILabel label;
    private float _alpha;

    void Start () {
        _alpha = 1.0f;
    }
	
	// Update is called once per frame
    void Update()
    {
        _alpha-= Time.deltaTime;
        if (_alpha < 0)
        {
            _alpha = 0;
        }
        label.alpha = _alpha;
        if (label.fontSize < 70)
        {
            label.fontSize = Mathf.FloorToInt(40 * _alpha);
        }
    }
}
