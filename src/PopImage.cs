/*
 * Keeps the Image hidden until the player's HP is at or below zero, then shows it m_time seconds
 * later.
 */
using UnityEngine;

//--------------------------------------------
// プレイヤーのHPが0になったときバットエンド画像をだす
//--------------------------------------------
public class PopImage : MonoBehaviour
{
    // 表示までの時間
    [SerializeField]
    [Header("クリアアニメーションの時間")]
    private float m_time = 1.65f;
    private UnityEngine.UI.Image m_image;
    private CharacterStatus m_status;

    void Start ()
    {
        // イメージを取得
        m_image = GetComponent<UnityEngine.UI.Image>();

        // 表示しない
        m_image.enabled = false;

        m_status = GameObject.Find("Player").GetComponent<CharacterStatus>();
    }

    // HPゲージが0のとき真っ黒に
    private void Update()
    {
        // もしゲージが残っているなら
        if (m_status.Hp > 0)
        {
            // Every frame with HP at or below zero schedules another Create call. The image first
            // appears m_time seconds after HP first reaches zero and then stays shown.
            return;
        }

        // 数秒飾った後バットエンドを表示する
        Invoke("Create", m_time);
    }

    // 画像を表示する
    private void Create()
    {
        m_image.enabled = true;
    }
}
