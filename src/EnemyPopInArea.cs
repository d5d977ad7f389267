using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// プレイヤーがエリアに入った時に、エリア内に敵を生成して生存数を数えるクラス
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class EnemyPopInArea : PopSystem
{
    [SerializeField, Header("生成数")]
    private int m_popNum = 1;

    //生成したか
    private bool m_isPop;

    //生成した敵のリスト
    private List<GameObject> m_popEnemyList = new List<GameObject>();

    //生成するエリア
    private BoxCollider m_area;

    void Start()
    {
        m_area = GetComponent<BoxCollider>();
    }

    private void OnTriggerEnter(Collider other)
    {
        //一度生成していたら何もしない
        if (m_isPop || other.tag != "Player")
        {
            return;
        }
        m_isPop = true;

        for (int i = 0; i < m_popNum; i++)
        {
            //エリアの箱の中のランダムな座標に生成
            Vector3 popPos = transform.position;
            popPos.x += Random.Range(-m_area.size.x / 2.0f, m_area.size.x / 2.0f);
            popPos.z += Random.Range(-m_area.size.z / 2.0f, m_area.size.z / 2.0f);
            Pop(popPos);
        }
    }

    /// <summary>
    /// Pops as a child of this area, so a ghost walks inside this area's box.
    /// </summary>
    public override void Pop(Vector3 _popPos)
    {
        GameObject popObject = Instantiate(m_popObject, transform);
        popObject.transform.position = _popPos;
        m_popEnemyList.Add(popObject);

        //生存数を一体分増やす
        EnemyAliveNum aliveNum = GameObject.Find("EnemyManager").GetComponent<EnemyAliveNum>();
        if (popObject.tag == "Ghost")
        {
            aliveNum.m_ghost.Plus(1);
        }
        else if (popObject.tag == "Rex")
        {
            aliveNum.m_rex.Plus(1);
        }
    }

    /// <summary>
    /// null until the enemies have popped; then how many of them still exist with the tag ("all":
    /// any tag).
    /// </summary>
    public int? GetAliveEnemyNum(string _tagName)
    {
        if (!m_isPop)
        {
            return null;
        }

        int num = 0;
        foreach (GameObject enemy in m_popEnemyList)
        {
            if (enemy != null && (_tagName == "all" || enemy.tag == _tagName))
            {
                num++;
            }
        }
        return num;
    }
}
