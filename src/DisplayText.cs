/*
 * Types a list of messages into a Text one character per frame, blinks a click icon when a message
 * is done, and advances either on a left click or when a message's FlgSystem raises Flg. Each
 * frame Update runs ShowMessage, IconFlash and NextUpdateSetting in that order, and all three
 * share the index m_nowListNum. On click, a message marked CloseMessageDisplay lowers the parent's
 * TextWindowScaling, and a message whose condition flag is set raises it again before moving on.
 * After the last message the window is lowered and the component disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class DisplayText : MonoBehaviour
{
    /// <summary>
    /// Message is a struct, so writing through m_messageList[i] changes the element stored in the
    /// array, as happens when CloseMessageDisplay is cleared.
    /// </summary>
    [System.Serializable]
    public struct Message
    {
        [Header("テキスト内容")]
        [TextArea]
        public string Content;

        [Header("この次のメッセージに行く際、条件があるか？")]
        public FlgSystem IsNextMessage;

        [Header("このメッセージ表示後TextMessageを閉じるか？")]
        public bool CloseMessageDisplay;
    };

    //アイコン用フレーム
    private int m_nowIconFrame = 60;

    //Unity上にてアイコンの点滅間隔を決める
    [SerializeField]
    [Range(1, 180)]
    [Header("アイコン点滅間隔フレーム")]
    private int m_iconFlashFrame = 60;

    //テキスト文で表示するすべてのメッセージのリスト
    [SerializeField]
    [Header("表示するすべてのメッセージ")]
    private Message[] m_messageList;

    //現在、出しているテキストが何処のメッセージか
    [SerializeField]
    private int m_nowListNum;
    
    //メッセージの文字数次第でテキストの中身を消していく
    private int m_nowMessageNum;

    //メッセージをすべて書くかのフラグ
    private bool m_showAllMessage;

    //テキスト、テキストボックス、アイコンの3つのスクリプトを用意
    private Text m_display;
    private TextWindowScaling m_textWindowBoxScal;
    private Image m_clickIcon;
    
    void Start ()
    {
        m_display = GetComponent<Text>();
        m_textWindowBoxScal = transform.parent.gameObject.GetComponent<TextWindowScaling>();
        // Found by name anywhere in the scene. IconFlash toggles it and NextMessage hides it.
        m_clickIcon = GameObject.Find("ClickIcon").GetComponent<Image>();

        //テキストオーバーフラグが立っているときにTrueがないと問題が起きるので
        for (int i = 0; i < m_messageList.Length; i++)
        {
            //その対策
            if (m_messageList[i].CloseMessageDisplay && m_messageList[i].IsNextMessage == null)
            {
                Debug.LogError("MessageList[" + i + "]のCloseMessageDisplayがTrueになっていますが\n" +
                               "FlgSystem(条件)がアタッチされていません。\n" +
                               "☆ヒエラルキー -> Canvas -> Panel -> TextBox -> Textからのエラーメッセージ");
            }
        }
        
        //テキストが流れる前に何故かアイコンが点滅し始めるので、それを回避
        m_nowIconFrame = m_iconFlashFrame;
    }

    void Update ()
    {
        // ShowMessage draws m_nowMessageNum characters and then increments the counter. For "abc"
        // the frames show "", "a", "ab", "abc", and m_showAllMessage is set on the "ab" frame,
        // when the counter reaches 3. Once the counter passes the length, nothing more is drawn
        // until NextMessage resets it.
        ShowMessage();
        // Counts down only when typing is done and the current message has no condition. Every
        // m_iconFlashFrame frames it toggles the icon, so 60 gives 60 frames on and 60 frames off.
        IconFlash();
        NextUpdateSetting();
    }

    //メッセージを順番に送る関数
    private void ShowMessage()
    {
        //表示するメッセージがあるなら
        if (m_nowMessageNum <= m_messageList[m_nowListNum].Content.Length)
        {
            //メッセージの文字数次第でテキストの中身を消していく
            m_display.text = m_messageList[m_nowListNum].Content.Substring(0, m_nowMessageNum);

            //テキストに渡す文字数を増やしていき、
	        //1が更新の1秒なので、flameの間隔が短いと
	        //表示される文字数は多くなるので
	        //遅くしないとテキストが一気に表示されてしまう。
	        //60フレームが上限
            m_nowMessageNum++;

            //もしいい数までいったら
            if (m_nowMessageNum >= m_messageList[m_nowListNum].Content.Length)
            {
                //終わったぞ記録用
                m_showAllMessage = true;
            }
        }
    }

    //テキストを打ち終わったときの処理
    private void IconFlash()
    {
        //もしメッセージをすべて表示し終わった上に条件などが添加されていないなら
        if (m_showAllMessage && m_messageList[m_nowListNum].IsNextMessage == null)
        {
            //アイコンの点滅処理を行う
            m_nowIconFrame--;

            //もし点滅時間に達したら
            if (m_nowIconFrame <= 0)
            {
                //点滅する
                m_clickIcon.enabled = !(m_clickIcon.enabled);

                //もう一度カウントする
                m_nowIconFrame = m_iconFlashFrame;
            }
        }
    }

    //アップデートのときの設定
    private void NextUpdateSetting()
    {
        //テキストメッセージ分繰り返す
        for (int i = m_nowListNum; i < m_messageList.Length; i++)
        {
            //(条件メソッドを持つ)変数の中身が空じゃなかったら
            if (m_messageList[i].IsNextMessage != null)
            {
                //もしFlgの中身が立っていたら
                if (m_messageList[i].IsNextMessage.Flg)
                {
                    //処理中のメッセージリス番号にその番号を入れてループを抜け出す
                    m_nowListNum = i;
                    // The scan starts at the current index, so a raised flag can only keep or move
                    // the reading position forward, landing on the first message from here whose
                    // FlgSystem has Flg set.
                    break;
                }
            }
        }

        //もしマウスの左クリックを入れたら、かつメッセージを出し終わっていたら
        if (Input.GetMouseButtonDown(0) && m_showAllMessage)
        {
            //もしこのテキストボックスを下げる設定にしていたのなら
            if (m_messageList[m_nowListNum].CloseMessageDisplay)
            {
                //テキストボックスのスケールを小さくして
                m_textWindowBoxScal.PopDown();

                //そして下げた記録に入れる(*障害に添加した場合、テキスト表示に別の効果をかけられるようになる)
                m_messageList[m_nowListNum].CloseMessageDisplay = false;
            }
            //もし次の処理へ行くフラグを持っていないのなら
            else if (m_messageList[m_nowListNum].IsNextMessage == null)
            {
                //次のメッセージへ移行する
                NextMessage();
            }
        }
        //もし直前にテキストボックスが下がってしまっているならば
        else if (m_messageList[m_nowListNum].IsNextMessage != null && m_messageList[m_nowListNum].IsNextMessage.Flg)
        {
            // With the condition met, a window that is already up means the next message starts.
            // Otherwise the text is cleared and the window raised. IsPopUp only turns true when
            // that animation ends, so a later frame takes the NextMessage path.
            if (m_textWindowBoxScal.IsPopUp)
            {
                NextMessage();
                return;
            }
            
            //テキスト情報を空にして
            m_display.text = "";

            //テキストボックスを上げる
            m_textWindowBoxScal.PopUp();
        }
    }

    //次のメッセージへ移る
    private void NextMessage()
    {
        //次のメッセージに移行
        m_nowListNum++;

        //もしすべてのメッセージを読んで終わったら
        if (m_nowListNum >= m_messageList.Length)
        {
            //テキストウインドウを下げる
            m_textWindowBoxScal.PopDown();

            //このスクリプトの効果を切る
            enabled = false;
        }
        //まだメッセージが残っているなら普通に移行する
        else
        {
            //もし添加物があれば
            if (m_messageList[m_nowListNum].IsNextMessage != null)
            {
                //添加物の効果を有効にする
                m_messageList[m_nowListNum].IsNextMessage.enabled = true;
            }

            //メッセージの場所を0にして、
            m_showAllMessage = false;
            m_display.text = "";
            // Resetting the counter makes the next ShowMessage start the new message from an empty
            // string.
            m_nowMessageNum = 0;
            
            //アイコンを非表示にする
            m_clickIcon.enabled = false;
        }
    }
}
