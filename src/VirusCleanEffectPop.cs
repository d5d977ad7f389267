using UnityEngine;

/// <summary>
/// ウイルスの浄化エフェクトを発生させるクラス
/// </summary>
public class VirusCleanEffectPop : PopSystem
{
    /// <summary>
    /// Frames since the last cleansing effect; starts at zero, so the first effect can only appear
    /// after 250 frames.
    /// </summary>
    private int m_time;
    // Start is called before the first frame update
    void Start()
    {
        m_time = 0;
    }

    // Update is called once per frame
    void Update()
    {
        m_time++;
        if (m_time > int.MaxValue) { m_time = 251; }
    }


    public void PopVirusCleanEffect()
    {
        // Calls within 250 frames of the last effect are dropped, so rapid hits show one effect.
        if (m_time > 250)
        {
            Pop(gameObject.transform.position);
            m_time = 0;
        }
    }
}
