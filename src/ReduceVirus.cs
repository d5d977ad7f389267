/*
 * Grows a virus object to scale 4 with an iTween animation, then shrinks it toward a target scale
 * set by its HitBox child's health ratio. Each frame the target is recomputed and, once a frame
 * countdown runs out, lowered by a drain that grows every frame. The scale drops 0.01 per frame
 * until it meets the target, and the object is destroyed at zero.
 */
using System.Collections;
using UnityEngine;

public class ReduceVirus : MonoBehaviour
{
    // ウイルスの次のスケールサイズ
    float m_nextScal;
    float m_initScal = 4.0f;
    // 初期サイズアニメーション変数
    Hashtable m_startAnimation = new Hashtable();
    // ウイルスの当たり判定オブジェクト
    GameObject m_hitBox;
    // 減少推移する時間
    [SerializeField, Header("自動体力減少開始までの時間")]
    int m_deleteStartTime = 0;
    // 何秒ごとに何体力減るのか
    [SerializeField, Header("時間による自動体力量")]
    float m_deleteHPSpeed = 0.0f;
    // 経過時間
    int m_deleteTime = 0;

    private void Start()
    {
        // 初期化
        m_startAnimation.Add("scale", new Vector3(m_initScal, m_initScal, m_initScal));
        m_startAnimation.Add("time", 0.5f);
        m_startAnimation.Add("easeType", "easeOutSine");
        iTween.ScaleTo(gameObject, m_startAnimation);
        m_hitBox = transform.Find("HitBox").gameObject; 
    }

    private void Update()
    {
        // 初期化出来てなかったらreturn
        if(m_hitBox == null)
        {
            return;
        }

        // 次のサイズの大きさ判定
        ChangeNextScal();
        // 大きさの変更
        float scale = gameObject.transform.localScale.x;
        scale -= 0.01f;
        // Never below the target; a scale already under it (the start animation growing it) is left as it is.
        if (scale < m_nextScal)
        {
            scale = gameObject.transform.localScale.x < m_nextScal ? gameObject.transform.localScale.x : m_nextScal;
        }
        gameObject.transform.localScale = new Vector3(scale, scale, scale);

        // サイズが0になったら削除
        if (scale <= 0.0f)
        {
            Destroy(gameObject);
        }
    }

    // 次のサイズの大きさ判定
    void ChangeNextScal()
    {
        // 現在の体力÷最大体力
        float hpRate = (float)m_hitBox.GetComponent<CharacterStatus>().Hp / (float)m_hitBox.GetComponent<CharacterStatus>().MaxHp;
        // 初期サイズ×（現在体力/最大体力）
        m_nextScal = m_initScal * hpRate;

        // 推移スタートしていない
        m_deleteStartTime -= 1;
        // The countdown is in frames: a start time of 60 skips the drain until the 60th
        // ChangeNextScal call.
        if (m_deleteStartTime > 0)
        {
            return;
        }

        // 推移スタート
        m_deleteTime += 1;
        // The drain adds up over time: with speed 0.001, 100 frames after the countdown the target
        // is 0.1 below the health-based scale.
        m_nextScal -= m_deleteHPSpeed * m_deleteTime;
    }
}
