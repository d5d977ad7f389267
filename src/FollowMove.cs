/*
 * Moves its object straight toward the first object found with the configured tag, and destroys
 * the whole root hierarchy once it is within one unit of that target.
 */
using UnityEngine;

public class FollowMove : MonoBehaviour
{
    /// <summary> 移動対象オブジェクト </summary>
    private GameObject m_target;
    /// <summary> 移動速度 </summary>
    [SerializeField,Header("ターゲットに向かう速度")]
    private float m_moveSpeed;
    /// <summary> 追従するターゲットのタグ名 </summary>
    [SerializeField,Header("追従するターゲットのタグ名")]
    private string m_targetTag;

    /// <summary>
    /// 初期化処理
    /// </summary>
    void Start()
    {
        m_target = GameObject.FindGameObjectWithTag(m_targetTag);
    }

    /// <summary>
    /// 定期処理
    /// </summary>
    void Update()
    {
        //処理関係
        Vector3 moveDiff = m_target.transform.position - gameObject.transform.position;
        if (moveDiff.magnitude < 1.0f)
        {
            Destroy(gameObject.transform.root.gameObject);
            return;
        }
        moveDiff.Normalize();
        // The step is fixed per frame, not per second: a speed of 0.5 moves 0.5 units each Update
        // whatever the frame rate.
        moveDiff *= m_moveSpeed;
        gameObject.transform.position += moveDiff;
    }
}
