/*
 * Sets the green gauge to the player's HP over MaxHp each frame, using the HP remembered from the
 * previous frame.
 */
using UnityEngine;
using UnityEngine.UI;

//-------------------------------
// プレイヤーのHPを緑ゲージで表示する
//-------------------------------
public class PlayerGauge : MonoBehaviour
{
	// 緑ゲージ
	[SerializeField]
	[Header("緑ゲージ")]
	private Image m_greenGauge = null;

    /// <summary>
    /// Holds 100 only until Start copies the real HP. Update passes m_passHp - Hp as the reduction,
    /// so the ratio becomes Hp / MaxHp; for example, HP falling from 80 to 60 gives (80 - 20) / 100
    /// = 0.6.
    /// </summary>
    private float m_passHp = 100f;
    private CharacterStatus m_playerStatus;

    // 緑ゲージをへらす
    public void GreenGaugeReduction(float _reductionValue)
    {
        // これからへらすHPの割合を計算
        float hpRatio = (m_passHp - _reductionValue) / m_playerStatus.MaxHp;

        // 計算結果をゲージに反映
        m_greenGauge.fillAmount = hpRatio;
    }

    // プレイヤーからHPを取得
    void Start ()
	{
		m_playerStatus = GameObject.Find("Player").GetComponent<CharacterStatus>();

        // 過去のプレイヤーの体力を更新
        m_passHp = m_playerStatus.Hp;
    }

    // プレイヤーのHPが減るのと連動してゲージを減らす
    void Update()
	{
        // もし体力が減っていたらゲージを減らす関数を呼ぶ
        GreenGaugeReduction(m_passHp - m_playerStatus.Hp);

        // もし体力が０以下になったら０にする(たまに-になるので)
        if (m_playerStatus.Hp <= 0)
        {
            // The gauge was already set from the negative value this frame, so this clamp only
            // affects later frames.
            m_playerStatus.Hp = 0;
        }

        // 過去のプレイヤーの体力を更新
        m_passHp = m_playerStatus.Hp;
    }
}
