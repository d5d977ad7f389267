/*
 * Base class whose subclasses call DestroyObject to schedule a target's destruction after a number
 * of frames, and add per-frame logic through DerivedClass_Update.
 */
using UnityEngine;

public class DestroySystem : MonoBehaviour
{
    protected GameObject m_destroyObject;
    [SerializeField,Header("消去までの時間")]
    float m_time;

    protected virtual void DestroyObject(GameObject _destroyObject,float _time)
    {
        m_destroyObject = _destroyObject;
        m_time = _time;
    }

    virtual protected void DerivedClass_Update()
    {

    }

    void Start()
    {
    }

    void Update()
    {
        DerivedClass_Update();

        if(m_destroyObject==null)
        {
            return;
        }

        m_time--;
        // Strict less-than: with m_time 2 the target is destroyed on the third frame after
        // scheduling.
        if(m_time<0)
        {
            Destroy(m_destroyObject);
        }
    }
}
