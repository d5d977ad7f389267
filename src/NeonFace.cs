/*
 * Shows the Image when Display is called and hides it again after 300 Update calls while visible.
 * This counts frames, not seconds, so at 60 frames per second it lasts about five seconds.
 */
using UnityEngine.UI;
using UnityEngine;

public class NeonFace : MonoBehaviour
{
    //時間
    private int m_time = 300;

    //UIを管轄するビクトリー画像
    private Image m_image;

    /// <summary>スタート文</summary>
    void Start()
    {
        //UIを取得
        m_image = GetComponent<Image>();

        //最初は落ち込み中
        m_image.enabled = false;
    }

    /// <summary>アップデート文</summary>
    void Update()
    {
        //もし描いているのなら
        if (m_image.enabled)
        {
            //フレームごとに1減っていく
            m_time--;

            //もし時間が0になったら
            if (m_time <= 0)
            {
                //表示しない
                m_image.enabled = false ;

                //300にして戻す
                m_time = 300;
            }
        }
    }

    /// <summary>表示</summary>
    public void Display()
    {
        // Calling this while the image is already shown does not restart the countdown.
        m_image.enabled = true;
    }
}
