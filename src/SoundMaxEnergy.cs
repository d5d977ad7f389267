using UnityEngine;

/// <summary>
/// エネルギー量が溜まった時の効果音
/// </summary>
public class SoundMaxEnergy : MonoBehaviour
{
    //maxEnergy時の音
    [SerializeField, Header( "エネルギーが溜まったときの効果音" )]
    AudioSource m_audioSource;

    NeedleSpecialSkill m_needleSpecialSkill;

    //なった判定
    bool m_playSE = false;

    public void PlaySE()
    {
        // Despite the name, this only re-arms the sound; playback happens in Update the next time
        // energy is full.
        m_playSE = false;
    }

    // Use this for initialization
    void Start ()
    {
        // Expects NeedleSpecialSkill on the same object.
        m_needleSpecialSkill = GetComponent<NeedleSpecialSkill>();
    }

    // Update is called once per frame
    void Update ()
    {
        //エネルギーが溜まっていなかったら何もしない
        if(!m_needleSpecialSkill.IsShot())
        {
            return;
        }

        //鳴った後だったら何もしない
        if( m_playSE )
        {
            return;
        }

        m_audioSource.Play();

        m_playSE = true;
    }
}
