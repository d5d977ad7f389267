using UnityEngine;

public class CameraManager : MonoBehaviour
{
    // --- 変数 ---
    // TPSカメラ
    [SerializeField, Header("TPSCamera")]
    public Camera m_tpsCamera;
    // デバッグカメラ
    [SerializeField, Header("DebugCamera")]
    public Camera m_debugCamera;
    // Canvas
    [SerializeField, Header("Canvas")]
    public GameObject m_canvas;

    // Start is called before the first frame update
    void Start()
    {
        // デバッグカメラはシーン開始時に無効に設定しているため、シーン開始時に自己参照を避けている。
        m_debugCamera.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    // ボタンを押したときにデバッグカメラに切り替える関数
    public void PushButton()
    {
        // Only the TPS camera's enabled flag decides which way the toggle goes, so exactly one
        // camera should be enabled when this runs.
        if (m_tpsCamera.enabled) // 有効であるか  
        {
            // デバッグカメラを有効にしTPSカメラを無効にしている
            m_debugCamera.enabled = true;
            m_tpsCamera.enabled = false;
            // The canvas worldCamera has to follow the active camera, or a camera-space canvas
            // keeps rendering against the disabled one.
            m_canvas.GetComponent<Canvas>().worldCamera = m_debugCamera;
        }
        else
        {
            // TPSカメラを有効にしデバッグカメラを無効にしている
            m_tpsCamera.enabled = true;
            m_debugCamera.enabled = false;
            m_canvas.GetComponent<Canvas>().worldCamera = m_tpsCamera;
        }
    }
}
