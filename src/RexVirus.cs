/*
 * Moves a projectile through its life. Update counts frames: it destroys the object once
 * m_aliveframe drops below zero, and it keeps the sphere trigger off until m_hitBoxCountTime
 * passes m_HitBoxStartTime. On touching the stage with an effect prefab set, it spawns that prefab
 * and plays the landing sound. On touching the player, it knocks the player back. Either hit
 * destroys the projectile.
 */
using UnityEngine;

public class RexVirus : MonoBehaviour
{
    [SerializeField, Header("当たった時に生成されるウイルス")]
    GameObject m_virusEffectObject;
    [SerializeField, Header("存在している時間")]
    float m_aliveframe;
    [SerializeField, Header("生成ウイルスSE")]
    AudioClip m_virusArriveSoundEffect;
    AudioSource m_soundSource;

    //当たり判定
    private SphereCollider m_HitBox;
    [SerializeField, Header("当たり判定を始める時間")]
    float m_HitBoxStartTime;
    //カウントタイム
    private float m_hitBoxCountTime;

    void Start()
    {
        //サウンドソースをセット
        m_soundSource = GetComponent<AudioSource>();

        // ボスのウイルスの当たり判定を取得
        m_HitBox = GetComponent<SphereCollider>();
        if (m_HitBox == null)
        {
            Debug.LogError("ボスのウイルスの当たり判定が設定されていません");
        }
        //当たり判定をOFFにする
        m_HitBox.enabled = false;

    }

    void Update()
    {
        //カウントダウン
        m_aliveframe--;
        if (m_aliveframe < 0)
        {
            //当たり判定をOFFにする
            m_HitBox.enabled = false;
            Destroy(gameObject);
        }

        //カウントアップ
        m_hitBoxCountTime++;
        // For example, with a start time of 10, the trigger turns on during the 11th Update.
        if (m_hitBoxCountTime > m_HitBoxStartTime)
        {
            //当たり判定をONにする
            m_HitBox.enabled = true;
        }
        else
        {
            m_HitBox.enabled = false;
        }
    }

    void OnTriggerEnter(Collider _collider)
    {
        // With no effect prefab set, a stage hit does nothing and the projectile flies on.
        if (_collider.tag == "Stage")
        {
            if (m_virusEffectObject != null)
            {
                Instantiate(m_virusEffectObject, gameObject.transform.position, Quaternion.identity);
                //サウンド再生
                AudioSource.PlayClipAtPoint(m_virusArriveSoundEffect, gameObject.transform.position);
                m_hitBoxCountTime = 0;
                //当たり判定をOFFにする
                m_HitBox.enabled = false;
                Destroy(gameObject);
            }
            return;
        }

        if (_collider.tag == "Player") {
            //ノックバック処理
            _collider.gameObject.GetComponent<PlayerKnockBack> ().KnockBack ();
            m_hitBoxCountTime = 0;
            //当たり判定をOFFにする
            m_HitBox.enabled = false;
            Destroy (gameObject);
        }
    }
}
