/*
 * Holds the ghost's current behaviour state and its Animator, which the walk, knock-back and
 * fall-down components read each frame to decide whether to act. Each Start method sets the state
 * and replays the matching clip on layer 0 from time zero. Start begins the ghost in walking.
 */
using UnityEngine;

/// <summary>
/// ゴーストの現在の状態
/// </summary>
[RequireComponent(typeof(WalkAroundState))]
[RequireComponent(typeof(GhostKnockBack))]
[RequireComponent(typeof(GhostFallDownState))]
public class GhostState : MonoBehaviour
{
    Animator m_animator;

    //状態の種類
    public enum E_GhostStateNum
    {
        WalkAroundState,//散歩状態
        KnockBackState,//ノックバック状態
        FallDownState,//倒壊状態
    }

    E_GhostStateNum m_nowState;

    #region ゲッター

    public Animator GhostAnimator
    {
        get{ return m_animator; }
    }

    public E_GhostStateNum GhostNowState
    {
        get { return m_nowState; }
        set { m_nowState = value; }
    }
    

    #endregion

    // Use this for initialization
    void Start ()
    {
        //歩行の状態にする
        m_animator = gameObject.GetComponent<Animator>();
        // m_animator must be fetched first, since GhostWalkStart plays on it.
        GhostWalkStart();
    }

    // Update is called once per frame
    void Update ()
    {

	}

    //散歩状態
    public void GhostWalkStart()
    {
        m_nowState = E_GhostStateNum.WalkAroundState;
        m_animator.Play( "Walk", 0, 0.0f );
    }

    //ノックバック状態
    public void GhostKnockBackStart()
    {
        // There is no guard here, so each new hit restarts the knock-back clip from zero.
        m_nowState = E_GhostStateNum.KnockBackState;
        m_animator.Play( "KnockBack", 0, 0.0f );
        //ノックバック時のアニメーション時に音を鳴らす

        var audioSource = GetComponent<AudioSource>();
        // The sound is optional; without an AudioSource the knock-back runs silently.
        if( audioSource != null )
        {
            audioSource.Play();
        }
    }

    //倒壊状態
    public void GhostFallDownStart()
    {
        // A repeated call is ignored, so the fall-down clip is not restarted from zero.
        if(m_nowState == E_GhostStateNum.FallDownState)
        {
            return;
        }
        m_nowState = E_GhostStateNum.FallDownState;
        m_animator.Play("FallDown", 0, 0.0f);
    }
}
