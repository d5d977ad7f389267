using UnityEngine;

// 必要なコンポーネントを指定しエラー回避するためのコンポーネント分け
[RequireComponent(typeof(CharacterStatus))]
public class ModifyHealth : MonoBehaviour
{
    private CharacterStatus m_status;

    // Start is called before the first frame update
    void Start()
    {
        m_status = GetComponent<CharacterStatus>();
    }

    /// <summary>
    /// The other object's HealthSystem loses this object's AttackPower, so damage flows from this
    /// object to whatever it touches.
    /// </summary>
    private void OnCollisionEnter(Collision _collision)
    {
        //  衝突相手のHealthSystemを取ってくる
        HealthSystem healthSystem = _collision.gameObject.GetComponent<HealthSystem>();

        //  HealthSystemが取れたら(エネミーをだったら)
        if (healthSystem != null)
        {
            // HealthSystemのModifyHealthで体力を減らす関数を呼び出す
            healthSystem.ModifyHealth(m_status.AttackPower); // ダメージ分だけプレイヤーの体力を減らす処理
            
            return;
        }
    }

    // エネミーの攻撃判定
    private void OnTriggerEnter(Collider _collider)
    {
        //  衝突相手のHealthSystemを取ってくる
        HealthSystem healthSystem = _collider.gameObject.GetComponent<HealthSystem>();
        //  HealthSystemが取れたら(エネミーをだったら)
        if (healthSystem != null)
        {
            // HealthSystemのModifyHealthで体力を減らす関数を呼び出す
            healthSystem.ModifyHealth(m_status.AttackPower); // ダメージ分だけプレイヤーの体力を減らす処理
            // When the hit object has its own HealthSystem, the parent search below is skipped.
            return;
        }

        // ルートを作ってアタッチされているオブジェクトと判定をとっているオブジェクトが
        // 同じだった場合処理を終了する
        if (_collider.gameObject.transform.root.gameObject == _collider.gameObject)
        {
            // A root collider has no parent to climb. Otherwise the search climbs from the direct
            // parent to the first ancestor tagged "Rex" or "Ghost", or to the root. Only a "Rex" or
            // "Ghost" found there is damaged, and never through "RexVirusAttackArea". A "Rex" also
            // receives this object's own collider for its RexVirus check.
            return;
        }

        // 自分の親から親様のスクリプトに入っている値がどこなのかを見つける
        GameObject collisionForObject = _collider.gameObject.transform.parent.gameObject;

        // 対象がボスエナミーと移譲か
        while (collisionForObject.tag != "Rex" && collisionForObject.tag != "Ghost")
        {
            // 自分の子かつ最上ルートと判定部分が同じだった場合
            if (collisionForObject == collisionForObject.transform.root.gameObject)
            {
                // リターンを返す
                break;
            }
            // 判定でターゲットの子に入っている自分の親にキーができてオブジェクトを設定
            collisionForObject = collisionForObject.transform.parent.gameObject;

            // そのリターンを返すオブジェクトもしくは値がボスエネミーか
            if (collisionForObject.tag == "Rex")
            {
                // そうだった場合
                break;
            }
        }

        // エネミーかエネミーボスどちらかでなかった場合
        if (collisionForObject.tag != "Rex" && collisionForObject.tag != "Ghost")
        {
            // 処理を終了する。
            return;
        }

        // ウィルスの攻撃エリアに入ったときだったら
        if (_collider.gameObject.tag == "RexVirusAttackArea")
        {
            // なにもしなくて処理を終了
            return;
        }

        // 上で特定したスクリプトの中にHealthSystemのスクリプトが入っている物があったら
        healthSystem = collisionForObject.GetComponent<HealthSystem>();

        // 入っている場合
        if (healthSystem != null)
        {
            // 要素がボスエネミーだったら
            if (collisionForObject.tag == "Rex")
            {
                // 引数付きのModifyHealthを呼び出す
                healthSystem.ModifyHealth(m_status.AttackPower, this.gameObject.GetComponent<Collider>());
            }
            else
            {
                // 引数なしのModifyHealthを呼び出す
                healthSystem.ModifyHealth(m_status.AttackPower);
            }
        }
    }
}
