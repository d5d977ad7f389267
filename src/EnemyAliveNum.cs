using UnityEngine;

/// <summary>
/// ボスと生存している雑魚の数を管理するクラス
/// </summary>
public class EnemyAliveNum : MonoBehaviour
{
    /// <summary>
    /// 敵の生存数を管理する構造体
    /// </summary>
    [System.Serializable]
    public struct S_EmemyNumManager
    {
        [SerializeField, Header( "現在の生存数" )]
        int num;

        /// <summary>
        /// 数を渡す関数
        /// </summary>
        public int GetNum()
        {
            return num;
        }

        /// <summary>
        /// 変化数を指定して数を変化させるための関数
        /// </summary>
        /// <param name="_value">変化数</param>
        public void Plus( int _value )
        {
            // Negative values are accepted and are not clamped here, unlike Minus.
            num += _value;
        }

        /// <summary>
        /// 一体倒れた時の処理（一減る）
        /// </summary>
        public void Minus()
        {
            num -= 1;
            // Clamped so an extra defeat report cannot push the count below zero.
            if( num < 0 )
            {
                num = 0;
            }
        }
    }

    [SerializeField, Header( "ghost" )]
    public S_EmemyNumManager m_ghost;

    [SerializeField, Header( "rex" )]
    public S_EmemyNumManager m_rex;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
