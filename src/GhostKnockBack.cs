/*
 * Drives the ghost's knock-back. While GhostState reports KnockBackState, it waits for the
 * KnockBack clip on layer 0 to finish and then returns the ghost to walking. Hit, a collision
 * callback, starts knock-back when the ghost is struck by a FlightDevice or NeedleDevice collider
 * and spawns a splash effect at the hitter.
 */
using UnityEngine;

/// <summary>
/// ノックバック状態の処理
/// </summary>
[RequireComponent(typeof(GhostState))]
public class GhostKnockBack : MonoBehaviour
{
    GhostState m_ghostState;
	// Use this for initialization
	void Start ()
    {
        m_ghostState = GetComponent<GhostState>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        //状態がノックバック以外の時何もしないで終了
        if(m_ghostState.GhostNowState != GhostState.E_GhostStateNum.KnockBackState)
        {
            return;
        }

        //アニメーション終了時、状態を歩く状態にする
        //ghostアニメーションは二桁しかないが、一桁目を見るようになっているので注意
        if( m_ghostState.GhostAnimator.GetCurrentAnimatorStateInfo( 0 ).IsName( "KnockBack" ) && m_ghostState.GhostAnimator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime >= 1.0f )
        {
           m_ghostState.GhostWalkStart();
        }
	}

    //当たり判定の返送を受けた時の処理
    public void Hit( Collider _collider )
    {
        if( _collider.tag == "FlightDevice" || _collider.tag == "NeedleDevice" )
        {
            // A falling ghost is not pulled back into knock-back, so its fall-down clip can play
            // to the end.
            if(m_ghostState.GhostNowState != GhostState.E_GhostStateNum.FallDownState)
            {
                m_ghostState.GhostKnockBackStart();
            }
            // The splash spawns on every qualifying hit, including during fall-down.
            Instantiate((GameObject)Resources.Load( "Prefabs/Effect/attackSplash" ), _collider.transform.position, Quaternion.identity);

        }
    }
}
