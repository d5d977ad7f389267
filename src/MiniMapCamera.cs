using UnityEngine;

public class MiniMapCamera : MonoBehaviour
{
    [SerializeField]
    // 実際にカメラが動く高さの値の管理
    [Range(10, 50)]
    public float m_posY = 30;

    // プレイヤー
    [SerializeField]
    private GameObject m_target;

    // Start is called before the first frame update
    void Start()
    {
        // 参照が切れている場合プレイヤーを取ってくる
        if (m_target == null)
        {
            m_target = GameObject.FindGameObjectWithTag("Player");
        }
    }

    /// <summary>
    /// LateUpdate reads the player's position after this frame's movement. Only x and z follow the
    /// player, the height stays at m_posY, and the rotation is never changed.
    /// </summary>
    void LateUpdate()
    {
        // 高さはm_posYにした動かないPositionを渡す
        transform.position = new Vector3(m_target.transform.position.x, m_posY, m_target.transform.position.z);
    }
}
