/*
 * Base flag: subclasses set m_flg from their own condition, and on the next physics step the
 * listed FlgSystems are enabled and this one disables itself, chaining triggers.
 */
using UnityEngine;

//FlgSystemを継承する場合はStart関数の内容に注意！！
public class FlgSystem : MonoBehaviour
{
    [SerializeField,Header("現在のフラグ")]
    protected bool m_flg;
    public bool Flg
    {
        get { return m_flg; }
    }

    [SerializeField,Header("このScriptがTrueになったらアクティブ状態にするにするFlg")]
    protected FlgSystem[] m_flgList;


    void Start()
    {

    }

    private void FixedUpdate()
    {
        //フラグが一回でもtrueになったら
        //自身の機能をオフにして、インスペクターにある切り替えたいものを切り替える
        if (m_flg)
        {
            for(int i=0;i<m_flgList.Length;i++)
            {
                m_flgList[i].enabled = true;
            }
            // Disabling stops both this FixedUpdate and subclass Updates, so activation runs once.
            this.enabled = false;
        }
    }

}
