/*
 * Sets the flag every frame the sibling CharacterStatus reports zero or negative hit points.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterStatus))]

public class FlgSystem_HitPoint : FlgSystem
{
    private CharacterStatus m_status;

    private void Awake()
    {
        m_status = GetComponent<CharacterStatus>();
    }

    private void Update()
    {
        if(m_status.Hp <= 0)
        {
            m_flg = true;
        }
    }

}
