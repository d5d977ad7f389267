/*
 * Sets the flag on the frame the chosen mouse button goes down, but only while neither other
 * button is held; Awake stores those other two buttons in the helper fields.
 */
using UnityEngine;

public class FlgSystem_PushMouseButtonDown : FlgSystem
{
    /// <summary>
    /// Member order matters: cast to int these give 0, 1 and 2, read by Input as left, right and
    /// middle.
    /// </summary>
    private enum MouseType
    {
        Left,
        Right,
        Center,
    }

    [SerializeField,Header("True条件になるマウスクリック")]
    private MouseType m_type = MouseType.Left;

    [SerializeField]
    private MouseType mouseType_1;
    [SerializeField]
    private MouseType mouseType_2;

    private void Awake()
    {
        // Runs in Awake, so anything set on the helper fields in the inspector is overwritten.
        switch (m_type)
        {
            case MouseType.Left:
                mouseType_1 = MouseType.Right;
                mouseType_2 = MouseType.Center;
                break;
            case MouseType.Right:
                mouseType_1 = MouseType.Left;
                mouseType_2 = MouseType.Center;
                break;
            case MouseType.Center:
                mouseType_1 = MouseType.Left;
                mouseType_2 = MouseType.Right;
                break;
        }
    }

    private void Update()
    {
        if(Input.GetMouseButtonDown((int)m_type)&&
            !Input.GetMouseButton((int)mouseType_1)&&
            !Input.GetMouseButton((int)mouseType_2))
        {
            m_flg = true;
        }
    }
}
