/*
 * Sets the flag once the Rigidbody's speed reaches the threshold, comparing velocity magnitude,
 * and copies the current speed into an inspector field.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]

public class FlgSystem_Acceleration : FlgSystem
{
    [SerializeField, Header("現在の加速度")]
    private float m_nowAcceleration = default;
    [SerializeField, Header("Trueになる条件の加速度"), Range(0, 100)]
    private float m_trueAcceleration = default;
    private Rigidbody m_rigidbody = default;

    private void Awake()
    {
        m_rigidbody = GetComponent<Rigidbody>();
    }

    private void Update()
    {
        // Uses >=, so a threshold of 0 sets the flag on the first frame even at rest.
        if(m_rigidbody.velocity.magnitude>= m_trueAcceleration)
        {
            m_flg = true;
        }
        m_nowAcceleration = m_rigidbody.velocity.magnitude;
    }
}
