/*
 * Plays the inspector-chosen start AudioSource once at Start, if one is set; the protected source
 * array is not used here.
 */
using UnityEngine;

public class BGM_Switch : MonoBehaviour
{
    [SerializeField, Header("音源")]
    protected AudioSource[] m_audioSource;
    [SerializeField, Header("初めに再生する音源オブジェクト")]
    private AudioSource m_startAudioSource;

    void Start()
    {
        if(m_startAudioSource!=null)
        {
            m_startAudioSource.Play();
        }
    }
    void Update()
    {
    }
}
