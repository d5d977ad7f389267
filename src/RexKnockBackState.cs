/*
 * Handles Rex's knock-back. A needle hit during an active special skill sends Rex into knock-back.
 * Once the KnockBack clip on layer 0 finishes, Rex either resumes tracking or tail-attacks,
 * depending on its distance from the player. FlightDevice hits only spawn a splash effect.
 */
using UnityEngine;

/// <summary>
/// Rexのノックバック状態
/// ノックバック状態での処理
/// </summary>
[RequireComponent(typeof(RexState))]
public class RexKnockBackState : MonoBehaviour
{
    RexState m_rexState;

    [SerializeField,Header("アニメーションを切り替える距離")]
    float m_ChangeLen;

    // Use this for initialization
    void Start ()
    {
        m_rexState = GetComponent<RexState>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(m_rexState.RexNowState != RexState.E_RexStateNum.KnockBackState)
        {
            return;
        }

        // The distance check compares this with RexState.pos, which RexState.Update copies from
        // Rex's transform each frame.
        Vector3 PlayerPos = m_rexState.Player.transform.position;

        //アニメーションの時間を見て行動を決める
        if( m_rexState.RexAnimator.GetCurrentAnimatorStateInfo( 0 ).IsName( "KnockBack" ) && m_rexState.RexAnimator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime >= 1.0f )
        {
            //一定距離離れているとノックバックした敵を追跡する
            if(Vector3.Distance(m_rexState.pos, PlayerPos) > m_ChangeLen)
            {
                // Beyond m_ChangeLen Rex chases, otherwise it attacks. With m_ChangeLen 5, a
                // player 6 units away restarts tracking, while one 4 units away triggers the tail
                // attack.
                m_rexState.RexTrackStart();
            }
            //一定距離内だと攻撃する
            else
            {
                m_rexState.RexTailAttckStart();
            }
        }
    }

    //プレイヤーの攻撃を受けた時
    public void Hit( Collider _collider )
    {
        if( _collider.tag == "FlightDevice" )
        {
            Instantiate((GameObject)Resources.Load( "Prefabs/Effect/attackSplash" ), _collider.transform.position, Quaternion.identity);
        }

        if( _collider.tag == "NeedleDevice" )
        {
            NeedleSpecialSkill needleSpecialSkill = _collider.gameObject.GetComponentInParent<NeedleSpecialSkill>();
            if( needleSpecialSkill != null )
            {
                // Needle contact outside the skill's hit window does nothing. RexKnockBackStart
                // has no guard, so repeated hits in the window restart the knock-back clip.
                if( needleSpecialSkill.IsSpecialSkillNow )
                {
                    m_rexState.RexKnockBackStart();
                }
            }
           
        }
    }
}
