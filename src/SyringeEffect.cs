/*
 * Mirrors the needle skill's firing state onto this Image, enabling it on frames where IsShot is
 * true and disabling it on all others.
 */
using UnityEngine;
using UnityEngine.UI;

public class SyringeEffect : MonoBehaviour
{

    private Image m_tex;

    /// <summary>
    /// Looked up once in Start through the Player/NeedleDevice path. Update calls IsShot on it
    /// twice per frame.
    /// </summary>
    private NeedleSpecialSkill m_needleSpecialSkill;

    /// <summary>スタート文</summary>
    void Start ()
    {
        // 画像を取得
        m_tex = GetComponent<Image>();

        // 表示しない
        m_tex.enabled = false;

        // 針銃スペシャルスキルを取得
        m_needleSpecialSkill = GameObject.Find("Player/NeedleDevice").GetComponent<NeedleSpecialSkill>();
    }

    /// <summary>更新文</summary>
    void Update () 
    {
        // 針を射出している間表示する
        if (m_needleSpecialSkill.IsShot())
        {
            Display();
        }

        // 針を射出していないなら表示しない
        if (!m_needleSpecialSkill.IsShot())
        {
            Delete();
        }
    }
    
    // 表示する
    private void Display()
    {
        m_tex.enabled = true;
    }

    // 表示しない
    private void Delete ()
    {
        m_tex.enabled = false;
    }
}
