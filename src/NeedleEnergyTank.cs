/*
 * Scales this UI object's height by the needle's energy fraction, using the scale captured at
 * Start as the full size.
 */
using UnityEngine;

/// <summary>
/// 針のエネルギー貯蓄タンクUI
/// </summary>
public class NeedleEnergyTank : MonoBehaviour
{
    [SerializeField]
    private Vector3 m_saveScal = Vector3.zero;

    [SerializeField]
    private NeedleSpecialSkill m_skillGauge = null;

	// Use this for initialization
	void Start ()
    {
		if(m_skillGauge == null )
        {
            Debug.LogError( "コンポーネント取得失敗" );
        }
        // Overwrites whatever m_saveScal held in the Inspector.
        m_saveScal = transform.localScale;
    }

    // Update is called once per frame
    void Update ()
    {
        
        Vector3 scale = m_saveScal;

        // Both values are cast to float so the ratio isn't cut to zero by integer division. For
        // example, 50 of 100 gives 0.5, which halves the Y scale.
        float rate = (float)m_skillGauge.GetSpecialSkillEnergy / (float)m_skillGauge.GetSpecialSkillMaxEnergy;

        scale.y *= rate;

        transform.localScale = scale;
	}
}
