/*
 * Drains the red gauge toward the player's HP, read as HP / 100. With m_speed 10 it falls 0.1 of
 * the bar per second, then snaps to the HP ratio once it reaches or drops below it.
 */
using UnityEngine;
using UnityEngine.UI;

//-------------------------------
// プレイヤーのHPを赤ゲージで表示する
//-------------------------------
public class HpRedBer : MonoBehaviour
{
	// 赤ゲージ
	[SerializeField]
	[Header("赤ゲージ")]
	private Image m_redGauge = null;

	[SerializeField]
	private float m_speed = 10.0f;

	private CharacterStatus m_playerStatus;

	void Start ()
    {
		m_playerStatus = GameObject.Find("Player").GetComponent<CharacterStatus>();
	}
	
	void Update () 
	{
		// 赤ゲージを減らす
		m_redGauge.fillAmount -= 0.01f * m_speed * Time.deltaTime;

		// 赤ゲージとHPの値が同じになったら
		if (m_redGauge.fillAmount <= m_playerStatus.Hp / 100f)
		{
			m_redGauge.fillAmount = m_playerStatus.Hp / 100f;
		}
	}
}
