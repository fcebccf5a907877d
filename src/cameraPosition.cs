using UnityEngine;

public class cameraPosition : MonoBehaviour {

	public Transform view;
	public float tractionSpeed;
	public Transform look;

	
	public void SetTransform()
	{
		ss();
	}

	/// <summary>
	/// Each call is one easing step, e.g. deltaTime 0.02 × tractionSpeed 5 covers 10% of the
	/// remaining gap. Call it every frame.
	/// </summary>
	void ss () {

			transform.position = Vector3.Lerp(transform.position, view.position, Time.deltaTime * tractionSpeed);

			var x = transform.rotation.eulerAngles;
			Vector3 match;
			match = new Vector3(
										Mathf.LerpAngle(x.x, this.view.transform.rotation.eulerAngles.x, Time.deltaTime * tractionSpeed),
										Mathf.LerpAngle(transform.rotation.eulerAngles.y, view.transform.rotation.eulerAngles.y, Time.deltaTime * tractionSpeed),
										Mathf.LerpAngle(transform.rotation.eulerAngles.z, view.transform.rotation.eulerAngles.z, Time.deltaTime * tractionSpeed));       
			transform.eulerAngles = match;
			print("p");
			// This runs last, so the camera always ends facing look.
			transform.LookAt(look);

	}
}
