/*
 * Orbits the camera around the world origin on a sphere of radius r, driven by mouse drags and
 * zoom requests. Each FixedUpdate first adjusts r, then turns the mouse movement since the
 * previous step into target angles. It then eases the current angles toward those targets and
 * finally places and aims the camera. The zoom buttons set one-shot flags that the next
 * FixedUpdate consumes. ImageMouse sets the static imageClicked flag, which gates left-button
 * dragging.
 */
using UnityEngine;

public class CameraRotate : MonoBehaviour {
	
	private Vector3 mousePosition; 
	public Camera camera;
	public Transform lookObjectTr;
	/// <summary>
	/// Orbit radius. It starts at 10 and zoom keeps it within 5 to 30.
	/// </summary>
	public float r;
	private Vector3 camPosition;
	private Vector3 targetAngles;
	private Vector3 targetPosition;
	private Quaternion q;

	public float x;
	public float y;
	public float z;
	public float roll;

	private float camRotateSpeed;
	private float zoomSpeed;
	
	private float mouseSpeedY;
	private float mouseSpeedX;
	private float speedCutOff;
	
	/// <summary>
	/// Target angles in degrees. They are summed from clamped mouse deltas and have no bound.
	/// </summary>
	public float angleXZ;
	public float angleY;
	

	/// <summary>
	/// Eased angles that actually place the camera, so the camera trails the targets smoothly.
	/// </summary>
	private float angleXZ_current;
	private float angleY_current;

	private bool isZoomPlus;
	private bool isZoomMinus;

	/// <summary>
	/// While set, LockMouse is called every step until waitTime (0.5 s) has passed since the last
	/// drag step.
	/// </summary>
	private bool isWaiting;
	private float countTime;
	private float waitTime;
	void Start () {
		waitTime = 0.5f;
		isWaiting = false;

		print("camera script start");
		r = 10f;
		camRotateSpeed = 10f;
		speedCutOff = 5f;
		zoomSpeed = 0.25f;
	}

	void FixedUpdate() {
		
		//Zoom camera by mouse wheel
		if ((Input.GetAxis("Mouse ScrollWheel") > 0 ||isZoomPlus) && r > 5f) {
			// A 0.25 step from 10 lands exactly on 5 after 20 steps, so the r > 5 test stops it
			// there.
			r -= zoomSpeed;
			MouseIteraction.isLocked = true;
		}
		else {
			MouseIteraction.isLocked = false;
		}
		if ((Input.GetAxis("Mouse ScrollWheel") < 0f || isZoomMinus) && r < 30f) {
			r += zoomSpeed;
			MouseIteraction.isLocked = true;
		}
		// The flags are cleared every step, so one button call zooms by exactly one step.
		isZoomMinus = false;
		isZoomPlus = false;
		

		//Rotate camera around gameObject by x,z,y-axis
		//Camera position is calculate by polar coordinate between 'r' and 'angleXZ','angleY'
		
		camPosition = camera.transform.position;
		q = camera.transform.localRotation;
		x = q.x;
		y = q.y;
		z = q.z;
		
		// Roll about the x axis, taken from the quaternion and converted to degrees using 3.14 for
		// pi.
		float sinRollCosPitch = (2f * (q.w * q.x + q.y * q.z));
		float cosRollCosPitch = 1f- 2f * (q.x * q.x + q.y * q.y);
		roll = Mathf.Atan2(sinRollCosPitch,cosRollCosPitch) * 180.0f/3.14f;
		
		if (isWaiting) {
			countTime += Time.deltaTime;

			MouseIteraction.LockMouse();
			if (countTime > waitTime) {
				MouseIteraction.unLockMouse();
				isWaiting = false;
			}
		}
		
		// Because && binds tighter than ||, the right button always drags, but the left button
		// drags only while imageClicked is set.
		if ( Input.GetKey( KeyCode.Mouse1 ) || Input.GetKey( KeyCode.Mouse0 ) && imageClicked) {
			isWaiting = true;
			countTime = 0;
			
			// This is the delta since the previous step, because mousePosition is stored at the
			// end of each step. It is positive when the mouse moves left or down.
			mouseSpeedX = mousePosition.x - Input.mousePosition.x;
			mouseSpeedY = mousePosition.y - Input.mousePosition.y;
			
			// Deltas under one pixel count as zero, so a still mouse adds no drift.
			if (Mathf.Abs(mousePosition.x - Input.mousePosition.x) < 1) {
				mouseSpeedX = 0;
			}
			if (Mathf.Abs(mousePosition.y - Input.mousePosition.y) < 1) {
				mouseSpeedY = 0;
			}
			
			// Caps the change at ±5 degrees per step. For example, 12 becomes 5 and -8 becomes -5.
			if (Mathf.Abs(mouseSpeedX) > speedCutOff) {
				mouseSpeedX = speedCutOff * Mathf.Sign(mouseSpeedX);
			}
			if (Mathf.Abs(mouseSpeedY) > speedCutOff) {
				mouseSpeedY = speedCutOff * Mathf.Sign(mouseSpeedY);
			}


			angleXZ += mouseSpeedX;
			angleY += mouseSpeedY;
			
			targetAngles = camera.transform.eulerAngles + new Vector3(
				mouseSpeedY,
				mouseSpeedX,
				0	
				);
			q = camera.transform.localRotation;
		
		}
		
		// The lerp closes about 5·Δt of the gap each step, and the vertical angle closes 2·Δt.
		// With a 0.02 s fixed step that is 10% and 4%.
		angleXZ_current = Vector3.Lerp(new Vector3(angleXZ_current,0,0), new Vector3(angleXZ,0,0), 5 * Time.deltaTime).x;
		angleY_current = Vector3.Lerp(new Vector3(0,angleY_current,0), new Vector3(0,angleY,0), 2 * Time.deltaTime).y;
		
		// Spherical to Cartesian. For example, r=10 with both angles at 0 gives (10,0,0), and
		// angleY=90 gives (0,10,0).
		x = r * Mathf.Cos(angleXZ_current * 3.14f/180f) * Mathf.Cos(angleY_current * 3.14f/180f);
		z = r * Mathf.Sin(angleXZ_current * 3.14f/180f) * Mathf.Cos(angleY_current * 3.14f/180f);
		y = r * Mathf.Sin(angleY_current * 3.14f/180f);
	
		camera.transform.position = new Vector3(x,y,z);
		
		// A yaw of -angleXZ-90 points the camera's forward back at the origin. For example, at
		// angleXZ=0 the camera sits on +x and looks along -x. A positive angleY pitches it down to
		// match its height.
		camera.transform.rotation = Quaternion.Euler(angleY_current, -angleXZ_current - 90f,0);
		//Store last position of the mouse
		mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		
	}
	

	/// <summary>
	/// Static so that ImageMouse can set it without holding a reference.
	/// </summary>
	public static bool imageClicked = false;

	/// <summary>
	/// Meant for UI buttons. The request takes effect in the next FixedUpdate, which also respects
	/// the 5 to 30 limits.
	/// </summary>
	public void zoomPlus() {
		isZoomPlus = true;
	}
	public void zoomMinus() {
		isZoomMinus = true;
	}

}
