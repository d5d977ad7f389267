using UnityEngine;

/// <summary>
/// Shows and frees the cursor, the opposite of the hidden, locked state that CursorController sets
/// in Start.
/// </summary>
public class CreateCursor : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // マウスカーソルを表示
        Cursor.visible = true;
        // マウスを制限 = none
        Cursor.lockState = CursorLockMode.None;
    }
}
