/*
 * Stops every playing source in the inherited m_audioSource list, then starts the one at index
 * m_bossFightNum.
 */
using UnityEngine;

/// <summary>
/// ゲームシーンのBGM（ボス戦で切り替える）
/// </summary>
public class BGM_GameScene : BGM_Switch
{
    [SerializeField, Header("ボス戦の音源の番号")]
    private int m_bossFightNum = 1;

    //ボス戦のBGMに切り替える
    public void PlayBGM_InGameBossFight()
    {
        //再生中の音源を止める
        foreach (AudioSource audioSource in m_audioSource)
        {
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }
        }

        //ボス戦の音源を再生する
        m_audioSource[m_bossFightNum].Play();
    }
}
