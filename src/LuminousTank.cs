/*
 * Makes the needle energy tank pulse while the needle's special skill is fully charged. Start
 * finds NeedleSpecialSkill at Player/NeedleDevice, seeds the green and blue channels from the
 * material colour and turns on emission. Each Update while IsShot is true moves both channels
 * together up or down at m_speed per second and writes them as the emission colour.
 */
using UnityEngine;

/// <summary>
/// 針のエネルギー貯蓄タンクが点滅する処理
/// </summary>
public class LuminousTank : MonoBehaviour
{
    [SerializeField, Header("変化速度")]
    float m_speed = 3;

    //色
    Color m_color = new Color(0.0f, 0.0f, 0.0f);

    //マテリアル
    Renderer m_renderer;

    //グラデーションの切り替え
    bool m_isChange;

    //色判定用(緑の値の保持)
    float m_green;
    /// <summary>
    /// Only m_blue decides when the direction turns; m_green moves by the same amounts.
    /// </summary>
    float m_blue;

    //針の必殺技のコンポーネント(外から値を入れず、オブジェクトから取得する)
    NeedleSpecialSkill m_needleSpecialSkill = null;

    // Use this for initialization
    void Start ()
    {
        m_renderer = GetComponent<Renderer>();
        m_needleSpecialSkill = GameObject.Find( "Player/NeedleDevice" ).GetComponent<NeedleSpecialSkill>();
        if( m_needleSpecialSkill == null )
        {
            Debug.LogError( "エラー:ニードルデバイスにNeedleSpecialSkillがアタッチされていません" );
        }
        m_green = m_renderer.material.color.g;
        m_blue = m_renderer.material.color.b;
        m_renderer.material.EnableKeyword( "_EMISSION" ); //エミッションを有効化
    }

    // Update is called once per frame
    void Update ()
    {
        //エネルギーが溜まっていないのなら光らない
        if( !m_needleSpecialSkill.IsShot() )
        {
            // While not charged, the emission keeps its last colour and is not reset.
            return;
        }
        ChangeLuminous();
    }

    /// <summary>
    /// エミッションの色を変化させる
    /// </summary>
    void ChangeLuminous()
    {
        // m_isChange starts false, so the first sweep falls. Rising stops once blue reaches 1.0
        // and falling stops at 0.3. With m_speed 3, one sweep of about 0.7 takes roughly 0.23
        // seconds.
        if( m_isChange )
        {
            m_green += m_speed * Time.deltaTime;
            m_blue += m_speed * Time.deltaTime;

            if( m_blue >= 1.0f )
            {
                m_isChange = false;
            }
        }

        else if( !m_isChange )
        {
            m_green -= m_speed * Time.deltaTime;
            m_blue -= m_speed * Time.deltaTime;

            if( m_blue <= 0.3f )
            {
                m_isChange = true;
            }
        }
        m_color = new Color( 0.0f, m_green, m_blue );
        //最後に渡す
        m_renderer.material.SetColor( "_EmissionColor", m_color );
    }
}
