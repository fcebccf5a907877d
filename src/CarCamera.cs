/*
 * Third-person camera that trails a pivot transform. Each physics step CameraLookAround eases yaw
 * and height toward the pivot plus the x and y offsets, places the camera currDistance behind,
 * shortens that distance when a raycast meets geometry, and widens the field of view with the
 * player's speed. Pointer drags on the player's mesh, hooked up in Start, change x and y, and
 * SwitchCamera swaps between two preset framings. Start needs PivotCam and playerRigid to be
 * assigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class CarCamera : MonoBehaviour {
public float f;
	/// <summary>
	/// Set in Awake, so other scripts can reach the camera from their Start onward; each new
	/// instance overwrites it.
	/// </summary>
	public static CarCamera instance ;	
	private RaycastHit hit = new RaycastHit();

	[Header("Cam Setupe")]
	private Camera cam;
	public Rigidbody playerRigid ;
	public float minimumFOV  = 50 ;
	public float  maximumFOV = 70 ;

	[Header("setup")]
	public bool Follow = false;
	public int HitCounter = 0 ;	

	[Header("Keyboard input")]
	public string xInputAxis = "Camera X";
	public string yInputAxis = "Camera Y";
	public string CamraState;
	private LayerMask raycastLayers = -1;
	public LayerMask ignoreLayers = -1;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public float OffsetCamY = 2f;
	public float SpeedRotate = 15f;
	public float maxDistance = 6.0f;
	public float minDistance = 5.0f;
	public float currDistance = 6.0f;
	public Transform PivotCam ;
	public Vector3 target ;
	/// <summary>
	/// Yaw offset in degrees added to the pivot's heading; drags and SetInput add to it.
	/// </summary>
	public float x = 0f;
	public float y = 0f; // that variable to camera position to up or donw
	private Vector3 newPosition ;	
	private float currentRotationAngle;
	[Range(0.0f, 1f)]public float xSpeed = 1f;
	[Range(0.0f, 1f)]public float ySpeed = 0.01f;

	public float yMinLimit = 10f;	
	public float yMaxLimit = 60f;	
	private void Awake()
	{
	instance = this;
	}
	void  Start()
	{		
		cam = Camera.main;
		InitEventSystem();
		// Raycasts consider every layer not listed in ignoreLayers.
		raycastLayers = ~ignoreLayers;
		if(GetComponent<Rigidbody>()){
					// The second line ORs into the first, so both X and Z rotation end up frozen.
					GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotationX ;
					GetComponent<Rigidbody> ().constraints |= RigidbodyConstraints.FreezeRotationZ;
				}
         // Start fully zoomed out; obstacles pull the camera in later.
         currDistance = maxDistance;
		 newPosition = PivotCam.position;
	}
	void FixedUpdate(){
	CameraLookAround();
	}

	void Update () {
	
	}		
	
		public void CameraLookAround(){
			if (!PivotCam)return;
			target = PivotCam.position;
			newPosition = target;
			
						
			// Pivot yaw 90 and x 30 give a target of 120 degrees, which LerpAngle approaches along
			// the shorter way round.
			float targetRotationAngle = PivotCam.eulerAngles.y + x;		
			// The height starts at the camera's y and is eased toward pivot height plus y, so y is
			// in world units.
			float height = transform.position.y;	
			float targetHeight = PivotCam.position.y +y;
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, targetRotationAngle, rotationDamping * Time.deltaTime);			
			height = Mathf.Lerp (height, targetHeight, heightDamping * Time.deltaTime);			
			Quaternion currentRotation = Quaternion.Euler(0,currentRotationAngle, 0);
			 
			// Steps back along the eased heading; the currDistance updated below only takes effect
			// on the next step.
			newPosition -= currentRotation * Vector3.forward * currDistance;
			newPosition = new Vector3(newPosition.x, height, newPosition.z );
	
		  target = new Vector3(target.x,target.y + OffsetCamY, target.z);
		  	
		  Vector3 center = target + Vector3.up;
		  Vector3 direction =  newPosition - center;
		
		
          // The probe starts one unit above the raised target and reaches only 5 units, so farther
          // obstacles are not seen.
          if (Physics.Raycast(center , direction, out hit, 5f, raycastLayers))
				 {
				// A hit nearer than maxDistance pulls the camera in quickly (rate 20); otherwise
				// it moves back out, and more slowly when nothing is hit.
				if (hit.distance < maxDistance)
				{													
					currDistance = Mathf.Lerp (currDistance, hit.distance, Time.deltaTime * 20f);					
				}
				 else {				
				 currDistance = Mathf.Lerp (currDistance, maxDistance, Time.deltaTime * 20f);
				 }
		
				}
				 else {			
				currDistance = Mathf.Lerp (currDistance, maxDistance, Time.deltaTime);
					}
		
        currDistance = Mathf.Clamp(currDistance, minDistance, maxDistance);
		
		// Without Follow the camera stays where it is but still turns to face the pivot.
		if (Follow)this.transform.position = newPosition;
		this.transform.LookAt(PivotCam);	
	
		 if(playerRigid) {
		 // With the 50 and 70 defaults, 25 units per second gives a factor of 0.5 and a FOV of 60;
		 // at 50 or more Lerp clamps the factor to 1, giving 70.
		 cam.fieldOfView = Mathf.Lerp(minimumFOV, maximumFOV, playerRigid.velocity.magnitude * 3 /150);
			} 	
	}
	


	  void InitEventSystem()
      {
          // Needs a MeshCollider on playerRigid's object or one of its children.
          GameObject go = playerRigid.transform.GetComponentInChildren<MeshCollider>().gameObject;

          go.AddComponent<EventTrigger>();
          EventTrigger t = go.GetComponent<EventTrigger>();
          EventTrigger.Entry e = new EventTrigger.Entry();
		  e.eventID = EventTriggerType.Drag;         
          e.callback.AddListener((eventData) => DragEvent(eventData));
          t.triggers.Add(e);
      }



		public void DragEvent(BaseEventData eventData )
		{
			// Dragging up lowers y because the delta is subtracted; y is then held within the
			// current limits.
			x += ((PointerEventData)eventData).delta.x * xSpeed;
            y -= ((PointerEventData)eventData).delta.y * ySpeed;
            y = ClampAngle(y, yMinLimit, yMaxLimit);
			Debug.Log("touch simulated");

		}

        /// <summary>
        /// Only the horizontal input is used, doubled.
        /// </summary>
        public void SetInput (float xInput, float yInput )
		{
		  x += xInput *2;			
		}
        /// <summary>
        /// A plain clamp with no wrapping around 360.
        /// </summary>
        public static float ClampAngle(float angle, float min, float max) {
		return Mathf.Clamp (angle, min, max);
        }
	

		/// <summary>
		/// Any state other than Top_View, including an unset one, switches to Top_View, where a
		/// distance of 0.1 puts the camera almost on the pivot and high above it.
		/// </summary>
		public	void SwitchCamera() {
		if (CamraState =="Top_View") {
			CamraState = "Prespective_View" ;
			OffsetCamY = 1f;
			maxDistance = 7f;
			minDistance = 5f;
			yMaxLimit = 8f;
			yMinLimit  = 0f;
			y = 2f;
			x = 0f;
		}else { CamraState = "Top_View" ;
			OffsetCamY = 0;
			maxDistance = .1f;
			minDistance = .1f;
			yMaxLimit = 12f;
			yMinLimit  = 5f;
			y = 12f;
			x = 0f;
		}
        
	}

	void OnGUI () {
		}
}
