/*
 * Mouse-look that turns the object away from its starting local rotation by accumulated yaw and
 * pitch angles, each clamped to configurable limits. Start captures originalRotation before any
 * frame runs. Each Update then adds scaled mouse deltas to rotationX and rotationY, clamps them
 * with ClampAngle and rebuilds the rotation from that captured start.
 */
using UnityEngine;

public class FreeCamLook : MonoBehaviour {
	
	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}

	public RotationAxes axes = RotationAxes.MouseXAndY;
	
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	public float minimumY = -60F;
	public float maximumY = 60F;
	
	float rotationX = 0f;
	float rotationY = 0f;
	
	Quaternion originalRotation;
	
	void Update ()
	{
		if (axes == RotationAxes.MouseXAndY)
		{
			// Mouse axes report per-frame movement and are not scaled by deltaTime, so turn speed
			// follows mouse motion rather than frame rate.
			rotationX += Input.GetAxis ("Mouse X") * sensitivityX;
			rotationY += Input.GetAxis ("Mouse Y") * sensitivityY;
			
			rotationX = ClampAngle (rotationX, minimumX, maximumX);
			rotationY = ClampAngle (rotationY, minimumY, maximumY);
			
			Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
			Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, -Vector3.right);

			// Yaw is applied before pitch, so pitch turns about the already-yawed right axis;
			// pitching about -right makes positive mouse Y tilt the view up.
			transform.localRotation = originalRotation * xQuaternion * yQuaternion;
		}
		
		else if (axes == RotationAxes.MouseX)
		{
			rotationX += Input.GetAxis ("Mouse X") * sensitivityX;
			rotationX = ClampAngle (rotationX, minimumX, maximumX);
			
			Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
			transform.localRotation = originalRotation * xQuaternion;
		}
		
		else
		{
			rotationY += Input.GetAxis ("Mouse Y") * sensitivityY;
			rotationY = ClampAngle (rotationY, minimumY, maximumY);

			// A negated angle about right equals the positive angle about -right used in the
			// two-axis case.
			Quaternion yQuaternion = Quaternion.AngleAxis (-rotationY, Vector3.right);

			transform.localRotation = originalRotation * yQuaternion;
		}
	}
	
	void Start ()
	{
		// Freezing the Rigidbody's rotation stops physics from turning the object against the
		// rotation set here.
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
		
		originalRotation = transform.localRotation;
	}
	
	public static float ClampAngle (float angle, float min, float max)
	{
		// Only one 360 wrap is applied, e.g. -370 becomes -10, before clamping to min..max.
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		
		return Mathf.Clamp (angle, min, max);
	}
}
