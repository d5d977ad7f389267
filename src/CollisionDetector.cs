/*
 * Forwards trigger entries on this object's collider to the handlers wired up in the Inspector
 * through a serializable UnityEvent<Collider>. When m_once is set, only the first entry is
 * forwarded.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// オブジェクトの衝突判定拡張クラス
/// </summary>
[RequireComponent( typeof( Collider ) )]
public class CollisionDetector : MonoBehaviour
{
    [SerializeField, Header( "関数を呼び出すオブジェクト" )]
    private TriggerEvent onTriggerEvent = new TriggerEvent();

    [SerializeField, Header( "このイベントは一度だけ実行する" )]
    private bool m_once;

    /// <summary>
    /// Stays false until the first forwarded entry while m_once is on. It is never reset here, so a
    /// once-only detector fires a single time for the component's lifetime.
    /// </summary>
    bool m_executed;

    void OnTriggerEnter( Collider other )
    {
        if( m_once )
        {
            if(m_executed)
            {
                return;
            }

            m_executed = true;
        }

        // 呼び出された時に実行する処理
        onTriggerEvent.Invoke( other );
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// イベント管理クラス
    /// </summary>
    [Serializable]
    public class TriggerEvent : UnityEvent<Collider> { }
}
