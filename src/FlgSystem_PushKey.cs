/*
 * Sets the flag in any frame the configured key, Space by default, is held.
 */
using UnityEngine;

public class FlgSystem_PushKey : FlgSystem
{
    [SerializeField,Header("True条件になるキー")]
    private KeyCode m_key = KeyCode.Space;

    private void Update()
    {
        if(Input.GetKey(m_key))
        {
            m_flg = true;
        }
    }
}
