/*
 * Pulses this mesh's material in red, with alpha rising from 0.2 to 0.4 and falling back at 0.2
 * per second, so each half of the cycle takes one second.
 */
using UnityEngine;

public class ChangeAlphaObject : MonoBehaviour
{
    private MeshRenderer m_meshRenderer;
    private float m_minAlpha = 0.2f;
    private float m_alpha;
    private bool m_isChange;
    // Start is called before the first frame update
    void Start()
    {
        m_meshRenderer = GetComponent<MeshRenderer>();
        // 値の初期化
        m_alpha = m_minAlpha;
        // 赤に加えてアルファを入れてる
        m_meshRenderer.material.color = new Color(1f, 0f, 0f, m_alpha);
    }

    // Update is called once per frame
    void Update()
    {
        m_meshRenderer.material.color = new Color(1f, 0f, 0f, m_alpha);

        ChangeAlpha();
    }

    // アルファを変動させるための処理
    private void ChangeAlpha()
    {
        // フラグがTrueだったとき
        if (m_isChange)
        {
            // α値を下げる
            m_alpha -= 0.2f * Time.deltaTime;
            
            // m_isChange true means fading out. It flips at 0.2 going down and at 0.4 going up.
            if (m_alpha <= m_minAlpha)
            {
                m_isChange = false;
            }

            return;
        }

        m_alpha += 0.2f * Time.deltaTime;
        
        if (m_alpha >= 0.4f)
        {
            m_isChange = true;
        }
    }
}
