/*
 * Spawns viruses beneath the object once it has landed. OnCollisionEnter sets the ground flag on
 * the first stage contact, and the flag can also be preset in the inspector. Each frame while
 * WalkAroundState.IsArrive is false, a counter rises. When it exceeds m_popWait, the code plays
 * the sound, pops at the offset position and resets the counter.
 */
using UnityEngine;

/// <summary>
/// ウイルスを生成するクラス
/// </summary>
public class VirusPop : PopSystem
{
    Vector3 m_popPos;
    [SerializeField, Header("ずれの座標")]
    float m_offsetPop;

    [SerializeField, Header("生成時間")]
    float m_popWait;
    float m_popCount;

    [SerializeField, Header("地面に着いたかどうかのフラグ")]
    bool m_isOnGround;

    [SerializeField, Header("生成ウイルスSE")]
    AudioClip m_virusArriveSoundEffect;
    AudioSource m_soundSource;

    //　歩き回る状態を取得
    private WalkAroundState m_walkAroundState;

    void Start()
    {
        //サウンドソースをセット
        m_soundSource = GetComponent<AudioSource>();

        // Starting the counter at m_popWait makes the first spawn happen on the first eligible
        // frame. For example, with 120, count 121 pops and resets to 0, and the next pop needs 121
        // more frames.
        m_popCount = m_popWait;

        // 対象の機能を取得
        m_walkAroundState = GetComponent<WalkAroundState>();
    }

    void Update()
    {
        GhostVirusPop();
    }

    private void GhostVirusPop()
    {
        if (!m_isOnGround) { return; }

        if (!m_walkAroundState.IsArrive)
        {
            m_popCount++;

            if (m_popCount > m_popWait)
            {
                m_popPos = gameObject.transform.position;
                // Spawns m_offsetPop units below the object's position.
                m_popPos.y -= m_offsetPop;

                //サウンド再生
                m_soundSource.PlayOneShot(m_virusArriveSoundEffect);

                //生成
                Pop(m_popPos);
                m_popCount = 0;
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(m_isOnGround) { return; }

        //地面に着いたらフラグを立てる
        if(collision.gameObject.tag == "Stage")
        {
            m_isOnGround = true;
        }
    }
}
