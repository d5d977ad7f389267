/*
 * Swaps the Image's sprite when SpriteChange is called. Random.Range(0, 19) on ints returns 0 to
 * 18, so the rare sprite is chosen with a chance of 1 in 19 and the normal one otherwise.
 */
using UnityEngine.UI;
using UnityEngine;

public class FadeTextureChange : MonoBehaviour
{
    //画像
    [SerializeField]
    private Image m_image;

    //普通のロード画像
    [SerializeField]
    private Sprite m_normal;

    //レアなロード画像
    [SerializeField]
    private Sprite m_rare;

	//スタート文
	void Start ()
    {
        //画像を取得
        m_image = GetComponent<Image>();
    }

    //ロード画像を変えてもらう文
    public void SpriteChange ()
    {
        //もし19で確率が違って0が出たら
        if(Random.Range(0, 19) == 0)
        {
            //レアなテクスチャに変更
            m_image.sprite = m_rare;
        }
        else
        {
            //普通のテクスチャに変更
            m_image.sprite = m_normal;
        }
    }
}
