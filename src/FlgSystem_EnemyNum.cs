/*
 * After a delay in frames, polls the sibling EnemyPopInArea for the alive count under the
 * configured tag and sets the flag when it reaches zero or below.
 */
using UnityEngine;

[RequireComponent(typeof(EnemyPopInArea))]

public class FlgSystem_EnemyNum : FlgSystem
{
    [SerializeField, Header("処理するまでの遅延フレーム"), Range(60, 180)]
    private int m_waitFrame = 60;
    [SerializeField,Header("数える対象TagName")]
    private string m_tagName ="all";
    private EnemyPopInArea m_aliveNum = null;

    private void Awake()
    {
        m_aliveNum = GetComponent<EnemyPopInArea>();
        if (m_aliveNum == null)
        {
            Debug.LogError("EnemyAliveNumがアタッチされていません");
        }
    }

    private void Update()
    {
        // No count is read until the delay runs out, so an area that is empty at start does not
        // flag at once.
        if(m_waitFrame>0)
        {
            m_waitFrame--;
            return;
        }

        int? num = m_aliveNum.GetAliveEnemyNum(m_tagName);
        // A null count makes this comparison false, so the flag stays unset.
        if (num <=0)
        {
            m_flg = true;
        }
    }

}
