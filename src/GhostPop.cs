using UnityEngine;

/// <summary>
/// 一定間隔で自身の座標に生成処理を呼ぶ
/// </summary>
public class GhostPop : PopSystem
{
    [SerializeField, Header( "生成座標" )]
    Vector3 m_popPos;

    [SerializeField, Header( "生成時間" )]
    float m_popWait;

    /// <summary>
    /// Counted in frames, not seconds, so the spawn interval depends on frame rate; at 60 fps a
    /// wait of 120 is about two seconds.
    /// </summary>
    float m_popCount;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        m_popCount++;
        if( m_popCount > m_popWait )
        {
            // Spawns at the current position, replacing any inspector value of m_popPos each time.
            m_popPos = gameObject.transform.position;
            Pop( m_popPos );
            m_popCount = 0;
        }
    }
}
