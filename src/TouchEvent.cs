using UnityEngine;

/// <summary>
/// Spins the object about world up; the sign of y keeps the idle spin going in the last drag
/// direction.
/// </summary>
public class TouchEvent : MonoBehaviour {

	public float _y;

	private float y;
	public float speed;

	public float x_min;
	public float x_max;
	public float y_min;
	public float y_max;
	// Use this for initialization
	void Start () {
		// y must not be 0, since Mathf.Abs(y) / y would divide by zero; each branch bumps 0 to 1.
		y = 1;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0) {

			if (Input.GetTouch (0).phase == TouchPhase.Moved) {
				// Touches outside the x/y box keep the automatic spin at speed _y.
				if (Input.GetTouch (0).position.x < x_min || Input.GetTouch (0).position.x > x_max
				    || Input.GetTouch (0).position.y < y_min || Input.GetTouch (0).position.y > y_max) {
					if (y == 0) {
						y++;
					}
					this.transform.Rotate (Vector3.up * (Mathf.Abs (y) / y) * _y * Time.deltaTime, Space.World);				
				} else {
					// Inside the box, the drag speed is Mouse X times speed, inverted, and y keeps
					// its sign for the idle spin; for example Mouse X 0.5 with speed 100 gives y =
					// -50.
					y = Input.GetAxis ("Mouse X") * speed * -1;
					this.transform.Rotate (Vector3.up * y * Time.deltaTime, Space.World);	
				}
			} else {
				if (y == 0) {
					y++;
				}
				// While the touch is not moving, the spin keeps the sign of y.
				this.transform.Rotate (Vector3.up * (Mathf.Abs (y) / y) * _y * Time.deltaTime, Space.World);
			}
		} 
		else {
			if (y == 0) {
				y++;
			}
			this.transform.Rotate (Vector3.up * (Mathf.Abs(y) / y) * _y * Time.deltaTime, Space.World);
		}
	}
}
