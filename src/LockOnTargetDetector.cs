/*
 * Collects "Ghost" and "Rex" objects that enter this trigger into a list whose slot 0 is a null
 * placeholder added in Start, so index 0 means no target. m_element tracks the last filled index.
 * Leaving the trigger, or a RemoveObject call, takes an object out again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LockOnTargetDetector : MonoBehaviour
{
    // --- 変数 ---

    // ターゲット
    [SerializeField, Header("ターゲット")]
    private List<GameObject> m_target = new List<GameObject>();

    //配列の要素番号
    private int m_element;

    // Start is called before the first frame update
    void Start()
    {
        // リストのゼロを解除
        m_target.Add(null);
        
    }

    // --- 関数 ---

    // 当たった際の情報
    protected void OnTriggerEnter(Collider _other)
    {
        // An object already in the list is not added twice.
        if (m_target.Contains(_other.gameObject))
        {
            return;
        }

        // 当たった何らかのオブジェクトがGhostorRexだったら
        if (_other.tag == "Ghost" || _other.tag == "Rex")
        {
           // 情報をリストに格納
             m_target.Add(_other.gameObject);

            // 要素数を一つ加算
            m_element++;
        }
    }
    
    // 外れた際の情報
    protected void OnTriggerExit(Collider _other)
    {
        RemoveObject(_other.gameObject);
    }

    /// <param name="_element">今の必用な要素</param>
    /// <returns>ターゲット取得</returns>
    public GameObject GetTarget(ref int _element)
    {
        // 要素数が上限を超えた場合
        if (_element > m_element)
        {
            // Indices past the last target wrap to 0, the empty slot, and the caller's copy is
            // updated through ref. With three targets, 4 becomes 0.
            _element = 0;
        }

        return m_target[_element];
    }

    // リストの情報を抹消
    /// <param name="_gameObject">抹消するリストのオブジェクト</param>
    public void RemoveObject(GameObject _gameObject)
    {
        // ターゲットに格納されているか
        if (!m_target.Contains(_gameObject))
        {
            return;
        }

        // 指定したオブジェクトがターゲットリスト内にあるインデックスを取得する
        int targetNum = m_target.IndexOf(_gameObject);
        // リスト内にある情報を抹消
        m_target.RemoveAt(targetNum);

        // 要素数を一つ減算
        m_element--;
    }
}
