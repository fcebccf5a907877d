/*
 * Orbits this transform around target in two modes that share the transform and the idle timer
 * timeToAutoRotate. While the pointer is over a 2D collider tagged "Rotate", drags and one-finger
 * swipes add to yaw and pitch velocities. Those velocities decay each frame, so the view coasts.
 * Two-finger pinches change GlobalDistance, which MoveCamera copies into distance. Once the timer
 * runs down after a drag, AutoRotate circles the camera with rising speed and MoveCamera stops
 * writing the transform.
 */
using UnityEngine;

public class DragMouseOrbit : MonoBehaviour
{

    public Transform target;
    public float distance = 2.0f;
    public float xSpeed = 20.0f;
    public float ySpeed = 20.0f;
    public float yMinLimit = -90f;
    public float yMaxLimit = 90f;
    /// <summary>
    /// The pinch clamps GlobalDistance to [distanceMin, distanceMax]; with both at 10, the first
    /// pinch sets it to 10 and it stays there.
    /// </summary>
    public float distanceMin = 10f;
    public float distanceMax = 10f;
    public float smoothTime = 2f;
    public float GlobalDistance = 5f;
    public float ZoomSpeed = 1f;
    public float DistanceSmooth = 0.05f;
    public float height = 35;
    public float speed = 80;
    private Vector3 desiredPosition = Vector3.zero;
    private Vector3 position = Vector3.zero;
    private float maxSpeed = 4;
    private float timeToAutoRotate = 2;
    private float waitTimeToAutoRotate = 3;
    float rotationYAxis = 2f;
    float rotationXAxis = 2f;

    float velocityX = .05f;
    float velocityY = .005f;

    public bool isMoveing;

    float X_Smooth = 0;
    float Y_Smooth = 0;
    float rotX = 0;

    void Start()
    {
        distance = GlobalDistance;
        Vector3 angles = transform.eulerAngles;
        rotationYAxis = angles.y;
        rotationXAxis = angles.x;
    }

    float desiredDistance = 0;
    float velDistance = 0;
    float velX, velY, velZ = 0f;

    void Update()
    {
        // Order matters: isMoveing is set from this frame's pointer position before AutoRotate,
        // MoveCamera and the pinch check read it.
        CheckIsMoving();
        AutoRotate();
        MoveCamera();
        CheckMultiTouchToSetDistance();
    }
    /// <summary>
    /// Auto-rotation moves the transform directly, so on press the stored angles are read back from
    /// it and the drag continues from the current view instead of jumping.
    /// </summary>
    void InitMoveCamera()
    {
        if (Input.GetMouseButtonDown(0) && isMoveing)
        {
            Vector3 angles = transform.eulerAngles;
            rotationYAxis = angles.y;
            rotationXAxis = angles.x;
        }
    }

    void CheckIsMoving()
    {
        // The screen position is used as a 2D world point with a zero direction, so only a
        // collider covering those coordinates is hit.
        RaycastHit2D hit = Physics2D.Raycast(Input.mousePosition, Vector2.zero);
        if (hit.collider != null && hit.collider.tag == "Rotate")
        {
            isMoveing = true;
        }
        else
        {
            isMoveing = false;
        }


    }
    void MoveCamera()
    {
        if (timeToAutoRotate <= 0)
        {
            return;
        }
        if (target)
        {
            InitMoveCamera();
            if (Input.touchCount == 1 && isMoveing)
            {
                // Yaw velocity also scales with distance: xSpeed 20, a 10 pixel swipe and distance
                // 5 add 20 × 10 × 5 × 0.02 = 20 degrees.
                velocityX += xSpeed * Input.touches[0].deltaPosition.x * distance * 0.02f;
                velocityY += ySpeed * Input.touches[0].deltaPosition.y * 0.02f;
            }
            else if (Input.GetMouseButton(0) && isMoveing)
            {
                velocityX += xSpeed * Input.GetAxis("Mouse X") * distance * 0.02f;
                velocityY += ySpeed * Input.GetAxis("Mouse Y") * 0.02f;
            }
            rotationYAxis += velocityX;
            rotationXAxis -= velocityY;
            rotationXAxis = ClampAngle(rotationXAxis, yMinLimit, yMaxLimit);

            Quaternion rotation = Quaternion.Euler(rotationXAxis, rotationYAxis, 0);
            distance = GlobalDistance;
            RaycastHit hitOut;
            if (Physics.Linecast(target.position, transform.position, out hitOut))
            {
            }
            Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
            Vector3 position = rotation * negDistance + target.position;

            transform.rotation = rotation;
            transform.position = position;
            // Each frame keeps about 1 − deltaTime × smoothTime of the velocity, e.g. 96% at 0.02
            // s and smoothTime 2, so the orbit slows to a stop.
            velocityX = Mathf.Lerp(velocityX, 0, Time.deltaTime * smoothTime);
            velocityY = Mathf.Lerp(velocityY, 0, Time.deltaTime * smoothTime);
        }
    }

    /// <summary>
    /// Wraps by a single 360 step only beyond ±360, then clamps: 370 becomes 10, while 200 clamps
    /// to 90 with the default limits.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
        {
            angle += 360;
        }
        if (angle > 360)
        {
            angle -= 360;
        }
        return Mathf.Clamp(angle, min, max);
    }

    void AutoRotate()
    {
        if (target == null)
        {
            return;
        }
        // Touching the drag area resets the idle timer to waitTimeToAutoRotate (3 s) and cancels
        // auto-rotation.
        if (Input.GetMouseButton(0) && isMoveing)
        {
            timeToAutoRotate = waitTimeToAutoRotate;
            autoRote = false;
        }

        if (timeToAutoRotate > 0)
        {
            timeToAutoRotate -= Time.deltaTime;
            return;
        }

        // On the first idle frame the circle starts from the current view: yaw goes into rotX,
        // pitch into height, and speed starts from zero.
        if (!autoRote)
        {
            rotX = transform.eulerAngles.y;
            height = transform.eulerAngles.x;
            speed = 0;
            autoRote = true;
        }

        // Speed grows by 1 per second and reaches maxSpeed 4 after four seconds.
        speed += Time.deltaTime;
        if (speed > maxSpeed)
        {
            speed = maxSpeed;
        }
        AngleCalc();
        CalculateDesiredPosition();
        UpdatePosition();
    }

    void AngleCalc()
    {
        // Uses the fixed step, not frame time; at full speed and a 0.02 s step this adds 0.08
        // degrees of yaw per Update call.
        rotX += Time.fixedDeltaTime * speed;
    }

    void CalculateDesiredPosition()
    {
        desiredPosition = CalculatePosition(height, rotX, distance);
    }

    /// <summary>
    /// The first argument is pitch (height is passed) and the second is yaw (rotX).
    /// </summary>
    Vector3 CalculatePosition(float rotationX, float rotationY, float distance)
    {
        Vector3 negDistance = new Vector3(0, 0, -distance);
        Quaternion rotation = Quaternion.Euler(rotationX, rotationY, 0);
        return target.position + rotation * negDistance;
    }

    bool autoRote;
    void CheckMultiTouchToSetDistance()
    {
        if (Input.touchCount == 2 && isMoveing)
        {
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            float prevMagnitude = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float currentMagnitude = (touchZero.position - touchOne.position).magnitude;
            // Fingers moving together make difference positive and push the camera farther out;
            // moving apart brings it closer.
            float difference = prevMagnitude - currentMagnitude;
            GlobalDistance += difference * ZoomSpeed * Time.deltaTime;
            if (GlobalDistance > distanceMax)
            {
                GlobalDistance = distanceMax;
            }
            if (GlobalDistance < distanceMin)
            {
                GlobalDistance = distanceMin;
            }
        }
    }
    void UpdatePosition()
    {
        // position is a field kept between frames, unlike the local in MoveCamera, and velX, velY
        // and velZ carry SmoothDamp's state from call to call.
        var posX = Mathf.SmoothDamp(position.x, desiredPosition.x, ref velX, X_Smooth);
        var posY = Mathf.SmoothDamp(position.y, desiredPosition.y, ref velY, Y_Smooth);
        var posZ = Mathf.SmoothDamp(position.z, desiredPosition.z, ref velZ, X_Smooth);

        position = new Vector3(posX, posY, posZ);
        transform.position = position;
        transform.LookAt(target);
    }
}
