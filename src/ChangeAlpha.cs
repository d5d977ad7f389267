/*
 * Pulses the alpha of the Image on the same object. Start forces it to fully transparent, then
 * each frame Change moves m_alpha up or down at one unit per second, and Update writes it back
 * into the color while keeping the RGB values.
 */
using UnityEngine;

public class ChangeAlpha : MonoBehaviour
{
    [SerializeField]
    [Header("最小のアルファ値")]
    private float m_minAlpha = 0.1f;

    [SerializeField]
    [Header("現在のアルファ値")]
    private float m_alpha = 1.0f;

    private UnityEngine.UI.Image m_image;

    /// <summary>
    /// True while the alpha is falling toward m_minAlpha and false while it rises toward 1. Going
    /// from 0.1 up to 1 takes about 0.9 seconds.
    /// </summary>
    private bool m_isChange;

    // Start is called before the first frame update
    void Start()
    {
        m_image = GetComponent<UnityEngine.UI.Image>();
        m_alpha = 0.0f;
        m_image.color = new Color(m_image.color.r, m_image.color.g, m_image.color.b, m_alpha);
    }

    // Update is called once per frame
    void Update()
    {
        Change();
        m_image.color = new Color(m_image.color.r, m_image.color.g, m_image.color.b, m_alpha);
    }

    // 透明度を上げ下げする
    private void Change()
    {
        if (m_isChange)
        {
            m_alpha -= 1f * Time.deltaTime;
            if (m_alpha <= m_minAlpha)
            {
                m_isChange = false;
            }
        }
        else
        {
            m_alpha += 1f * Time.deltaTime;
            if (m_alpha >= 1.0f)
            {
                m_isChange = true;
            }
        }
    }
}
