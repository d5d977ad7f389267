/*
 * Makes a ghost wander inside the BoxCollider area of its parent object while GhostState is
 * walking. It picks a random XZ point within the box around the parent's position, pushes the
 * Rigidbody toward it and turns to face the movement. On arrival it waits m_waitTime seconds
 * before picking a new point. Touching another Ghost-tagged object picks a new point and starts
 * the wait at once.
 */
using UnityEngine;
using System;

/// <summary>
/// 指定エリア内を徘徊する処理
/// </summary>
[RequireComponent(typeof(GhostState))]
public class WalkAroundState : MonoBehaviour
{
    GhostState m_ghostState;

    float m_elapsedTime;
    
    [SerializeField, Header( "移動速度")]
    private float m_walkSpeed = 1f;

    [SerializeField, Header("到着までの距離")]
    private float m_arriveLen = 0.5f;

    [SerializeField, Header("待ち時間")]
    private float m_waitTime = 5f;

    [SerializeField, Header("目的地")]
    private Vector3 m_destinationPos = Vector3.zero;

    private Vector3 m_veloctiy = Vector3.zero;
    private Vector3 m_direction = Vector3.zero;
    [SerializeField, Header("見る座標")]
    private Vector3 m_LookPos = new Vector3( 0.0f, 0.0f, 0.0f );


    private Vector3 m_startPos = Vector3.zero;

    /// <summary>
    /// Not serialized, so it is null at Start and set to the parent. The ghost therefore needs a
    /// parent that carries a BoxCollider.
    /// </summary>
    GameObject m_walkAreaObject;

    private bool m_IsArriveFlg;

    Rigidbody m_rigidbody;


    // Use this for initialization
    void Start ()
    {
        if( m_walkAreaObject == null )
        {
            m_walkAreaObject = gameObject.transform.parent.gameObject;
        }

        // Seeding from the current millisecond and this object's ID gives ghosts created in the
        // same millisecond their own first destinations.
        UnityEngine.Random.InitState(DateTime.Now.Millisecond + GetInstanceID());
        // Runs before m_ghostState and m_rigidbody are fetched because it only needs
        // m_walkAreaObject.
        CreateRandomPostion();
        m_ghostState = GetComponent<GhostState>();
        m_rigidbody = GetComponent<Rigidbody>();

        m_startPos = gameObject.transform.position;
        m_startPos.y = 0;
    }

    // Update is called once per frame
    void Update()
    {
        //散歩状態の時だけ実行
        if( m_ghostState.GhostNowState != GhostState.E_GhostStateNum.WalkAroundState )
        {
            return;
        }

        //目的地セット
        if( !m_IsArriveFlg)
        {
            // This vector includes a height difference, but Move zeroes its Y.
            Vector3 MoveVec = m_destinationPos - gameObject.transform.position;
            Move( ref MoveVec);

            //見る座標を出す　子のオブジェクトが動いて判定が変化しているので調節設定
            m_LookPos = gameObject.transform.localPosition + m_walkAreaObject.transform.position;
        }
        else
        {
            // m_elapsedTime counts seconds only while arrived and is reset when a new point is
            // chosen.
            m_elapsedTime += Time.deltaTime;
            if (m_elapsedTime > m_waitTime)
            {
                CreateRandomPostion();
                m_IsArriveFlg = false;
                m_elapsedTime = 0;
            }
        }
    }

    //移動座標セット
    public void CreateRandomPostion()
    {
        // The range is the parent's position ± half the box size on X and Z. For example, position
        // x 10 and size x 4 give an x between 8 and 12. Y is 0 to match the flattened arrival
        // check in Move.
        Vector3 RanPos = new Vector3(UnityEngine.Random.Range(m_walkAreaObject.transform.position.x - m_walkAreaObject.GetComponent<BoxCollider>().size.x / 2.0f, m_walkAreaObject.transform.position.x + m_walkAreaObject.GetComponent<BoxCollider>().size.x / 2.0f), 
                                   0, 
                                   UnityEngine.Random.Range(m_walkAreaObject.transform.position.z - m_walkAreaObject.GetComponent<BoxCollider>().size.z / 2.0f, m_walkAreaObject.transform.position.z + m_walkAreaObject.GetComponent<BoxCollider>().size.z / 2.0f)
                                   );
        m_destinationPos = RanPos; //ランダム生成した座標を目的地にセットする
    }

    //移動操作
    void Move( ref Vector3 _moveVec )
    {
        // The vector is normalized, then scaled by deltaTime, so each frame adds m_walkSpeed ×
        // deltaTime of velocity toward the target, however far away it is.
        _moveVec = _moveVec.normalized * Time.deltaTime;
        _moveVec.y = 0.0f;

        m_rigidbody.AddForce( _moveVec * m_walkSpeed, ForceMode.VelocityChange );

        // Each frame turns 10 × deltaTime of the way toward the heading, about a sixth at 60 fps.
        transform.rotation = Quaternion.Slerp( transform.rotation, Quaternion.LookRotation( _moveVec.normalized ), 10 * Time.deltaTime );

        //目的地に近づいたら到着とする
        Vector3 nowObjectPos = gameObject.transform.position; //オブジェクトの座標
        nowObjectPos.y = 0; //高さに影響されないようにする

        // The check is done in the XZ plane. With m_arriveLen 0.5, being 0.4 away counts as
        // arrived.
        if( Vector3.Distance( nowObjectPos, m_destinationPos ) < m_arriveLen )
        {
            m_IsArriveFlg = true;
        }
    }

    public bool IsArrive
    {
        get
        {
            return m_IsArriveFlg;
        }
    }

    //他のゴーストに当たった時の処理
    void OnTriggerEnter( Collider other )
    {
        if (other.gameObject.tag == "Ghost")
        {
            CreateRandomPostion();
            // Marking the ghost arrived starts the wait instead of walking at once. The elapsed
            // time is not reset, so a wait already under way keeps counting.
            m_IsArriveFlg = true;
        }   
    }
}
