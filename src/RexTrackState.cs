/*
 * Runs the Rex's chase while RexState reports TrackState: it faces the player on the ground plane
 * and walks toward them. It asks RexState for a tail attack once within m_attackLen, or for a
 * virus attack once one chase has lasted m_virusAttackTime.
 */
using UnityEngine;

/// <summary>
/// 追跡状態の処理
/// </summary>
[RequireComponent(typeof(RexState))]
public class RexTrackState : MonoBehaviour
{
    RexState m_rexState;

    [SerializeField, Header("移動速度")]
    float m_moveSpeed = 2.0f;

    [SerializeField, Header("尻尾攻撃を始める距離")]
    float m_attackLen = 4.0f;

    [SerializeField, Header("ウイルス攻撃を始めるまでの追跡時間（秒）")]
    float m_virusAttackTime = 5.0f;
    float m_trackTime;

    // Use this for initialization
    void Start ()
    {
        m_rexState = GetComponent<RexState>();
    }

    // Update is called once per frame
    void Update ()
    {
        //追跡状態ではない時は追跡時間を戻して終了
        if( m_rexState.RexNowState != RexState.E_RexStateNum.TrackState )
        {
            // Reset on every frame outside tracking, so each new chase starts timing from 0.
            m_trackTime = 0;
            return;
        }

        //高さを無視してプレイヤーの方を向く
        Vector3 direction = m_rexState.Player.transform.position - transform.position;
        direction.y = 0.0f;
        transform.rotation = Quaternion.LookRotation( direction );

        //一定距離内だと尻尾攻撃
        if( direction.magnitude < m_attackLen )
        {
            // Returns before moving or timing, so a close player gets the tail attack first.
            m_rexState.RexTailAttckStart();
            return;
        }

        //プレイヤーに向かって進む
        transform.position += direction.normalized * m_moveSpeed * Time.deltaTime;

        //一定時間追跡したらウイルス攻撃
        m_trackTime += Time.deltaTime;
        // The timer adds frame times: at 60 frames a second, about 300 frames of chase pass the 5
        // s default.
        if( m_trackTime > m_virusAttackTime )
        {
            m_rexState.RexVirusAttackStart();
        }
    }
}
