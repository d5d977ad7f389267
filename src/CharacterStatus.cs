/*
 * Holds a character's maximum HP, current HP and attack power. Only Hp can be written from
 * outside, and Start resets it to the maximum, replacing any current HP set in the inspector.
 */
using UnityEngine;

// キャラクターのステータスを管理するクラス
public class CharacterStatus : MonoBehaviour
{
    // -- プロパティ
    public int MaxHp
    {
        get
        {
            return m_maxHp;
        }
    }
    public int Hp
    {
        get
        {
            return m_hp;
        }
        // No clamping here. HealthSystem caps healing at MaxHp.
        set
        {
            m_hp = value;
        }
    }
    public int AttackPower
    {
        get
        {
            return m_attackPower;
        }
    }

    // -- シリアライズ
    // 最大HP
    [SerializeField,Header("最大体力")]
    private int m_maxHp = 100;
    // 今のHP
    [SerializeField,Header("現在の体力")]
    private int m_hp = 100;
    // 攻撃力
    [SerializeField,Header("攻撃力")]
    private int m_attackPower = 10;
    // Start is called before the first frame update
    void Start()
    {
        // Hpと最大hpは同じ値で始まるため、ここで値を最大体力に揃えている
        m_hp = m_maxHp;
    }
}
