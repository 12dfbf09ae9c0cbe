/*
 * After two seconds of running, bobs its object up and down by 0.02 around its starting height at
 * five radians of phase per second, while copying the parent's X and Z each frame; a parent is
 * required.
 */
using UnityEngine;

public class MeshFloat : MonoBehaviour
{
    const float Height = 0.02f;
    const float Speed = 5f;

    Transform m_MeshTransform;

    Vector3 m_Position;

    float yOffset;

    float m_ActiveTime = 0f;

    // Use this for initialization
    void Start()
    {
        m_MeshTransform = transform;
        yOffset = m_MeshTransform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        m_ActiveTime += Time.deltaTime;

        if (m_ActiveTime > 2)
        {
            m_Position.y = yOffset + Mathf.Sin(m_ActiveTime * Speed) * Height;
            m_Position.x = m_MeshTransform.parent.transform.position.x;
            m_Position.z = m_MeshTransform.parent.transform.position.z;
            m_MeshTransform.position = m_Position;
        }
    }
}
