/*
 * Sets the flag as soon as the sibling NeedleSpecialSkill reports a positive ActivationTime,
 * polled each frame.
 */
using UnityEngine;


[RequireComponent(typeof(NeedleSpecialSkill))]

public class FlgSystem_NeedleSkill : FlgSystem
{
    private NeedleSpecialSkill m_needle;

    private void Awake()
    {
        m_needle = GetComponent<NeedleSpecialSkill>();
    }

    private void Update()
    {
        if(m_needle.ActivationTime>0)
        {
            m_flg = true;
        }
    }
}
