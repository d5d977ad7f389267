/*
 * Polls the sibling EnemyPopInArea each frame and, once its count for "all" is non-null, switches
 * the BGM object to boss-fight music.
 */
using UnityEngine;

public class ChangeBGM_BossFight : MonoBehaviour
{
    [SerializeField, Header("BGMオブジェクト")]
    private GameObject m_BGM;
    private bool m_changeFlg = false;

    void Start()
    {
    }

    void Update()
    {
        if (m_changeFlg)
        {
            return;
        }

        //まだ生成されているならば
        if (gameObject.GetComponent<EnemyPopInArea>().GetAliveEnemyNum("all") != null)
        {
            m_BGM.GetComponent<BGM_GameScene>().PlayBGM_InGameBossFight();
            //二回以上呼ばれるのを防ぐ
            m_changeFlg = true;
        }
    }
}
