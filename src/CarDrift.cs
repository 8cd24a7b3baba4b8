using UnityEngine;

/// <summary>
/// Reports the car's speed in km/h, whether it slides, and the distance driven along the checkpoints
/// in km to the MAIN object every frame.
/// </summary>
public class CarDrift : MonoBehaviour {

	// The car slides when faster than minSpeed (km/h) with its heading more than minAngle degrees off
	// its velocity.
	public float minSpeed = 30f;
	public float minAngle = 15f;

	private GameObject main;
	private CarPosition carPosition;

	void Start () {

		main = GameObject.FindGameObjectWithTag ("MAIN");

		carPosition = GetComponent<CarPosition>();

	}

	void Update () {

		int speed = Mathf.RoundToInt(rigidbody.velocity.magnitude * 3.6f);

		main.SendMessage ("ShowSpeed", speed.ToString());

		main.SendMessage ("Drift", speed > minSpeed && Vector3.Angle(transform.forward, rigidbody.velocity) > minAngle);

		float distance = carPosition.BkwdDistance() / 1000f;

		main.SendMessage ("SetDistance", distance);

		main.SendMessage ("ShowDistance", distance.ToString("0.00"));

	}
}
