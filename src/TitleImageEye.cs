/*
 * Animates a UI eye image that blinks by scaling its height with the absolute sine of an angle
 * stepped from 90 to 270 degrees. An idle blink starts after a random 4–6 second wait. Clicking
 * while the pointer is over the image plays a sound and starts a click blink, which pauses the
 * idle blink. Both kinds share the angle and the pass count, and each runs two open-close passes
 * before stopping.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class TitleImageEye : MonoBehaviour, IPointerEnterHandler,IPointerExitHandler
{
    [Serializable]
    public class SpriteList
    {
        public Sprite NomalSprite;
        public Sprite SpecialSprite;
        /// <summary>
        /// At 90° or 270° the sine gives the full height of 35, and at 180° the eye closes to
        /// height 0.
        /// </summary>
        public readonly Vector2 NomalSizeDelta = new Vector2(53.0f, 35.0f);
        public readonly Vector2 SpecialSizeDelta = new Vector2(53.0f, 50.0f);
    }

    private bool m_mouceSelect;
    private float m_nowAng = 90.0f;
    [SerializeField][HeaderAttribute("瞬きスピード)")]
    private float m_speed = 1.0f;
    private RectTransform m_thisRectTrans;
    private Image m_image;
    private AudioSource m_audio;
    private bool m_mouceClick;
    private bool m_isRare;
    [SerializeField]
    private float m_blinkWaitTime;
    private int m_nowblink;
    /// <summary>
    /// Each sweep of the angle from 90 to 270 counts as one pass, so one blink is two passes.
    /// </summary>
    private const int Maxblink = 2;
    private const float MinAng = 90.0f;
    private const float MaxAng = 270.0f;
    [SerializeField]
    private SpriteList m_spritelist;

    public void OnPointerEnter(PointerEventData eventData)
    {
        m_mouceSelect = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        m_mouceSelect = false;
    }

    private void Start()
    {
        m_blinkWaitTime = UnityEngine.Random.Range(4.0f, 6.0f);
        m_thisRectTrans = GetComponent<RectTransform>();
        m_image = GetComponent<Image>();
        m_audio = GetComponent<AudioSource>();
    }

    private void Update()
    {
        // NormalBlink is evaluated first on every frame, so the idle timer keeps advancing. A
        // click counts only when no idle or click blink is running and the pointer is over the
        // image.
        if ((!NormalBlink() && m_mouceSelect) && Input.GetMouseButtonDown(0) &&!m_mouceClick)
        {
            m_mouceClick = true;
            m_audio.Play();
            m_isRare = RareEyes();
        }
        ClickEvent();
    }

    private bool RareEyes()
    {
        // The integer Range excludes its maximum, so it returns 0, 1 or 2, which gives a
        // one-in-three chance.
        return UnityEngine.Random.Range(0, 3) == 0;
    }

    /// <summary>
    /// 通常瞬き
    /// </summary>
    /// <returns></returns>
    private bool NormalBlink()
    {
        // During a click blink the idle blink waits and reports itself as active, which also
        // blocks a new click.
        if (m_mouceClick)
        {
            return true;
        }
        m_blinkWaitTime -= Time.deltaTime;
        if (m_blinkWaitTime <= 0.0f)
        {
            m_nowAng += m_speed;
            float yvalue = MinAng;
            float _angtemp = m_nowAng *Mathf.Deg2Rad;
            AngChack();
            // The angle is converted before AngChack wraps it, so the frame that reaches 270 still
            // uses sin 270° and shows full height. For example, 135° gives 35 × 0.707 ≈ 24.7.
            yvalue = m_spritelist.NomalSizeDelta.y * Mathf.Abs( Mathf.Sin(_angtemp));
            m_thisRectTrans.sizeDelta = new Vector2(m_spritelist.NomalSizeDelta.x, yvalue);
            // After the second pass, IsNextBlink resets the count and a new 4–6 second wait
            // begins. Until then the timer stays at or below zero, so blinking continues.
            if (!IsNextBlink())
            {
                m_blinkWaitTime = UnityEngine.Random.Range(4.0f, 6.0f);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// クリック時の処理
    /// </summary>
    private void ClickEvent()
    {
        if (m_mouceClick == false)
        {
            return;
        }
        m_nowAng += m_speed;
        float yvalue = MinAng;
        float _angtemp = m_nowAng * Mathf.Deg2Rad;
        AngChack();
        m_thisRectTrans.sizeDelta = new Vector2(m_spritelist.NomalSizeDelta.x, MinAng);

        if (m_isRare)
        {
            // The special sprite shows from 180 to 270 degrees in the first pass and from 90 to
            // 180 degrees in the second.
            if ((m_nowblink == 0 && m_nowAng >= 180.0f) || (m_nowblink == 1 && m_nowAng <= 180.0f))
            {
                m_image.sprite = m_spritelist.SpecialSprite;
                yvalue = m_spritelist.SpecialSizeDelta.y * Mathf.Abs(Mathf.Sin(_angtemp));
            }
            else
            {
                m_image.sprite = m_spritelist.NomalSprite;
                yvalue = m_spritelist.NomalSizeDelta.y * Mathf.Abs(Mathf.Sin(_angtemp));
            }
        }
        else
        {
            yvalue = m_spritelist.NomalSizeDelta.y * Mathf.Abs(Mathf.Sin(_angtemp));

        }
        m_thisRectTrans.sizeDelta = new Vector2(m_spritelist.NomalSizeDelta.x, yvalue);
        // The click blink stops once both passes are done.
        m_mouceClick = IsNextBlink();
    }
    /// <summary>
    /// アングルチェック
    /// </summary>
    private void AngChack()
    {
        // Wrapping back to 90 degrees records one finished pass.
        if (m_nowAng >= MaxAng)
        {
            m_nowAng = MinAng;
            m_nowblink++;
        }
    }

    /// <summary>
    /// 瞬きの連続開閉確認
    /// </summary>
    /// <returns></returns>
    private bool IsNextBlink()
    {
        bool _tempBool = true;
        if (m_nowblink >= Maxblink)
        {
            m_nowblink = 0;
            _tempBool = false;
        }
        return _tempBool;
    }
}
