/*
 * Applies damage to this object's CharacterStatus with a cooldown counted in frames. The cooldown
 * is set to m_maxInvincibleTime after every applied hit and lowered by one each Update. The
 * one-argument ModifyHealth also plays hit effects when the object is tagged "Player". The
 * two-argument one, used for "Rex", skips damage when the hitting collider carries a RexVirus and
 * plays no effects. At Hp 0 or below, ObjectDeath handles the death.
 */
using UnityEngine;

// RequiredComponentによって必要なコンポーネントが存在しない場合はエラーとして表示される。
[RequireComponent(typeof(CharacterStatus))]
[RequireComponent(typeof(ObjectDeath))]
public class HealthSystem : MonoBehaviour
{
    // シリアライズフィールド
    // 変数宣言
    // 無敵時間の最大値
    [SerializeField, Header("最大無敵時間")]
    private int m_maxInvincibleTime = 30;

    // プレイヤー
    private CharacterStatus m_status;

    // 無敵時間の計算用変数
    [SerializeField,Header("無敵時間")]
    private int m_invincibleTime;

    // Start is called before the first frame update
    void Start()
    {
        // キャラクターのステータスを記憶
        m_status = GetComponent<CharacterStatus>();
    }

    // Update is called once per frame
    void Update()
    {
        InvicibleTimeDecrease();
    }

    // プレイヤーの体力変動用
    public void ModifyHealth(int _attackPower)
    {
        // A hit during the cooldown is dropped entirely, not queued.
        if (m_invincibleTime > 0)
        {
            return;
        }
        Damage(_attackPower);

        PlayerDecision();
    }

    // ボスエネミーのウィルスをぶつけたとき
    public void ModifyHealth(int _attackPower, Collider _collider)
    {
        // 無敵時間中は処理を終了する
        if (m_invincibleTime > 0)
        {
            return;
        }

        // HPが増減する処理に特殊な必用があるか
        if(this.gameObject.tag == "Rex" && RexHitCheck(_collider))
        {
            // 無い場合は処理を抜ける.
            return;
        }
        // あった場合なにもせず体力だけ増減する処理へ進む
        Damage(_attackPower);
    }

    // 体力を減らす関数
    private void Damage(int _attackPower)
    {
        // Negated so a positive attack lowers Hp. A negative one heals, capped at MaxHp: with Hp
        // 95, MaxHp 100 and -10, the change is +10, cut to +5.
        _attackPower *= -1;

        // 体力が最大値を超えそうなとき
        if (m_status.Hp + _attackPower > m_status.MaxHp)
        {
            _attackPower = m_status.MaxHp - m_status.Hp;
        }

        // 体力を変動
        m_status.Hp += _attackPower;

        // 体力が0以下のとき死ぬ
        if (m_status.Hp <= 0)
        {
            // Every hit that leaves Hp at 0 or below calls Death, and the cooldown below is still
            // set.
            GetComponent<ObjectDeath>().Death();
        }
        // 無敵時間を適用
        m_invincibleTime = m_maxInvincibleTime;
    }

    // 無敵時間を毎フレーム減算
    private void InvicibleTimeDecrease()
    {
        m_invincibleTime--;
        if (m_invincibleTime <= 0)
        {
            m_invincibleTime = 0;
        }
    }

    // プレイヤーの切り分け処理？
    private void PlayerDecision()
    {
        // プレイヤーだったとき
        if (transform.tag == "Player")
        {
            // 赤い怒ってる表情を開始
            DamegedEffect damegedEffect = GameObject.Find("Canvas/DamagedTex").GetComponent<DamegedEffect>();
            // The effects run in order damage texture, face, shake. A missing component stops the
            // chain there and skips the rest.
            if (damegedEffect == null)
            {
                return;
            }
            damegedEffect.Damage();

            // ダメージエフェクト開始
            NeonFace neonFace = GameObject.Find("Canvas/PinchFace").GetComponent<NeonFace>();
            if (neonFace == null)
            {
                return;
            }
            neonFace.Display();

            // カメラを振動させる
            CameraShake cameraShake = GameObject.Find("CameraAxis").GetComponent<CameraShake>();
            if (cameraShake == null)
            {
                return;
            }
            cameraShake.Shake();
        }
    }

    // ボスエネミーのウィルスが対象に当たった時の判定をしてあげる
    private bool RexHitCheck(Collider _collider)
    {
        // 当たった対象にウィルスのスクリプトがあったか
        if (_collider.gameObject.GetComponent<RexVirus>() != null)
        {
            // ある場合はTrue
            return true;
        }

        // ない場合はfalse
        return false;
    }
}
