using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each Damage call sets a red tint that then fades to clear over the next frames.
/// </summary>
public class DamegedEffect : MonoBehaviour
{
    [SerializeField]
    private float m_alpha = 0.5f;
    [SerializeField]
    private float m_red = 0.5f;
    private Image m_tex;

    // Start is called before the first frame update
    void Start()
    {
        m_tex = GetComponent<Image>();
        m_tex.color = Color.clear;
    }

    // Update is called once per frame
    void Update()
    {
        // Lerp with deltaTime as t fades exponentially: at 60 fps each frame keeps about 98% of
        // the tint, so the fade slows near clear.
        m_tex.color = Color.Lerp(m_tex.color, Color.clear, Time.deltaTime);
    }

    public void Damage()
    {
        m_tex.color = new Color(m_red, 0.0f, 0.0f, m_alpha);
    }
}
