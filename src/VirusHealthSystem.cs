/*
 * Applies incoming damage to the CharacterStatus HP, with invincibility frames. An accepted hit
 * lowers HP and calls ObjectDeath at zero or below. It then restarts invincibility, adds energy to
 * the player's needle special gauge, and asks the parent's VirusCleanEffectPop for a cleanse
 * effect. Update lowers the invincibility count by one each frame and clamps it at zero.
 */
using UnityEngine;

/// <summary>
/// コンポーネント状態取得
/// </summary>
[RequireComponent(typeof(CharacterStatus))]
[RequireComponent(typeof(ObjectDeath))]
public class VirusHealthSystem : MonoBehaviour
{
    private CharacterStatus m_status;   //ステータス

    [SerializeField, Header("最大無敵時間")]
    private int m_maxInvincibleTime = 30;
    [SerializeField, Header("無敵時間")]
    private int m_invincibleTime;

    private void Start()
    {
        m_status = GetComponent<CharacterStatus>();
    }

    public void ModifyHealth(int _attackPower)
    {
        //無敵であれば
        if(m_invincibleTime > 0)
        {
            return;
        }

        //体力の減少
        Damage(_attackPower);
        VirusDecision();
    }

    private void Update()
    {
        InvicibleTimeDecrease();
    }

    private void InvicibleTimeDecrease()
    {
        //無敵時間を減らす
        m_invincibleTime--;

        //0以下にならないように補正
        if(m_invincibleTime <= 0)
        {
            m_invincibleTime = 0;
        }
    }

    /// <summary>
    /// 体力の増減
    /// </summary>
    /// <param name="_attackPower"></param>
    private void Damage(int _attackPower)
    {
        //マイナスにする
        _attackPower *= -1;

        //最大を超えないように補正
        if (m_status.Hp + _attackPower > m_status.MaxHp)
        {
            _attackPower = m_status.MaxHp - m_status.Hp;
        }

        //体力を減少
        m_status.Hp += _attackPower;

        if (m_status.Hp <= 0)
        {
            GetComponent<ObjectDeath>().Death();
        }

        // Invincibility is reset even when this hit has triggered death.
        m_invincibleTime = m_maxInvincibleTime;
    }

    private void VirusDecision()
    {
        //ニードルの取得処理 -> ない場合は何もしない
        NeedleSpecialSkill _specialSkill = GameObject.Find("Player/NeedleDevice").GetComponent<NeedleSpecialSkill>();
        if (_specialSkill == null) { return; }

        //特殊攻撃ゲージを増やす
        _specialSkill.IncreaseEnergy();

        //ウイルス浄化エフェクトを発生させる
        VirusCleanEffectPop _virusCleanEffect = gameObject.transform.parent.GetComponent<VirusCleanEffectPop>();
        if(_virusCleanEffect != null)
        {
            _virusCleanEffect.PopVirusCleanEffect();
        }
    }
}
