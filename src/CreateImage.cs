/*
 * Hides the Image at start and shows it m_time seconds later. It uses Invoke with the method name,
 * so renaming Create would stop the image from appearing.
 */
using UnityEngine;

public class CreateImage : MonoBehaviour
{
    // クリアアニメーションの時間
    [SerializeField]
    [Header("クリアアニメーションの時間")]
    private float m_time = 3.317f;

    private UnityEngine.UI.Image m_image;
    
	void Start ()
    {
        // イメージを取得
        m_image = GetComponent<UnityEngine.UI.Image>();

        // 表示しない
        m_image.enabled = false;

        // クリアアニメーションの時間後に表示する
        Invoke("Create", m_time);
    }

    private void Create ()
    {
        // 表示する
        m_image.enabled = true;
    }
}
