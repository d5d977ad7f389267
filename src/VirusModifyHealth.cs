/*
 * Makes the virus a damage zone. While the player stays inside the trigger, it hits the player's
 * HealthSystem with this virus's AttackPower and plays the audio. After each hit, further hits
 * wait m_maxWaitTime Update frames, because Update counts m_waitTime down to zero.
 */
using UnityEngine;

/// <summary>
/// コンポーネント状態取得
/// </summary>
[RequireComponent(typeof(CharacterStatus))]
public class VirusModifyHealth : MonoBehaviour
{
    private CharacterStatus m_status;    //ステータス

    [SerializeField, Header("ウイルスの効果が有効になるまでの最大時間")]
    private int m_maxWaitTime;
    private int m_waitTime;

    [SerializeField, Header("オーディオソース")]
    AudioSource m_audioSource;

    private void Start()
    {
        m_status = GetComponent<CharacterStatus>();
    }

    private void OnTriggerStay(Collider _collider)
    {
        //プレイヤー意外が判定内に入った場合は実行しない
        if (_collider.gameObject.tag != "Player") { return; }

        if(m_waitTime > 0) { return; }

        // Setting the cooldown before applying damage means a player without HealthSystem still
        // starts the wait.
        m_waitTime = m_maxWaitTime;

        if (m_audioSource != null)
        {
            m_audioSource.Play();
        }

        HealthSystem _health = _collider.gameObject.GetComponent<HealthSystem>();
        if (_health != null)
        {
            _health.ModifyHealth(m_status.AttackPower);
        }
    }

    private void Update()
    {
        if(m_waitTime > 0)
        {
            m_waitTime--;
        }
    }
}
