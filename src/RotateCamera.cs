/*
 * Orbits the object it is attached to. A single moving touch drags the yaw and pitch targets when
 * UIManager allows camera control. With no touch, or with two or more, the yaw drifts at
 * rotatespeed. Two smoothing passes then ease the rotation toward the clamped targets.
 */
using UnityEngine;

public partial class RotateCamera : MonoBehaviour {

	public static RotateCamera instance = null;

	void Awake()
	{
		instance = this;
	}

	public float orbitXSpeed = 10f;
	public float orbitYSpeed = 10f;

	public float minOrbitY = -20f;
	public float maxOrbitY = 80f;

	public float smoothedOrbitX , smoothedOrbitY;
	public float orbitX , orbitY;
	Quaternion orbitRotation;

	public float rotatespeed = 5f;

	public static bool press;
	
	void Update(){
		Orbit ();
	}

	private void Orbit(){

		if (((Input.touchCount > 0) && (Input.touchCount < 2))) {
			if (Input.GetTouch (0).phase == TouchPhase.Moved && UIManager.Instance.canControlCamera) {
				
				// Example: a 10-pixel drag with orbitXSpeed 10 at 0.016 s per frame adds 10 * 30 *
				// 0.016 = 4.8 degrees, and an upward drag lowers the pitch target.
				smoothedOrbitX += Input.touches [0].deltaPosition.x * (orbitXSpeed * 3f) *  Time.deltaTime;
				smoothedOrbitY -= Input.touches [0].deltaPosition.y * (orbitYSpeed * 3f) * Time.deltaTime;
			} 
		} else {
			smoothedOrbitX += Time.deltaTime * rotatespeed;
		}

		smoothedOrbitY = Mathf.Clamp (smoothedOrbitY, minOrbitY, maxOrbitY);

		// Lerp with Time.deltaTime * 3 closes about 5% of the gap per frame at 60 fps; the Slerp
		// below then smooths the rotation a second time.
		orbitX = Mathf.Lerp (orbitX, smoothedOrbitX, Time.deltaTime * 3f);
		orbitY = Mathf.Lerp (orbitY, smoothedOrbitY, Time.deltaTime * 3f);
		orbitY = Mathf.Clamp (orbitY, minOrbitY, maxOrbitY);

		orbitRotation = Quaternion.Euler (-(orbitY), orbitX, 0f);
		transform.localRotation = Quaternion.Slerp (transform.localRotation, orbitRotation, Time.deltaTime * 1.4f);
	}
}
