/*
 * Holds Rex's current state, its Animator, the player object and cached positions. The tracking,
 * tail-attack, virus-attack and knock-back components read these to decide whether to act. Each
 * Start method switches the state and replays the matching clip on layer 0 from time zero. The
 * tail and virus attack methods ignore a call made while already in that state, but tracking and
 * knock-back always restart. Start finds the object named Player and begins in tracking.
 */
using UnityEngine;

/// <summary>
/// Rexの状態
/// </summary>
[RequireComponent(typeof(RexTailAttackState))]
[RequireComponent(typeof(RexTrackState))]
[RequireComponent(typeof(RexVirusAttackState))]
[RequireComponent(typeof(RexKnockBackState))]
public class RexState : MonoBehaviour
{
    [SerializeField,Header("プレイヤー")]
    GameObject m_tragetObject;

    Animator m_animator;

    //状態の種類
    public enum E_RexStateNum
    {
        TrackState,
        TailAttackState,
        VirusAttackState,
        KnockBackState
    }

    E_RexStateNum m_nowState;

    /// <summary>
    /// Copied from the transform in every Update; RexKnockBackState reads it through pos.
    /// </summary>
    Vector3 m_pos;

    /// <summary>
    /// Set once in Start from the player's position and not refreshed here; only the playerPos
    /// setter changes it later.
    /// </summary>
    Vector3 m_tragetPos;

    [SerializeField, Header("ウイルス攻撃の球体SE")]
    AudioClip m_virusAttackSoundEffect = null;
    AudioSource m_soundSource;

    #region ゲッター

    public GameObject Player
    {
       get { return m_tragetObject; }
    }

    public Animator RexAnimator
    {
       get { return m_animator; }
    }

    public E_RexStateNum RexNowState
    {
       get { return m_nowState; }
       set { m_nowState = value; }
    }

    public Vector3 pos
    {
        get { return m_pos; }
        set { m_pos = value; }
    }

    public Vector3 playerPos
    {
        get { return m_tragetPos; }
        set { m_tragetPos = value; }
    }

    #endregion

    // Use this for initialization
    void Start()
    {
        m_animator = gameObject.GetComponent<Animator>();
        // The scene lookup replaces any Inspector assignment.
        m_tragetObject = GameObject.Find("Player");

        if (m_virusAttackSoundEffect == null)
        {
            Debug.LogError("ボスのSEを入れてください");
        }

        m_soundSource = GetComponent<AudioSource>();
        if (m_tragetObject == null)
        {
            Debug.Log("ターゲットオブジェクトがnull");
        }
        // Needs m_animator, fetched above, because it plays the Walk clip.
        RexTrackStart();

        m_tragetPos = m_tragetObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        m_pos = gameObject.transform.position;
    }

    //尻尾攻撃開始
    public void RexTailAttckStart()
    {
        if( m_nowState == E_RexStateNum.TailAttackState )
        {
            return;
        }

        m_nowState = E_RexStateNum.TailAttackState;
        m_animator.Play( "TailAttack", 0, 0.0f );
    }

    //追跡開始
    public void RexTrackStart()
    {
        m_nowState = E_RexStateNum.TrackState;
        m_animator.Play( "Walk", 0, 0.0f );
    }

    //ウイルス攻撃開始
    public void RexVirusAttackStart()
    {
        if( m_nowState == E_RexStateNum.VirusAttackState )
        {
            return;
        }

        m_nowState = E_RexStateNum.VirusAttackState;
        m_animator.Play( "VirusAttack", 0, 0.0f );
        // Because of the guard above, the virus SE plays once per entry into the state.
        m_soundSource.PlayOneShot( m_virusAttackSoundEffect );
    }

    //ノックバック開始
    public void RexKnockBackStart()
    {
        m_nowState = E_RexStateNum.KnockBackState;
        m_animator.Play( "KnockBack", 0, 0.0f );
    }
}
