using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen-transition overlay kept across scene loads; only the first instance is kept. Its value
/// runs 0..1 and drives both rotation (0..720 degrees) and size (0..3500), so 0.5 gives 360 degrees
/// and 1750.
/// </summary>
public class FadeManager : MonoBehaviour
{
    /// <summary> m_nowsizeの変動値 </summary>
    static float m_maxsize = 3500;
    /// <summary> m_nowAngleの変動値 </summary>
    static float m_maxAngle = 720;
    /// <summary> フェードの変化推移速度 </summary>
    [SerializeField, Header("フェード変化推移速度")]
    private float m_fadeSpeed = 0.2f;

    /// <summary> 自身のRectTransform </summary>
    [SerializeField]
    RectTransform m_childRectTrans;
    /// <summary> 自身のサイズ </summary>
    float m_nowsize;
    /// <summary> 自身の縮小回転角 </summary>
    float m_nowAngle;

    /// <summary> フェードの状態切り替え </summary>
    [SerializeField]
    FadeTextureChange m_change;

    /// <summary> フェードインフラグ </summary>
    bool m_isFadeIn;
    /// <summary> フェードアウトフラグ </summary>
    bool m_isFadeOut;

    /// <summary> 透過率 </summary>
    [SerializeField,Header("透過率")]
    private float m_nowValue;

    /// <summary> フェードのシングルトン用フラグ </summary>
    static bool m_isFadeInstance = false;
    /// <summary> フェードのシングルトン取得用変数プロパティ </summary>
    public bool IsFadeInstance { get { return m_isFadeInstance; } }

    /// <summary>
    /// 初期化処理
    /// </summary>
    void Start()
    {
        //エラーメッセージ
        if (m_childRectTrans == null)
        {
            Debug.LogError("FadeError : MaskのRectTransformを指定してください");
        }

        //初期化
        m_nowsize = m_childRectTrans.sizeDelta.x;
        // This overwrites the serialized reference, so the child component is the one used.
        m_change = GetComponentInChildren<FadeTextureChange>();

        //シングルトン
        if(m_isFadeInstance == false)
        {
            DontDestroyOnLoad(this);
            m_isFadeInstance = true;
        }
        else
        {
            // The duplicate overlay object goes with its component.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 定期処理
    /// </summary>
    void Update()
    {
        //フェードイン
        if (m_isFadeIn)
        {
            // With speed 0.2 a full fade from 1 to 0 takes about 0.2 seconds; a speed of zero
            // divides by zero.
            m_nowValue -= (Time.deltaTime / m_fadeSpeed);

            if (m_nowValue <= 0.0f)
            {
                m_isFadeIn = false;
                // Clamped so the size and angle never go negative.
                m_nowValue = 0.0f;
            }
        }

        //フェードアウト
        if (m_isFadeOut)
        {
            m_nowValue += (Time.deltaTime / m_fadeSpeed);

            if (m_nowValue >= 1.0f)
            {
                m_isFadeOut = false;
                // Clamped so the size stops at 3500 and the angle at 720.
                m_nowValue = 1.0f;
            }
        }

        //回転角計算
        m_nowAngle = m_maxAngle * m_nowValue;
        //回転角処理
        m_childRectTrans.localEulerAngles = new Vector3(0.0f, 0.0f, m_nowAngle);

        //サイズ計算
        m_nowsize = m_maxsize * m_nowValue;
        //サイズ変更処理
        m_childRectTrans.sizeDelta = new Vector2(m_nowsize, m_nowsize);
    }

    /// <summary>
    /// フェードインの外部メソッド
    /// </summary>
    public void FadeIn()
    {
        // Clearing the opposite flag keeps the two fades from cancelling each other.
        m_isFadeIn = true;
        m_isFadeOut = false;
        m_change.SpriteChange();
    }

    /// <summary>
    /// フェードアウトの外部メソッド
    /// </summary>
    public void FadeOut()
    {
        m_isFadeOut = true;
        m_isFadeIn = false;
        m_change.SpriteChange();
    }

}
