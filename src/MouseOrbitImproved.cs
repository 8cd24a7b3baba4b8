/*
 * Orbits the camera around a target. It turns slowly on its own, a one-finger drag turns it by
 * hand, and a two-finger pinch changes its distance. Any touch pauses the automatic turn for delay
 * seconds. Each frame the pitch is clamped, then the camera is placed distance units from the
 * target and faces it.
 */
using UnityEngine;

public class MouseOrbitImproved : MonoBehaviour {

	public Transform target;
	public float pinchSpeed;
	private float lastDist;
	private float curDist;
	public int yStart;
	
	public float distance = 1.5f;
	public int cameraSpeed = 5;

	public float xSpeed = 175.0f;
	public float ySpeed = 75.0f;

	public int yMinLimit = 10;
	public int yMaxLimit = 80;
	
	public float minDistance = .5f;
	public float maxDistance = 1.5f;

	private float x;
	private float y;
	
	private Touch touch;

	private bool isManualRotate;

	private float startTime;
	
	private float endTime;
	
	private float delay = 5f;
	
	private Transform myTransform;

	void Awake () {

		myTransform = transform;
	}
	
	void Start () {

		// The starting yaw and pitch come from the camera's current rotation, so it begins where
		// it was placed.
		var angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		
		// Make the rigid body not change rotation
		if (rigidbody)
			rigidbody.freezeRotation = true;
	}
	
	void Update () 
	{
			
		if (target && camera) 
		{

			if (!isManualRotate) {
			
				// The step is fixed per frame, so with xSpeed 175 the yaw grows 0.35 degrees every
				// frame.
				x += xSpeed * 0.002f;

			}

			else {

				// startTime counts on from the touch time, so the automatic turn resumes about
				// delay seconds after the last touch.
				startTime += Time.deltaTime;

				if (startTime > endTime) {

					isManualRotate = false;
					
				}
			}
		
		
			
			if (Input.touchCount == 1) {
				
				if (Input.GetTouch(0).phase == TouchPhase.Moved){
					
					touch = Input.GetTouch(0);
					
					// With the default speeds, one pixel of drag turns 3.5 degrees of yaw and 1.5
					// of pitch; dragging up lowers the pitch.
					x += touch.deltaPosition.x * xSpeed * 0.02f;
					y -= touch.deltaPosition.y * ySpeed * 0.02f;
					
					ManualRotate();
				}
			}
			
			if (Input.touchCount > 1) {
				
				if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved){
					
					Touch touchZero = Input.GetTouch(0);
					Touch touchOne = Input.GetTouch(1);
					
					curDist = Vector2.Distance(touchZero.position, touchOne.position);
					
					// Fingers moving apart increase the distance, and moving together decrease it, within
					// minDistance and maxDistance.
					if(curDist > lastDist){
						
						// The step is the gap between the two fingers' frame movements times
						// pinchSpeed / 10, so opposite 3-pixel moves with pinchSpeed 1 give 0.6.
						// lastDist starts at 0, so the first pinch frame always moves the camera
						// away.
						distance += Vector2.Distance(touchZero.deltaPosition, touchOne.deltaPosition) * pinchSpeed / 10;
					}
					else{
						
						distance -= Vector2.Distance(touchZero.deltaPosition, touchOne.deltaPosition) * pinchSpeed / 10;
					}

					distance = Mathf.Clamp(distance, minDistance, maxDistance);
					
					lastDist = curDist;
				
					ManualRotate();
				}
			}
			
			// Wraps the pitch by at most one turn and keeps it within yMinLimit to yMaxLimit, so
			// 95 becomes 80 with the defaults.
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
			// Rotating (0, 0, -distance) puts the camera behind the target along its view
			// direction.
			Vector3 position = rotation * negDistance + target.position;

			myTransform.rotation = rotation;
			myTransform.position = position;


		}
	}

	public void SetTarget (Transform _target) {

		target = _target;
	}

	/// <summary>
	/// Switches between the far and the near view.
	/// </summary>
	public void ChangeCam () {

		// The comparison is exact, so any distance other than maxDistance, such as 1.0 after a
		// pinch, switches to maxDistance.
		distance = distance == maxDistance ? minDistance : maxDistance;
	}

	private void ManualRotate () {

		isManualRotate = true;
		
		startTime = Time.timeSinceLevelLoad;
		
		endTime = Time.timeSinceLevelLoad + delay;
	}

	
	private static float ClampAngle (float angle, float min, float max) {
		
		if (angle < -360F)
			
			angle += 360F;
		
		if (angle > 360F)
			
			angle -= 360F;
		
		return Mathf.Clamp (angle, min, max);
	}
}
