/*
 * Wraps an Effekseer asset: Play spawns it at this object's position and keeps the handle that
 * IsPlay and Stop use, and SetEffekseer loads an asset by name only while none is assigned.
 */
using UnityEngine;
using Effekseer;

public class EasyEffekseerSystem : MonoBehaviour
{
    [SerializeField,Header("Effekseer")]
    private EffekseerEffectAsset m_effectAsset=null;
    private float m_effectSpeed = 1.0f;
    public float EffectSpeed
    {
        get { return m_effectSpeed; }
        // Values outside the open range 0 to 100 are ignored, so 0 or 100 keep the previous speed.
        set
        {
            if(value<=0.0f)
            {
                return;
            }
            if(value>=100.0f)
            {
                return;
            }
            m_effectSpeed = value;
        }
    }

    private EffekseerHandle m_handle;

    public bool IsPlay
    {
        get { return m_handle.exists; }
    }


    public void Play()
    {
        if (m_effectAsset == null)
        {
            return;
        }
        m_handle = EffekseerSystem.PlayEffect(m_effectAsset, transform.position);
        // Speed is copied only here, so changing EffectSpeed later leaves a running effect
        // unchanged.
        m_handle.speed = m_effectSpeed;
    }

    public void Stop()
    {
        m_handle.Stop();
    }

    public void SetEffekseer(string _effekseerName)
    {
        if(m_effectAsset != null)
        {
            return;
        }

        m_effectAsset = (EffekseerEffectAsset)Resources.Load(_effekseerName);
    }

}
