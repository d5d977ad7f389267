/*
 * Runs the player's sword. Start switches off the first two BoxColliders found in its children and
 * finds the needle, clean and knockback states on the player root. A left click sets the
 * Animator's "Attack" bool unless one of those states or needle aiming is active. HitChackOn and
 * HitChackOff turn the two hit boxes on and off by name, and AttackSE plays the clip at a given
 * index.
 */
using UnityEngine;

public class NewFlightDevice : MonoBehaviour
{
    // 音声入れる配列
    public AudioClip[] m_audioClip = new AudioClip[3];

    // Animator用変数
    private Animator m_animator;

    // 音声用変数
    private AudioSource m_audioSource;

    // ニードルスペシャルスキルの状態取得用
    private NeedleSpecialSkill m_needle;

    // プレイヤーのクリーンの状態を確認
    private PlayerClean m_clean;

    // プレイヤーのノックバックの状態を確認
    private PlayerKnockBack m_knock;

    // 剣の当たり判定で使う判定
    private BoxCollider[] m_hitBox;

    // Start is called before the first frame update
    void Start()
    {
        // 武器のAnimator取得
        m_animator = GetComponent<Animator>();

        // SE再生用のオーディオソース
        m_audioSource = GetComponent<AudioSource>();

        // 当たり判定の範囲を取る
        m_hitBox = GetComponentsInChildren<BoxCollider>();
        // 当たり判定はオフ
        m_hitBox[0].enabled = false;
        // Only indices 0 and 1 are used, in the order GetComponentsInChildren returns them.
        m_hitBox[1].enabled = false;

        // プレイヤーの状態を取ってくる
        m_clean = transform.root.gameObject.GetComponent<PlayerClean>();

        // プレイヤーの状態を取ってくる
        m_needle = transform.root.gameObject.GetComponentInChildren<NeedleSpecialSkill>();

        // プレイヤーの状態をとってくる
        m_knock = transform.root.gameObject.GetComponent<PlayerKnockBack>();
    }

    // Update is called once per frame
    void Update()
    {
        // ニードル始動中、クリーンアップ中、プレイヤーのノックバック中の場合は処理をしない
        if (m_needle.IsStart || m_clean.IsClean || m_knock.IsKnockBack)
        {
            return;
        }

        // ニードルの照準を合わせている最中
        if (m_needle.IsSpecialSkillNow)
        {
            return;
        }

        // 攻撃処理
        Attack();
    }

    // 攻撃処理
    void Attack()
    {
        // 左クリック
        if (Input.GetMouseButtonDown(0))
        {
            m_animator.SetBool("Attack", true);
        }
    }

    // 攻撃時のSE用に分けた処理
    void AttackSE(int _seNum)
    {
        // 外部で使用した時にオーディオソースを割り当てている
        m_audioSource.PlayOneShot(m_audioClip[_seNum]);
    }

    // 武器攻撃時のヒットチェックを入れる処理
    void HitChackOn(string _name)
    {
        // アニメーションのステートの瞬間的の名を見て判定を作る
        switch (_name)
        {
            // 1回目の斬り込み時
            case "Right":
                // "Right" enables only box 1, "Left" only box 0, and any other name enables both.
                m_hitBox[0].enabled = false;
                m_hitBox[1].enabled = true;
                break;
            // 2回目の斬りこみ時 
            case "Left":
                m_hitBox[0].enabled = true;
                m_hitBox[1].enabled = false;
                break;
            // もしくは派生
            default:
                m_hitBox[0].enabled = true;
                m_hitBox[1].enabled = true;
                break;
        }
    }

    // 武器攻撃時のヒットチェックを外す処理
    void HitChackOff()
    {
        // Both boxes off, the same state Start sets.
        m_hitBox[0].enabled = false;
        m_hitBox[1].enabled = false;
    }
}
