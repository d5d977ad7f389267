/*
 * Pushes the body backwards with an instant velocity change and keeps IsKnockBack true for
 * m_knockBackTime seconds, counted down in Update.
 */
using UnityEngine;

/// <summary>
/// プレイヤーのノックバック
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class PlayerKnockBack : MonoBehaviour
{
    [SerializeField, Header("ノックバックの強さ")]
    private float m_knockBackPower = 10.0f;

    [SerializeField, Header("ノックバックしている時間（秒）")]
    private float m_knockBackTime = 0.5f;

    // 残りのノックバック時間
    private float m_nowTime;

    private Rigidbody m_rigidbody;

    // ノックバック中か
    private bool m_isKnockBack;
    public bool IsKnockBack
    {
        get { return m_isKnockBack; }
    }

    void Start()
    {
        m_rigidbody = GetComponent<Rigidbody>();
    }

    void Update()
    {
        if (!m_isKnockBack)
        {
            return;
        }

        // 時間が来たらノックバックを終える
        m_nowTime -= Time.deltaTime;
        if (m_nowTime <= 0.0f)
        {
            m_isKnockBack = false;
        }
    }

    // 後ろに飛ばす
    public void KnockBack()
    {
        // VelocityChange ignores mass: power 10 adds 10 units a second along -forward at once.
        m_rigidbody.AddForce(-transform.forward * m_knockBackPower, ForceMode.VelocityChange);
        m_isKnockBack = true;
        // A new hit restarts the full time.
        m_nowTime = m_knockBackTime;
    }
}
