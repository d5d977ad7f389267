/*
 * Turns a UI Image into a hover button. Pointer enter swaps in the selected sprite, fires
 * m_selectEvent and sets m_selectFlg, while pointer exit restores the normal sprite, fires
 * m_exitEvent and clears the flag. While the flag is set, Update fires m_clickEvent on a left
 * mouse press and calls SelectStay each frame. The three protected virtual methods let subclasses
 * replace the sprite swaps or add per-frame work while hovered.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class SelectTextBox : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    // Inspectorでどの絵を欠けるかを決めるクラス
    [System.Serializable]
    private class SetImageSpriteList
    {
        /// <summary>
        /// Both sprites are set in the Inspector and are only read through the properties below.
        /// </summary>
        [SerializeField]
        [Header("通常時の画像")]
        private Sprite m_normalImage;

        [SerializeField]
        [Header("選択中の画像")]
        private Sprite m_selectImage;

        // 普通時の絵を返す
        public Sprite GetNormalImage{ get { return m_normalImage; } }

        // 選択時の絵を返す
        public Sprite GetSelectImage { get { return m_selectImage; } }
    }

    // 選択されているフラグ
    private bool m_selectFlg;

    // 選択できる絵を格納してるやつ
    [SerializeField]
    [Header("セットする画像")]
    private SetImageSpriteList m_setImageList;

    // セットする画像
    private Image m_image;

    // クリック時に実行される奴
    [SerializeField]
    [Header("クリック時に実行")]
    private UnityEvent m_clickEvent=new UnityEvent();

    // セレクトされた時に実行される奴
    [SerializeField]
    [Header("選択時に実行")]
    private UnityEvent m_selectEvent=new UnityEvent();

    // 選択が外れた時に実行される奴
    [SerializeField]
    [Header("選択解除時に実行")]
    private UnityEvent m_exitEvent=new UnityEvent();

    // 画像の取得
    private void Start()
    {
        m_image = gameObject.GetComponent<Image>();
    }

    /// <summary>
    /// Clicks come from polling Input each frame, so they count only while m_selectFlg is set. The
    /// click event runs before SelectStay in the same frame.
    /// </summary>
    void Update ()
	{
        // もし選択されているのなら
        if (m_selectFlg)
        {
            // もしマウスの左ボタンが押されたのなら
            if (Input.GetMouseButtonDown(0))
            {
                // クリックイベントの処理
                m_clickEvent.Invoke();
            }
            // 選択時のイベントを実行
            SelectStay();
        }
    }

    //ポインタが触れた時のイベント処理 
    public void OnPointerEnter(PointerEventData eventData)
    {
        // 選択時のイベント処理
        SelectEnter();
        // Inspecterに登録したUnityEventを実行
        m_selectEvent.Invoke();
        // 選択しているフラグをオンにする
        m_selectFlg = true;
    }

    ////ポインタが外れた時のイベント処理
    public void OnPointerExit(PointerEventData eventData)
    {
        //選択終了時のイベント処理
        ExitEnter();
        // Inspecterに登録したUnityEventを実行
        m_exitEvent.Invoke();
        // 選択しているフラグをオフにする
        m_selectFlg = false;
    }

    // 選択したときに黄色くする
    protected virtual void SelectEnter()
    {
        // 画像のセット
        m_image.sprite = m_setImageList.GetSelectImage;
    }

    // 選択を解除したイベント処理
    protected virtual void ExitEnter()
    {
        // 画像のセット
        m_image.sprite = m_setImageList.GetNormalImage;
    }

    // 選択されている間実行される処理
    protected virtual void SelectStay()
    {

    }
}
