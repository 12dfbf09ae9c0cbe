using UnityEngine;


//This Class Is The camera controller which follows the target
public class csSmoothFollow : MonoBehaviour
{
    public Transform target; //The object to follow
    public float distanceDamping;
    private Transform m_Transform; //Transform of the object
    private Vector3 m_TempPosition; //New Position of the Object
    public float TargetDistance = 0.6f;
    private float m_Distance = 0.6f;
    public float height = 5.0f; //The height of the camera
    public float heightDamping = 2.0f; //the height damping
    public float rotationDamping = 3.0f; //rotation damping

    void Start()
    {
        m_Distance = TargetDistance;
        m_Transform = transform;
    }
    /// <summary>
    /// Runs in LateUpdate so it reads the target after the target has moved this frame.
    /// </summary>
    void LateUpdate()
    {
        if (!target)
            return;

        m_TempPosition = target.position;

        float _TargetYAngle, _CurrentYAngle;

        // Calculate the current rotation angles
        _TargetYAngle = target.eulerAngles.y;
        _CurrentYAngle = m_Transform.eulerAngles.y;

        // Follows yaw only, ignoring the target's pitch and roll. LerpAngle takes the short way
        // across 0/360.
        _CurrentYAngle = Mathf.LerpAngle(_CurrentYAngle, _TargetYAngle, rotationDamping * Time.deltaTime);

        Quaternion _CurrentRotation = Quaternion.Euler(0, _CurrentYAngle, 0);



        // Eases toward TargetDistance at rate 6 per second, then caps at 1, so a TargetDistance
        // above 1 acts as 1.
        m_Distance = Mathf.Lerp(m_Distance, TargetDistance, 6f * Time.deltaTime);

        if (m_Distance > 1f)
        {
            m_Distance = 1f;
        }


        // Places the camera behind the target along the smoothed heading. With distance 0.6 and
        // height 5, it sits 0.6 back and 5 up.
        Vector3 eyesOnTarget = _CurrentRotation * Vector3.forward * m_Distance;

        m_TempPosition -= eyesOnTarget;


        m_TempPosition = new Vector3(m_TempPosition.x, m_TempPosition.y + height, m_TempPosition.z);
        m_Transform.position = m_TempPosition;
        m_Transform.LookAt(target);
        
    }
}
