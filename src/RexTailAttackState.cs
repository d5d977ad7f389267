/*
 * Runs Rex's tail attack while RexState reports TailAttackState. It plays the tail SE once when
 * the clip's elapsed seconds pass m_animeSountCount. After the clip finishes, it waits m_animeTime
 * further frames before returning Rex to tracking. HitArea, a trigger callback for the attack
 * range, knocks the player back only during the attack.
 */
using UnityEngine;

/// <summary>
/// 尻尾攻撃状態の処理
/// </summary>
[RequireComponent(typeof(RexState))]
public class RexTailAttackState : MonoBehaviour
{
    RexState m_rexState;

    [SerializeField,Header("尻尾攻撃SEを鳴らすアニメーションの時間")]
    float m_animeSountCount = 1.02f;

    [SerializeField, Header("尻尾攻撃SE")]
    AudioClip m_TaileAttackSoundEffect = null;
    AudioSource m_soundSource;

    bool m_SoundEffectFlg;

    [SerializeField, Header("他のアニメーションをする時間")]
    float m_animeTime;
    float m_animeCount;

    // Use this for initialization
    void Start ()
    {
        m_rexState = GetComponent<RexState>();

        m_soundSource = GetComponent<AudioSource>();

    }
	
	// Update is called once per frame
	void Update ()
    {
        //尻尾攻撃状態ではない時以下の処理を行わない
        if( m_rexState.RexNowState != RexState.E_RexStateNum.TailAttackState )
        {
            // 他の状態で抜けた時（ノックバック）も次の尻尾攻撃のために戻しておく
            m_SoundEffectFlg = false;
            // m_animeCount counts frames, not seconds, so the pause after the clip depends on
            // frame rate.
            m_animeCount = 0;
            return;
        }

        var stateinfo = m_rexState.RexAnimator.GetCurrentAnimatorStateInfo( 0 );

        // Elapsed seconds are clip length × normalized time. A 2 s clip at 0.6 gives 1.2 s, past
        // the 1.02 default, so the SE plays once and the flag blocks repeats.
        if (m_rexState.RexAnimator.GetCurrentAnimatorClipInfo(0)[0].clip.length * stateinfo.normalizedTime > m_animeSountCount &&
            !m_SoundEffectFlg)
        {
            m_soundSource.PlayOneShot( m_TaileAttackSoundEffect );
            m_SoundEffectFlg = true;
        }

        // A normalized time of 1 or more means the clip has played through at least once.
        if( m_rexState.RexAnimator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime >= 1.0f )
        {
            m_animeCount++;
            if(m_animeCount > m_animeTime)
            {
                m_rexState.RexTrackStart();
                // The flag resets on leaving, by this path or another, so the sound plays once per
                // attack.
                m_SoundEffectFlg = false;
                m_animeCount = 0;
            }
        }
    }

    //自分の攻撃時の範囲に相手が触れた時に実行する処理
    public void HitArea( Collider _collider )
    {
        //尻尾攻撃状態ではない時何もしない
        if( m_rexState.RexNowState != RexState.E_RexStateNum.TailAttackState )
        {
            return;
        }

        if( _collider.tag == "Player" )
        {
            // The Player-tagged collider's object must carry PlayerKnockBack.
            _collider.gameObject.GetComponent<PlayerKnockBack>().KnockBack();
        }
    }
}
