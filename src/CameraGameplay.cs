/*
 * Orbits the camera around the first RCC_CarControllerV3 found at start, using one-finger or mouse
 * drags and two-finger pinch zoom. Input counts only while the pointer is over a 2D collider
 * tagged "Rotate". Each Update first sets isMoveing from that test. MoveCamera then turns drags
 * into angular velocity and places the camera GlobalDistance from the target. Last, the pinch step
 * changes GlobalDistance, which the next frame's MoveCamera picks up. Velocity decays every frame,
 * so a flick keeps turning briefly after release.
 */
using UnityEngine;

public class CameraGameplay : MonoBehaviour
{
	[SerializeField]
	public Transform target;

    public float distance = 2.0f;
	public float xSpeed = 20.0f;
	public float ySpeed = 20.0f;
	public float yMinLimit = -90;
	public float yMaxLimit = 90;
	public float distanceMin = 10f;
	public float distanceMax = 10f;

    // Value to store angles .
    float rotationYAxis = 0.0f;
	float rotationXAxis = 0.0f;
	float velocityX = 0.0f; // horizontal angular velocity
	float velocityY = 0.0f; // vertical angular velocity
		public bool isMoveing;
	public float smoothTime = 2f;
	public float GlobalDistance = 5f;
	public float ZoomSpeed =1f;

	float X_Smooth= 0f;
	float Y_Smooth= 0f;

	float rotX;
	float desiredDistance;
	float velDistance = 0f;
	float velX = 0f;
	float velY = 0f;
	float velZ = 0f;
	Vector3 desiredPosition = Vector3.zero;
	Vector3 position = Vector3.zero;

	bool autoRote;
	public float DistanceSmooth=0.05f;

	public float height = 35.0f;
	public float speed = 80.0f;

	private float maxSpeed = 4f;
	float timeToAutoRotate =2.0f;
	float waitTimeToAutoRotate =3.0f;

   
    // Use this for initialization

	void Start () {
		// If the scene holds no car controller, reading .transform on the null result throws.
		// Seeding the angles from the current rotation keeps the first frame from snapping.
		target=FindObjectOfType<RCC_CarControllerV3>().transform;
			distance=GlobalDistance;
		Vector3 angles = transform.eulerAngles;
		rotationYAxis = angles.y;
		rotationXAxis = angles.x;
	
	}
	
    // Update is called once per frame
	void Update()
	{
		
		CheckIsMoving ();

		MoveCamera();

		CheckMultiTouchToSetDistance();


		
		
	}

	void InitMoveCamera() {

		
		// Reading the angles again from the transform when a press begins makes the orbit continue
		// from wherever the camera is now pointing.
		if (Input.GetMouseButtonDown (0) && isMoveing==true) {
			
			Vector3 angles = transform.eulerAngles;
			rotationYAxis = angles.y;
			rotationXAxis = angles.x;
			
			
		}
	}
	void CheckIsMoving() {
		if(Input.GetMouseButtonDown(0)){
		}

		// A zero-direction 2D raycast works as a point test at the pointer position. It runs twice
		// because the hit is not stored.
		if (Physics2D.Raycast(Input.mousePosition, Vector2.zero).collider!=null&&Physics2D.Raycast (Input.mousePosition, Vector2.zero).collider.tag == "Rotate") {
			isMoveing = true;
		} else {
			isMoveing = false;
		}
	}


	void MoveCamera(){

		// At zero or below, MoveCamera does nothing; the field starts at 2 and nothing in this
		// class changes it.
		if(timeToAutoRotate<=0){



						return;
				}
			

			if(target){

			InitMoveCamera ();
			if (Input.touchCount == 1 && isMoveing == true) {
				// Horizontal gain scales with distance but vertical does not. For example, xSpeed
				// 20, a 10 px drag and distance 5 add 20*10*5*0.02 = 20 to velocityX this frame.
				velocityX += xSpeed * Input.touches [0].deltaPosition.x * distance * 0.02f;
				velocityY += ySpeed * Input.touches [0].deltaPosition.y * 0.02f;
			} else if (Input.GetMouseButton (0) && isMoveing == true) {
				velocityX += xSpeed * Input.GetAxis ("Mouse X") * distance * 0.02f;
				velocityY += ySpeed * Input.GetAxis ("Mouse Y") * 0.02f;
			}


			rotationYAxis += velocityX;
			rotationXAxis -= velocityY;

			// Pitch is kept within yMinLimit..yMaxLimit, which is -90..90 by default.
			rotationXAxis = DragMouseOrbit.ClampAngle (rotationXAxis, yMinLimit, yMaxLimit);

			Quaternion rotation = Quaternion.Euler (rotationXAxis, rotationYAxis, 0);



			// Overwritten every frame, so zoom is controlled only through GlobalDistance.
			distance = GlobalDistance;

			RaycastHit hit;
			if (Physics.Linecast (target.position, transform.position, out hit)) {
			}
			Vector3 negDistance = new Vector3 (0.0f, 0.0f, -distance);
			Vector3 position = rotation * negDistance + target.position;


			transform.rotation = rotation;
			transform.position = position;




			// Each frame keeps 1 - dt*smoothTime of the velocity, which is 96% at dt 0.02 with
			// smoothTime 2. Lerp clamps t to 1, so a frame of 0.5 s or longer stops rotation at
			// once.
			velocityX = Mathf.Lerp (velocityX, 0, Time.deltaTime * smoothTime);
			velocityY = Mathf.Lerp (velocityY, 0, Time.deltaTime * smoothTime);

		}
	}






	void CheckMultiTouchToSetDistance() {
		if (Input.touchCount == 2&&isMoveing==true)
		{
			// Store both touches.
			Touch touch1 = Input.GetTouch (0);
			Touch touch2 = Input.GetTouch (1);
			
			// Find the position in the previous frame of each touch.
			Vector2 touch1PrevPos = touch1.position - touch1.deltaPosition;
			Vector2 touch2PrevPos = touch2.position - touch2.deltaPosition;
			
			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touch1PrevPos - touch2PrevPos).magnitude;
			float touchDeltaMag = (touch1.position - touch2.position).magnitude;

			
			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
			// The change is positive when the fingers move closer, which increases the distance.
			// For example, a gap going from 200 to 180 px gives 20*1*0.02 = +0.4.
			GlobalDistance += deltaMagnitudeDiff * ZoomSpeed * Time.deltaTime;




			// With the default distanceMin and distanceMax both 10, any pinch pins GlobalDistance
			// to 10, replacing the starting 5.
			if(GlobalDistance>distanceMax){
				GlobalDistance = distanceMax;
			}
			if(GlobalDistance<distanceMin){
				GlobalDistance = distanceMin;
			}
			


		}
	
	}



	/// <summary>
	/// Wraps by 360 at most once and then clamps. For example, -370 becomes -10, but 730 only
	/// reaches 370 and is clamped to max.
	/// </summary>
	public static float ClampAngle(float angle,float min,float max){
		if(angle<-360){
			angle += 360;
		}
		if(angle>360){
			angle -= 360;
		}

		return Mathf.Clamp(angle,min,max);
	}

	void AngleCalc() {
		rotX += Time.fixedDeltaTime * speed;
	}


	void CalculateDesiredPosition() {
		desiredPosition = CalculatePosition(height, rotX, distance);
	}

	Vector3 CalculatePosition(float rotationX, float rotationY, float distance) {
		Vector3 dir = new Vector3(0, 0, -distance);
		Quaternion rotation = Quaternion.Euler(rotationX, rotationY, 0);
		return target.position + (rotation * dir);
	}

	void UpdatePosition() {
		var posX = Mathf.SmoothDamp(position.x, desiredPosition.x, ref velX, X_Smooth);
		var posY = Mathf.SmoothDamp(position.y, desiredPosition.y, ref velY, Y_Smooth);
		var posZ = Mathf.SmoothDamp(position.z, desiredPosition.z, ref velZ, X_Smooth);
		position = new Vector3(posX, posY, posZ);
		transform.position = position;

		transform.LookAt(target);
	}

}
