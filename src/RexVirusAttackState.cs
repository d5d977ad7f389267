/*
 * Runs the Rex's virus attack while RexState is in that state. Once the current animation has
 * played past m_shotTime seconds it fires one virus from m_shotHeight above the Rex toward the
 * player's collider centre. m_isShot keeps it to one shot, and when the animation ends the flag is
 * cleared and RexState is told to track again.
 */
using UnityEngine;

/// <summary>
/// ウイルス攻撃状態の処理
/// </summary>
[RequireComponent(typeof(RexState))]
public class RexVirusAttackState : MonoBehaviour
{
    RexState m_rexState;

    [SerializeField, Header("発射するウイルス")]
    GameObject m_virusObject;

    [SerializeField, Header("ウイルスを発射するアニメーションの時間")]
    float m_shotTime = 0.5f;

    [SerializeField, Header("ウイルスの速度")]
    float m_shotSpeed = 10.0f;

    [SerializeField, Header("発射する高さ")]
    float m_shotHeight = 3.0f;

    //一回の攻撃で発射したか
    bool m_isShot;

    // Use this for initialization
    void Start ()
    {
        m_rexState = GetComponent<RexState>();
    }

    // Update is called once per frame
    void Update ()
    {
        //ウイルス攻撃状態ではない時以下の処理を行わない
        if( m_rexState.RexNowState != RexState.E_RexStateNum.VirusAttackState )
        {
            return;
        }

        // Clip length times normalizedTime gives seconds played: a 1.5 s clip at 0.4 is 0.6 s,
        // past the 0.5 s default.
        var stateinfo = m_rexState.RexAnimator.GetCurrentAnimatorStateInfo( 0 );

        //アニメーションの指定時間にプレイヤーの体の中心に向けてウイルスを発射する
        if( m_rexState.RexAnimator.GetCurrentAnimatorClipInfo( 0 )[0].clip.length * stateinfo.normalizedTime > m_shotTime && !m_isShot )
        {
            Vector3 shotPos = transform.position;
            shotPos.y += m_shotHeight;
            GameObject virus = Instantiate( m_virusObject, shotPos, Quaternion.identity );
            virus.GetComponent<Rigidbody>().velocity = ( m_rexState.Player.GetComponent<Collider>().bounds.center - shotPos ).normalized * m_shotSpeed;
            m_isShot = true;
        }

        //アニメーションが終わったら追跡に戻る
        if( stateinfo.normalizedTime >= 1.0f )
        {
            m_isShot = false;
            m_rexState.RexTrackStart();
        }
    }
}
