using UnityEngine;

/// <summary>
/// 針の技を受けた時の状態の処理
/// </summary>
[RequireComponent(typeof(GhostState))]
public class GhostFallDownState : MonoBehaviour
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
        //針の技以外の状態の時何もしないで終了
        if(m_ghostState.GhostNowState != GhostState.E_GhostStateNum.FallDownState)
        {
            // Only the fall-down state is handled here; other states are driven by their own
            // components.
            return;
        }

        //アニメーションが終わったら自分を削除
        //ghostアニメーションは二桁しかないが、一桁目を見るようになっているので注意
        if( m_ghostState.GhostAnimator.GetCurrentAnimatorStateInfo( 0 ).IsName( "FallDown" ) && m_ghostState.GhostAnimator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime >= 1.0f )
        {
            Destroy( gameObject );
        }
	}
}
