/*
 * Scales its object up to full size or down to zero with iTween, using two argument tables built
 * in Start. PopUp ignores calls while a scale-up is running and marks the window as up only when
 * iTween calls PopUpAnimationEnd at the end. PopDown acts only when the window counts as up, and
 * marks it down at once.
 */
using System.Collections;
using UnityEngine;

//------------------------------------
// テキストウインドウスケール設定クラス
//------------------------------------

//アタッチするオブジェクトが複数あると、処理が21倍速になるので
[DisallowMultipleComponent]
public class TextWindowScaling : MonoBehaviour
{
    //上げ下げの細かい設定
    Hashtable m_popUp = new Hashtable();
    Hashtable m_popDown = new Hashtable();

    //上がっているのなら
    private bool m_isPopUp = true;
    /// <summary>
    /// Stays false from the start of PopDown until a later scale-up finishes, so callers polling it
    /// see the window as up only after the 0.7 second animation.
    /// </summary>
    public bool IsPopUp
    {
        get { return m_isPopUp; }
    }

    //TextWindowが複数ある場合、ダブルクリックでPopUpが2回呼ばれてしまうので、ダブルクリック対策
    bool protectUpdate;

    void Start()
    {
        //大きさ
        m_popUp.Add("scale", new Vector3(1.0f, 1.0f, 1.0f));
        //時間
        m_popUp.Add("time", 0.7f);
        //動き方
        m_popUp.Add("easeType", "easeOutCubic");
        //終了後に
        m_popUp.Add("oncomplete", "PopUpAnimationEnd");

        //反対
        m_popDown.Add("scale", new Vector3(0.0f, 0.0f, 0.0f));
        //時間
        m_popDown.Add("time", 0.7f);
        //動き方
        m_popDown.Add("easeType", "easeOutCubic");
    }

    //文字ウインドウを表示させる関数
    public void PopUp()
    {
        //プロテクトフラグが立っていたら処理しない
        if (protectUpdate == true)
        {
            return;
        }

        //指定したオブジェクトのスケールを変更させるスクリプト
        iTween.ScaleTo(gameObject, m_popUp);

        //プロテクトする
        protectUpdate = true;
    }

    //表示させて終わったときの処理
    private void PopUpAnimationEnd()
    {
        //プロテクトを外す
        protectUpdate = false;

        //上がっていることにする
        m_isPopUp = true;
    }

    //文字ウインドウを下げる関数
    public void PopDown()
    {
        //上がっていなかったら処理しない
        if (m_isPopUp == false)
        {
            return;
        }

        //情報挿入
        m_isPopUp = false;

        //スケールを変更させる
        iTween.ScaleTo(gameObject, m_popDown);
    }
}
