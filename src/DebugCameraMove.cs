/*
 * Drives a free debug camera in LateUpdate. The scroll wheel moves it along its forward axis, a
 * right-button drag turns it, and a middle-button drag slides it along world X and Y. Reverse
 * rebuilds the sign multipliers from the inspector flags every frame, so toggling them at runtime
 * applies at once.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;

public class DebugCameraMove : MonoBehaviour
{
        //各種ムーブ値の初期化。それぞれシリアライズフィールド上に値が出現し、調整可能。

        //Cameraのマウスホイールによる前後移動速度
        [SerializeField,Header( "Cameraの前後移動速度")]
        [Tooltip("マウスのホイールによって動くカメラの前後移動の速度を設定できます。")]
        [Range(0.1f, 50)]
        private float m_wheelSpeed = 1f;

        //Cameraの中クリックドラックによる左右移動速度
        [SerializeField,Header( "Cameraの左右移動速度")]
        [Tooltip("マウスの左クリック+ドラックによって動くカメラの左右移動の速度を設定できます。")]
        [Range(0.1f, 10)]
        private float m_moveSpeed = 0.3f;

    //カメラの位置の上下左右移動速度の反転設定を可能にするための値
    [SerializeField, Header("カメラ移動の左右反転")]
        private bool m_reverseMoveX;
        [SerializeField, Header("カメラ移動の上下反転")]
        private bool m_reverseMoveY;

    private float m_reverseMoveValueX = 1;
    private float m_reverseMoveValueY = 1;

    //Cameraの右クリックドラックによる回転速度
    [SerializeField, Header("Cameraの回転速度")]
        [Tooltip("マウスの右クリック+ドラックによって動くカメラの回転の速度を設定できます。")]
        [Range(0.01f, 3)]
        private float m_rotateSpeed = 0.3f;

    //カメラの位置の上下左右の回転速度の反転を可能にするための値
    [SerializeField, Header("カメラ回転の左右反転")]
        private bool m_reverseRotateX;
        [SerializeField, Header("カメラ回転の上下反転")]
        private bool m_reverseRotateY;

    private float m_reverseRotateValueX = 1f;
    private float m_reverseRotateValueY = 1f;

    //ワールド座標での最初のマウスの入力位置を記憶させるための変数の宣言
    private Vector3 m_lastMousePos;

  //new変数を宣言し、保存しておくための型と変数
    private Vector2 m_newAngle;

    // Start is called before the first frame update
        void Start()
    {

    }

    //Reverse関数の記述
    //カメラがどっち方向にどれくらい動くのか、によって関数内で条件式を持ちながら数値の反転をする
    void Reverse()
    {
        // With the move flags off the factor is -1, so the camera moves against the drag. The
        // rotate flags work the other way round, with off giving +1.
        if (m_reverseMoveX)
        {
            m_reverseMoveValueX = 1f;
        }
        else
        {
            m_reverseMoveValueX = -1f;
        }

        if (m_reverseMoveY)
        {
            m_reverseMoveValueY = 1f;
        }
        else
        {
            m_reverseMoveValueY = -1f;
        }

        if (m_reverseRotateX)
        {
            m_reverseRotateValueX = -1;
        }
        else
        {
            m_reverseRotateValueX = 1;
        }

        if (m_reverseRotateY)
        {
            m_reverseRotateValueY = -1;
        }
        else
        {
            m_reverseRotateValueY = 1;
        }
    }

    //マウスホイールを中心に前後にカメラを動かす関数の記述
    void MoveZCamera()
    {
        float increaseSpeedZ = Input.GetAxis("Mouse ScrollWheel");

        // The scroll value is not scaled by frame time, so each wheel step moves the same distance
        // at any frame rate.
        transform.position += transform.forward * increaseSpeedZ * m_wheelSpeed;
    }

    //マウスの右押しっぱにより回転動作を行うためのカメラ回転操作の関数の記述
    void RotateCamera()
    {
        if (!Input.GetMouseButton(1))
        {
            return;
        }
        //newに順序よくカメラの回転を行うように記述。ドラッグの度に、
        m_newAngle.y = m_newAngle.y + ((Input.mousePosition.x - m_lastMousePos.x) * m_rotateSpeed * m_reverseRotateValueY);
        // Angles accumulate in m_newAngle from pixel deltas. A 10 pixel move right at the default
        // 0.3 adds 3 degrees of yaw, and moving the mouse up lowers x.
        m_newAngle.x = m_newAngle.x - ((Input.mousePosition.y - m_lastMousePos.y) * m_rotateSpeed * m_reverseRotateValueX);
        // m_newAngle is a Vector2, so writing it sets the roll to 0.
        transform.localEulerAngles = m_newAngle;
        m_lastMousePos = Input.mousePosition;
    }

    //マウスの中心クリックにより前後左右上下移動を行うためのカメラ移動操作の関数の記述
    void MoveXYCamera()
    {
        //ホイールクリックがfalseならば、以下を返し、falseでなければ、以下を実行。
        if (!Input.GetMouseButton(2))
        {
            return;
        }

        //z値は0
        Vector2 move = Vector2.zero;

        // The pixel delta is multiplied by sign, speed and frame time. A 100 pixel drag in a 1/60
        // second frame at 0.3 moves 0.5 units, opposite to the drag by default.
        move.x = ((Input.mousePosition.x - m_lastMousePos.x) * m_reverseMoveValueX);
        move.y = ((Input.mousePosition.y - m_lastMousePos.y) * m_reverseMoveValueY);

        //カメラがどれだけ移動するか =スピードとタイム
        move = move * m_moveSpeed * Time.deltaTime;

        // The offset is in world X and Y, not the camera's own axes, and z is left alone.
        transform.position += new Vector3(move.x, move.y, 0f);

        m_lastMousePos = Input.mousePosition;
    }

    //ワールド座標での最初のマウスの入力位置を記憶させるための関数の記述
    void LateUpdate()
    {
        Reverse();

        MoveZCamera();

        // On a button press both the angle and the mouse position are seeded this frame, so the
        // first drag delta is zero and the camera does not jump from stale values.
        if (Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2))
        {
            m_newAngle = transform.localEulerAngles;
            m_lastMousePos = Input.mousePosition;
        }
        RotateCamera();
        // RotateCamera runs first and stores the mouse position, so with both buttons held the pan
        // sees a zero delta and only rotation happens.
        MoveXYCamera();
    }
}
