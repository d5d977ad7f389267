using UnityEngine;

/// <summary>
/// プレイヤーのウイルス掃除
/// </summary>
[RequireComponent(typeof(CharacterStatus))]
public class PlayerClean : MonoBehaviour
{
    // プレイヤーのステータス
    private CharacterStatus m_status;

    // 掃除中か
    private bool m_isClean;
    public bool IsClean
    {
        get { return m_isClean; }
    }

    void Start()
    {
        m_status = GetComponent<CharacterStatus>();
    }

    void Update()
    {
        // 右クリックを押している間は掃除中
        m_isClean = Input.GetMouseButton(1);
    }

    /// <summary>
    /// Trigger messages reach disabled scripts too, so a stopped cleaner checks enabled. The
    /// virus's own invincible frames pace the hits.
    /// </summary>
    private void OnTriggerStay(Collider _collider)
    {
        if (!enabled || !m_isClean)
        {
            return;
        }

        // 触れているウイルスの体力を減らす
        VirusHealthSystem virusHealth = _collider.gameObject.GetComponent<VirusHealthSystem>();
        if (virusHealth != null)
        {
            virusHealth.ModifyHealth(m_status.AttackPower);
        }
    }
}
