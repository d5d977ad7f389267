/*
 * Hides and locks the cursor at start. Each frame Escape quits the application, and while m_flg is
 * set the cursor is shown and freed again every frame.
 */
using UnityEngine;

public class CursorController : MonoBehaviour
{
    // カーソルの表示フラグ
    [SerializeField,Header("カーソル表示")]
    private bool m_flg;

    //カーソルの表示
    void Start()
    {
        //カーソルを非表示にする
        Cursor.visible = false;

        //Cursorの移動範囲を設定
        //Lockedだと画面中央で固定、Noneだとマウスの動きに合わせて移動
        Cursor.lockState = CursorLockMode.Locked;
    }

    private void Update()
    {
        // Escapeで抜ける（ビルド時に使用）
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Application.Quit has no effect inside the editor.
            Application.Quit();
        }

        // フラグオフだったら処理しない
        if (!m_flg)
        {
            return;
        }
        //カーソルを表示する
        Cursor.visible = true;

        //Cursorの移動範囲の設定
        Cursor.lockState = CursorLockMode.None;
    }
}
