/*
 * Once m_flg is set, from the inspector or by ChangeDeleteMode_InTime, counts m_time down each
 * frame and destroys this GameObject.
 */
using UnityEngine;

public class DeleteInTime : MonoBehaviour
{
    //生成時から削除カウントしたいならm_flg = trueでいいと思う
    //トリガー式にしたいならm_flg = falseにしておく
    [SerializeField, Header("オブジェクト削除までのカウントダウンを開始するか ~生成時からカウントする場合trueを入れる~")]
    private bool m_flg;
    [SerializeField, Header("m_flgがtrueになってからオブジェクトを削除するまでの時間")]
    private int m_time;

    public void ChangeDeleteMode_InTime()
    {
        m_flg = true;
    }

    void Start()
    {
    }

    void Update()
    {
        if (!m_flg)
        {
            return;
        }

        // Counts frames, not seconds: 60 means 60 Update calls, so real time depends on frame
        // rate.
        m_time--;

        if (m_time <= 0)
        {
            Destroy(gameObject);
        }
    }
}
