/*
 * Ensures a fade canvas exists, then shortly after Start finds it by the Fade tag and fades in;
 * scene changes fade out, wait one second, then load the scene picked by the button methods.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{
    [SerializeField, Header("FadeCanvasのプレハブ")]
    private GameObject m_fade;
    void Start()
    {
        // The prefab is instantiated only when its FadeManager reports IsFadeInstance false.
        if (!m_fade.GetComponentInChildren<FadeManager>().IsFadeInstance)
        {
            Instantiate(m_fade);
        }

        //一度実行してから"Fade"タグのオブジェクトを取得させる
        //0.02秒くらい遅らせて
        Invoke("FindFadeObject", 0.02f);
    }

    //FadeObjectを探してフェードインする
    void FindFadeObject()
    {
        // Replaces the prefab reference with the scene instance, so SceneChange called before this
        // acts on the prefab.
        m_fade = GameObject.FindGameObjectWithTag("Fade");
        m_fade.GetComponent<FadeManager>().FadeIn();
    }


    /// <summary>
    /// async void: callers return at once and the load happens about 1000 ms later.
    /// </summary>
    private async void SceneChange(string _sceneName)
    {
        m_fade.GetComponent<FadeManager>().FadeOut();
        //1000ミリ秒止める
        await Task.Delay(1000);
        SceneManager.LoadScene(_sceneName);
    }

    //---------ここからボタン実装用の関数-----------

    public void StartStage()
    {
        SceneChange("Stage1-1");
    }

    public void StartClear()
    {
        SceneChange("ClearScene");
    }

    public void StartTitle()
    {
        SceneChange("TitleScene");
    }


    public void EndGame()
    {
        Application.Quit();
    }
}
