using UnityEngine;

/// <summary>
/// Turns the body with Mouse X, or pitches the camera with Mouse Y, inverted when InvertAxis.
/// OptionsManager pushes InvertAxis and SensitivityAmt and sets once; the next Update takes them up.
/// </summary>
public class MouseLook : MonoBehaviour {
	
	public enum RotationAxes { MouseX, MouseY }
	public RotationAxes axes = RotationAxes.MouseX;
	
	// Degrees per second for a full axis at SensitivityAmt 1.
	public float sensitivityX = 180f;
	public float sensitivityY = 180f;
	
	public float minimumY = -60f;
	public float maximumY = 60f;
	
	public bool InvertAxis;
	public float SensitivityAmt = 1f;
	public bool once = true;
	
	private float speedX;
	private float speedY;
	private float rotationY;
	
	// Update is called once per frame
	void Update ()
	{
		if(once)
		{
			speedX = sensitivityX * SensitivityAmt;
			speedY = sensitivityY * SensitivityAmt;
			if(InvertAxis)
			{
				speedY = -speedY;
			}
			once = false;
		}
		
		// Scaled time, so looking stops while the game is paused.
		if(axes == RotationAxes.MouseX)
		{
			transform.Rotate(0, Input.GetAxis("Mouse X") * speedX * Time.deltaTime, 0);
		}
		else
		{
			rotationY += Input.GetAxis("Mouse Y") * speedY * Time.deltaTime;
			rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
			transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
		}
	}
}
