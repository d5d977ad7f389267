/*
 * Turns the object to the main camera's yaw while keeping its own pitch and roll.
 */
using UnityEngine;

/// <summary>
/// プレイヤーをカメラの向きに回転させるクラス
/// </summary>
public class PlayerRotation : MonoBehaviour
{
    // カメラの向きに回転させる
    public void Rotation()
    {
        // Y軸の回転だけをメインカメラに合わせる
        Vector3 angle = transform.eulerAngles;
        angle.y = Camera.main.transform.eulerAngles.y;
        transform.eulerAngles = angle;
    }
}
