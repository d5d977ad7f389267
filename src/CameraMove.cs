/*
 * Moves a camera pivot onto the player each frame, raised by m_lookPosY, and turns it either by
 * mouse input or toward a locked-on enemy. Targets come from the LockOnTargetDetector under the
 * player, read by the index m_element. Each R press steps that index through the detector's list,
 * and going past the last target wraps to slot 0, which holds no target and so unlocks the camera.
 * While locked, a reticle prefab is parented to the target. Once the player's Hp is 0 or below,
 * the pivot only circles the player.
 */
using UnityEngine;

// カメラを移動させるクラス
public class CameraMove : MonoBehaviour
{
    // --- 変数 ---

    // TPSの回転速度
    [SerializeField, Header("回転速度")]
    private float m_rotSpeed = 2f;

    // カメラの上下の回転の上限角度
    [SerializeField, Header("X回転上限")]
    private float m_maxAngX = 60f;
    // カメラの上下の回転の上限角度
    [SerializeField, Header("X回転下限")]
    private float m_minAngX = -60f;

    // カメラの注視点
    [SerializeField, Header("注視点(Playerの位置から+するYの座標)")]
    private float m_lookPosY = 3f;

    // メインカメラのゲームオブジェクト
    private GameObject m_mainCamera;

    // プレイヤー
    private GameObject m_player;

    // ロックオン検知用のオブジェクト
    private LockOnTargetDetector m_lockOnDetector;

    // ロックオン時のターゲット
    private GameObject m_lockOnTarget;

    // ロックオンフラグ
    private bool m_isLock;

    // 配列のデータ数
    private int m_element;

    // プレイヤーの体力状態
    private CharacterStatus m_characterStatus;

    // ロックオン中のターゲットに表示されるレティクル
    [SerializeField, Header("生成するレティクルのオブジェクトを入れる")]
    private GameObject m_instanceCeticleObject;

    // レティクル
    private GameObject m_reticleObject;

    /// <summary>
    /// Finds the main camera, the "Player"-tagged object, the detector among the player's children
    /// and the player's CharacterStatus. Without a player it returns at once, so the detector and
    /// status stay unset.
    /// </summary>
    void Start()
    {
        // メインカメラを探し出す
        m_mainCamera = Camera.main.gameObject;
        // 見つからない場合はエラー文を出力
        if (m_mainCamera == null)
        {
            Debug.LogError("エラー:ヒエラルキーにMain Cameraがありません");
        }

        // Playerタグを持ったオブジェクトを探し出す
        m_player = GameObject.FindGameObjectWithTag("Player");
        // 見つからない場合エラー文を出力し値を返さない
        if (m_player == null)
        {
            Debug.LogError("エラー:Playerタグが見つかりません");
            return;
        }

        // Playerの子からLockOnTargetDectorを取る
        m_lockOnDetector = m_player.GetComponentInChildren<LockOnTargetDetector>();
        // 取れない場合エラー文を出力し値を返さない
        if (m_lockOnDetector == null)
        {
            Debug.LogError("エラー:PlayerにLockOnTargetDectorがアタッチされていません");
        }

        // プレイヤーののCharacterStatusをとる
        m_characterStatus = m_player.GetComponent<CharacterStatus>();
        // 取れない場合エラー文を出力し値を返さない
        if (m_characterStatus == null)
        {
            Debug.LogError("エラー:PlayerにCharacterStatusがアタッチされていません");
        }
    }

    void Update()
    {
        // Checked before everything else, so after death the follow, R handling, lock-on and mouse
        // look all stop and only the orbit runs.
        if(m_characterStatus.Hp <= 0)
        {
            GameOver();
            return;
        }

        // カメラの移動
        MakeCameraAxisPos();
        // Reset must run before LockOn: on an R press it advances m_element first, so LockOn's own
        // GetTarget call in the same frame reads the new slot and locks onto it.
        Reset();
        // ロックオン機能
        LockOn();
    }

    // カメラを軸として追従する回転処理。
    private void MakeCameraAxisPos()
    {
        // Only the position follows the player, and rotation is set separately. With the player at
        // y 0 and the default 3, the pivot sits at y 3.
        Vector3 cameraPos = m_player.transform.position;
        // プレイヤーの位置情報にY軸の注視点を足し合わせてカメラの位置情報として格納する
        cameraPos.y += m_lookPosY;
        // 値を渡す
        transform.position = cameraPos;
    }

    //カメラをマウスで回転させる処理を書く。
    private void RotateCameraAngle()
    {
        // マウスの回転速度を計算する変数
        Vector3 angles = new Vector3(Input.GetAxis("Mouse X") * m_rotSpeed, Input.GetAxis("Mouse Y") * -m_rotSpeed, 0);

        // 計算した回転速度を自身のカメラの移動させた回転と足し合わせカメラの回転速度として格納する
        Vector3 newAngle = transform.eulerAngles + new Vector3(angles.y, angles.x);

        // カメラの回転値のX回転が180以上の時値を補完する
        float angX = 0;
        // eulerAngles reports x between 0 and 360, so a slight upward pitch reads as, say, 350.
        // Shifting 180 and above down by 360 turns it into -10, so the clamp against -60..60
        // works. Mouse Y is scaled by the negated speed, so moving the mouse up lowers x and
        // pitches the view up.
        if (newAngle.x >= 180)
        {
            angX = newAngle.x - 360;
        }
        else
        {
            angX = newAngle.x;
        }

        // ⓵x回転をX回転上限・下限の値の間に制限させる。
        // ⓶Y回転はそのまま
        // ⓷z回転はそのままにしている
        newAngle = new Vector3(Mathf.Clamp(angX, m_minAngX, m_maxAngX), newAngle.y, newAngle.z);

        // 値を渡す
        transform.eulerAngles = newAngle;
    }

    // ロックオン処理
    private void LockOn()
    {
        // ロックオンしたターゲットの値を入れておくための変数
        GameObject target = null;

        // ロックオンするターゲットのオブジェクトが入っているか入っていないか
        if (m_lockOnDetector != null)
        {
            // LockOnTargetDetectorのGetTarget関数を参照し値をとる
           target = m_lockOnDetector.GetTarget(ref m_element);
        }

        // ターゲットに値が入っているか入っていないか
        if (target != null) 
        {
            // 入っていた場合にロックオンするオブジェクトの値をtargetから渡す
            m_lockOnTarget = target;
        }
        else
        {
            // ターゲットに値が入っていない場合nullを渡してフラグをfalseにしている
            m_lockOnTarget = null;
            // Reached whenever the current slot yields nothing, such as slot 0 or a target that
            // has left the detector, so the lock and reticle are dropped that same frame.
            m_isLock = false;
            // レティクルのオブジェクトが入っているか
            if (m_reticleObject != null)
            {
                // レティクルのオブジェクトをDestoroyで消している
                Destroy(m_reticleObject);
            }
        }

        // rキーを押した時のロックオン処理
        if (Input.GetKeyDown(KeyCode.R))
        {
            // A press with a target locks on and rebuilds the reticle on it, and a press on an
            // empty slot unlocks.
            if (m_lockOnTarget != null)
            {
                // 入っていた場合フラグをtrueにする
                m_isLock = true;
                // レティクルを生成する特意の位置に生成
                InstatiateReticle(m_lockOnTarget);
            }
            else
            {
                 // 入っていない場合はフラグをfalseにする
                m_isLock = false;
                // レティクルのオブジェクトが入っているか
                if(m_reticleObject != null)
                {
                    // 入っている場合はレティクルを消す
                    Destroy(m_reticleObject);
                }
            }
        }

        // フラグの値がtrueだったら
        if (m_isLock)
        {
            // ロックオンを行う処理を行う
            LockOnTarget(m_lockOnTarget);
        }
        else
        {
            // カメラを動かす
            RotateCameraAngle();
        }

    }

    // ロックオン時とレディクルの位置にカメラを向ける処理
    private void LockOnTarget(GameObject _target)
    {
        // LookAt 特定のTransformの向きを向く処理
        // 第一引数 特定の方向を向くために動かしたいTransform
        // 第二引数 特定のTransformの方向を向く用に自身のTransformを回転させるために使われる
        transform.LookAt(_target.transform, Vector3.up);
    }

    // 生成したオブジェクトをロックオン時と対象のエネミーの位置に表示する処理
    private void InstatiateReticle(GameObject _target)
    {
        // 生成するオブジェクトの値が入っているか
        if (m_instanceCeticleObject == null)
        {
            return;
        }

        // 保管してあるターゲットが入っているか
        if (_target == null)
        {
            return;
        }

        // 自身の子にオブジェクトがレティクルがあるか
        if (m_reticleObject != null)
        {
            // DestroyでオブジェクトのレティクルObjectを破壊する
            Destroy(m_reticleObject);
        }

        // 生成したオブジェクトを表したオブジェクトに
        GameObject reticleObject = Instantiate(m_instanceCeticleObject,_target.transform);

        // ターゲットに応じてレティクルの位置調整
        if (_target.gameObject.tag == "Rex")
        {
            // For "Rex" targets the reticle, already a child of the target, is shifted in the
            // target's local space 1.7 down and 2.0 forward.
            Vector3 vector = reticleObject.transform.localPosition;
            vector.y -= 1.7f;
            vector.z += 2.0f;
            reticleObject.transform.localPosition = vector;
        }

        // m_reticleObjectに格納
        m_reticleObject = reticleObject;
    }

    // 敵がいないときにロックオンを解除
    private void Reset()
    {
        //Rキー入力にて実行。
        if (Input.GetKeyDown(KeyCode.R))
        {
            GameObject targetObj = null;

            if (m_lockOnDetector != null)
            {
                // Stepped before the read, so presses go 1, 2 and so on through the targets. With
                // two targets the third press asks for 3, and the detector resets it to 0 and
                // returns no target.
                m_element++;
                targetObj = m_lockOnDetector.GetTarget(ref m_element);
            }
            if (targetObj != null)
            {
                m_lockOnTarget = targetObj;
            }
            else
            {
                // With no target, iTween turns the pivot over 0.5 seconds to the player's
                // rotation, and LockOn then clears m_isLock because the slot is empty.
                iTween.RotateTo(gameObject, iTween.Hash("rotation", m_player.transform.eulerAngles, "time", 0.5f));
                m_lockOnTarget = null;
            }
        }
    }

    // プレイヤーが死んだ際にカメラを検知オブジェクトが徘徊している技
    private void GameOver()
    {
        // The rate is 360 / (1 / (m_rotSpeed * 0.05)) = 18 * m_rotSpeed degrees per second, scaled
        // by frame time. The default 2 gives 36 degrees a second, one full circle in 10 seconds.
        transform.RotateAround(m_player.transform.position, Vector3.up, ((360f / (1f / (m_rotSpeed * 0.05f))) * Time.deltaTime));
    }
}
