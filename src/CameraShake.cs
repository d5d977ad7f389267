using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    // 揺れの継続時間
    [SerializeField, Header("揺れの継続時間")]
    private float m_duration;
    // 揺れの大きさ
    [SerializeField, Header("揺れの大きさ")]
    private float m_magnitude;
    // 揺れる前の位置
    private Vector3 m_pos;
    // 動いている揺れの数
    private int m_shakeNum;

    // 画面を揺らす処理
    public void Shake()
    {
        // Each call starts its own coroutine, and nothing stops one that is already running.
        StartCoroutine(DoShake());
    }

    // 画面を揺らす処理を分けて記述
    private IEnumerator DoShake()
    {
        // The start position is captured by the first of overlapping shakes. Every offset is taken
        // from it, so the shake does not drift, and the last shake to end restores it.
        if (m_shakeNum++ == 0)
        {
            m_pos = transform.localPosition;
        }
        Vector3 l_pos = m_pos;
        float l_elapsed = 0f;

        // With m_duration at zero or below, the loop is skipped and the position is only written
        // back.
        while (l_elapsed < m_duration)
        {
            // 現在地を取り出し補完しながら移動させる
            // X方向への位置にランダムな値をX軸分入力
            float x = l_pos.x + Random.Range(-1f, 1f) * m_magnitude;
            // Y方向への位置にランダムな値をY軸分入力
            float y = l_pos.y + Random.Range(-1f, 1f) * m_magnitude;
            // カメラの位置設定
            // x,yはnewしているため加算される
            transform.localPosition = new Vector3(x, y, l_pos.z);

            // deltaTime : 前のフレームからの経過時間。 + Timeの型は、経過時間1秒あたりの経過時間を秒で表しています。
            l_elapsed += Time.deltaTime;

            // 次のフレームまで待つ
            yield return null;
        }

        // 基前の地点に補完している
        if (--m_shakeNum == 0)
        {
            transform.localPosition = l_pos;
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }
}
