/*
 * Routes a death by tag to the matching handler, and an object with any other tag is left
 * untouched. A Ghost lowers the EnemyManager's ghost count, leaves the player's lock-on list so
 * the camera can no longer cycle to it, and starts its fall. A Virus destroys its whole root
 * object, while a Rex destroys only itself.
 */
using UnityEngine;

public class ObjectDeath : MonoBehaviour
{
    // 死亡判定
    public void Death()
    {
        // プレイヤーだった
        if (gameObject.tag == "Player")
        {
            Player();
        }
        // エネミーだった
        else if (gameObject.tag == "Ghost")
        {
            Ghost();
        }
        // ウィルスだった
        else if (gameObject.tag == "Virus")
        {
            Virus();
        }
        // ボスエネミーだった
        else if (gameObject.tag == "Rex")
        {
            Rex();
        }
    }

    // プレイヤーが死ぬときのやつ
    void Player()
    {
        GetComponent<PlayerDie>().Die();
    }

    // ゴーストが死ぬときのやつ
    void Ghost()
    {
        // m_ghostの中指を生存数シーンから一体分減らしてあげる
        GameObject.Find("EnemyManager").GetComponent<EnemyAliveNum>().m_ghost.Minus();

        // ロックオン対象のリストから自分自身を削除
        GameObject.Find("Player/LockOnDetector").GetComponent<LockOnTargetDetector>().RemoveObject(gameObject);

        //　エネミーの落下処理
        GetComponent<GhostState>().GhostFallDownStart();
    }

    // ウィルスが死ぬときのやつ
    void Virus()
    {
        // ルートのオブジェクトごと消す
        Destroy(gameObject.transform.root.gameObject);
    }

    // ボスエネミーが死ぬときのやつ
    void Rex()
    {
        // 自分自身を消す
        Destroy(this.gameObject);
    }
}
