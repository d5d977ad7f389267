/*
 * Runs the needle's special skill as a sequence across frames. Energy rises one point per
 * IncreaseEnergy call up to m_maxEnergy. When energy is full, Q enters preparation and spawns the
 * range object. A left click then launches the skill: it plays the effect and sound, enables the
 * hit box for m_maxHitTime seconds and drains energy over m_maxActivationTime seconds. Pressing Q
 * again before clicking cancels. The first and second children must carry the EffekseerEmitter and
 * the hit BoxCollider.
 */
using UnityEngine;
using Effekseer;

[RequireComponent( typeof( Animator ) )]
public class NeedleSpecialSkill : MonoBehaviour
{
    //コンポーネント

    Animator m_animator = null;

    [SerializeField, Header( "必殺技発動音" )]
    AudioSource m_audioSource;

    //変数

    //準備中か（このスクリプトにアタッチされているオブジェクトの座標を中心に範囲オブジェクトを表示、そこにエフェクトが出る予定）
    bool m_isPreparation = false;

    //技発動中か
    bool m_isStart = false;

    //技キャンセル
    bool m_isSkip = false;

    [SerializeField, Header( "必殺技の残り時間（秒）" )]
    float m_activationTime = 0.0f;

    //技の使用に必要なエネルギー量
    [SerializeField, Header( "必要エネルギー量" )]
    int m_maxEnergy = 100;

    /// <summary>
    /// Set on launch and cleared when the hit timer ends. RexKnockBackState checks it to decide
    /// whether a needle hit knocks Rex back.
    /// </summary>
    bool m_isSpecialSkillNow = false; //必殺技使用中か

    //制限時間
    float m_maxActivationTime = 4.0f;
    float m_maxHitTime = 3.0f;


    [SerializeField, Header( "必殺技エネルギー量" )]
    int m_energy = 0;

    [SerializeField, Header( "生成する範囲オブジェクト" )]
    GameObject m_instanceRangeObject;

    GameObject m_rangeObject;

    Effekseer.EffekseerEmitter m_effect = null;

    //エフェクトの再生判定
    bool m_isPlayEffect = false;
    /// <summary>
    /// Its PlaySE call at the end of the skill clears its played flag, so the full-energy sound
    /// plays again on the next full charge.
    /// </summary>
    SoundMaxEnergy m_soundMaxEnergy;

    BoxCollider m_boxCollider = null;

    float m_hitTime;

    //Getter,Setter

    //スタートしているかを渡す
    public bool IsStart
    {
        get
        {
            return m_isStart;
        }
    }

    //スキルのアクティベート時間を渡す
    public float ActivationTime
    {
        get
        {
            return m_activationTime;
        }
    }

    public bool IsSpecialSkillNow
    {
        get
        {
            return m_isSpecialSkillNow;
        }
    }

    public int GetSpecialSkillEnergy
    {
        get
        {
            return m_energy;
        }
    }

    public int GetSpecialSkillMaxEnergy
    {
        get
        {
            return m_maxEnergy;
        }
    }

    //エネルギー回復用関数
    public void IncreaseEnergy()
    {
        if( m_energy < m_maxEnergy )
        {
            m_energy++;
        }
    }

    // Use this for initialization
    void Start()
    {
        m_animator = GetComponent<Animator>();

        // Children are found by index, so reordering the NeedleDevice's children breaks both
        // lookups.
        m_effect = transform.GetChild( 0 ).gameObject.GetComponent<Effekseer.EffekseerEmitter>(); //子オブジェクトはインスペクターで確認できる順番と同じです

        if( m_effect == null )
        {
            Debug.LogError( "エラー:NeedleDeviceの一つ目の子オブジェクトにEffekseerEmitterがアタッチされていません" );
        }

        //針の必殺技の当たり判定を取得する
        m_boxCollider = transform.GetChild( 1 ).gameObject.GetComponent<BoxCollider>(); //子オブジェクトはインスペクターで確認できる順番と同じです

        if( m_boxCollider == null )
        {
            Debug.LogError( "エラー:NeedleDeviceの二つ目の子オブジェクトにBoxColliderがアタッチされていません" );
        }

        if( m_boxCollider != null )//コライダーがnullじゃない場合
        {
            // The hit box stays off until the skill is launched.
            m_boxCollider.enabled = false; //当たり判定をオフにする
        }

        //マックスエネルギー時の音
        m_soundMaxEnergy = GetComponent<SoundMaxEnergy>();
    }

    // Update is called once per frame
    void Update()
    {
        // Order matters. In the frame Q is pressed, Preparation sets m_isStart and clears
        // m_isSkip, and SpecialSkill then runs in that same frame. Without a click it only sets
        // m_isSkip, so the same Q press is not also read as a cancel. PlayEffect runs after
        // SpecialSkill, so the effect starts in the click frame.
        Preparation();
        SpecialSkill();
        ActivationTimeDecrease();
        PlayEffect();
        HitTimeDecrease();

    }

    void Preparation()
    {
        if( !IsShot() )
        {
            return;
        }

        // Once prepared, further Q presses go to SpecialSkill's cancel branch. m_isPreparation is
        // cleared only by a cancel or by the end of the activation timer.
        if( m_isPreparation )
        {
            return;
        }

        if( Input.GetKeyDown( KeyCode.Q ) )
        {
            m_isPreparation = true;
            m_isStart = true;
            m_isSkip = false;
            m_animator.SetBool( "SpecialSkill", true );

            //範囲オブジェクトの生成（オブジェクトをアタッチしてください）
            //インスペクターで生成するオブジェクトを指定
            m_rangeObject = Instantiate( m_instanceRangeObject, this.transform );
        }
    }

    void SpecialSkill()
    {
        if( !m_isStart )
        {
            return;
        }

        if( Input.GetMouseButtonDown( 0 ) )
        {
            // Clearing m_isStart ends this method's input handling, so Q no longer cancels once
            // the skill is launched. m_isPreparation stays true, which blocks a new preparation
            // until the drain finishes.
            m_isStart = false;
            m_animator.SetBool( "IsStart", true );

            //判定
            if (m_rangeObject != null)
            {
                Destroy(m_rangeObject);
            }

            //エフェクトを出す
            m_isPlayEffect = true;

            //制限時間の式を入れる
            m_activationTime = m_maxActivationTime;
            // The 3 s hit window is shorter than the 4 s drain, so the hit box turns off a second
            // before energy reaches zero.
            m_hitTime = m_maxHitTime;

            m_boxCollider.enabled = true; // 攻撃判定を付与

            m_isSpecialSkillNow = true;

            PlayerRotation player = transform.root.gameObject.GetComponent<PlayerRotation>();
            if (player != null)
            {
                player.Rotation();                   // カメラの向きに回転させる
            }

            // Looks up the object named SyringeBer on every launch and resets its gauge.
            GameObject.Find( "SyringeBer" ).GetComponent<SyringeBer>().ResetSyringeGauge();
                
        }
        else if( m_isSkip )
        {
            if( Input.GetKeyDown( KeyCode.Q ) )
            {
                m_animator.SetBool( "SpecialSkill", false ); //Qキーを押したらキャンセルできる

                if( m_rangeObject != null )
                {
                    Destroy( m_rangeObject );
                }
                m_isPreparation = false;
                // Zeroing both timers stops ActivationTimeDecrease and HitTimeDecrease. Energy was
                // never drained, so it stays full and the skill can be prepared again from the
                // next frame.
                m_activationTime = 0.0f;
                m_isStart = false;
                m_hitTime = 0.0f;
            }
        }
        else
        {
            m_isSkip = true;
        }
    }

    void ActivationTimeDecrease()
    {
        if( m_activationTime <= 0 )
        {
            return;
        }

        m_activationTime -= Time.deltaTime;

        // Energy tracks the remaining fraction of activation time. With 4 s max and 1 s left, 100
        // × 0.25 = 25. The int cast truncates, so the gauge falls in whole steps.
        m_energy = (int)( m_maxEnergy * ( m_activationTime / m_maxActivationTime ) );

        // On expiry the animator flags are cleared and m_isPreparation is released so the next
        // full charge can be prepared. The hit box is also switched off here.
        if( m_activationTime <= 0 )
        {
            m_energy = 0;
            //maxエネルギーの通知
            m_soundMaxEnergy.PlaySE();
            m_animator.SetBool( "IsStart", false );
            m_animator.SetBool( "SpecialSkill", false );
            m_activationTime = 0;

            m_isPreparation = false;

            m_boxCollider.enabled = false; //攻撃判定をオフ
            
        }
    }

    void HitTimeDecrease()
    {
        // m_hitTime is zero until a launch and is zeroed by a cancel, so this only counts down
        // during a launched skill.
        if( m_hitTime <= 0 )
        {
            return;
        }

        m_hitTime -= Time.deltaTime;

        if( m_hitTime <= 0 )
        {
            m_boxCollider.enabled = false; //攻撃判定をオフ
            m_isSpecialSkillNow = false;
        }
    }

    void PlayEffect()
    {
        if( !m_isPlayEffect )
        {
            // The flag is cleared after playing, so the effect and sound start once per launch.
            return;
        }

        m_effect.Play();
        m_isPlayEffect = false;

        m_audioSource.Play();
    }

    //エネルギー量のチェック用
    public bool IsShot()
    {
        // Full charge means energy has reached m_maxEnergy; IncreaseEnergy never pushes it past
        // that.
        return ( m_energy >= m_maxEnergy );
    }

    //エネルギー量を最大にする
    public void MaxEnergy()
    {
        m_energy = m_maxEnergy;
    }
}
