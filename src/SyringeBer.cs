/*
 * Fills the syringe gauge with the needle skill's current energy divided by its maximum, reading
 * both from the NeedleSpecialSkill on the NeedleDevice object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SyringeBer : MonoBehaviour
{
    // 注射器ゲージ
    [SerializeField]
    [Header("注射器ゲージ")]
    private  Image m_syringeGauge;

    [SerializeField]
    private float m_syringeMax=100.0f;

    private NeedleSpecialSkill m_needleSkil;

    [SerializeField]
    private int m_syringeCurrent;

    // 注射器ゲージをリセットする
    public void ResetSyringeGauge ()
    {
        // 注射器ゲージと現在値を0にする
        m_syringeGauge.fillAmount = 0.0f;
        m_syringeCurrent = 0;
    }

    void Start ()
    {
        // 注射器ゲージと現在値を0にする
        ResetSyringeGauge();

        // 注射器から最大量を受け取る
        m_needleSkil = GameObject.Find("NeedleDevice").GetComponent<NeedleSpecialSkill>();
        // The serialized default of 100 is replaced here by the skill's maximum before any Update
        // uses it.
        m_syringeMax = m_needleSkil.GetSpecialSkillMaxEnergy;
    }

    /// <summary>
    /// m_syringeCurrent is an int and m_syringeMax is a float, so the division is done in floating
    /// point; 25 / 100 gives 0.25.
    /// </summary>
    void Update ()
    {
        // 注射器から現在値を受け取る
        m_syringeCurrent = m_needleSkil.GetSpecialSkillEnergy;

        // 注射器ゲージに現在値を反映させる
        m_syringeGauge.fillAmount = m_syringeCurrent / m_syringeMax;
    }
}
