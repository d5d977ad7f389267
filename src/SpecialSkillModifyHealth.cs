/*
 * Deals this object's attack power to the Rex or Ghost that owns the touched collider, on each
 * physics step the trigger overlap lasts. The owner is found by walking up from the collider's
 * parent to the first ancestor tagged Rex or Ghost. Rex damage also receives the collider, and
 * RexVirusAttackArea colliders are skipped.
 */
using UnityEngine;

/// <summary>
/// 必殺技のダメージ与える処理用関数
/// </summary>
[RequireComponent(typeof(CharacterStatus))]
public class SpecialSkillModifyHealth : MonoBehaviour
{
    private CharacterStatus m_status;

    // Use this for initialization
    void Start ()
    {
        m_status = GetComponent<CharacterStatus>();
    }

    void OnTriggerStay(Collider _collider)
    {
        // 親が存在しないなら（ルートオブジェクトと同じオブジェクトなら）リターン
        if( _collider.gameObject.transform.root.gameObject == _collider.gameObject )
        {
            // A root collider has no parent to walk, and the parent lookup below needs one.
            return;
        }

        GameObject parentObject = _collider.gameObject.transform.parent.gameObject;

        // Walks up the hierarchy, stopping at the first ancestor tagged Rex or Ghost, or at the root.
        while(  parentObject.tag != "Rex" && parentObject.tag != "Ghost" )
        {
            if( parentObject == parentObject.transform.root.gameObject )
            {
                break;
            }

            parentObject = parentObject.transform.parent.gameObject;
            if( parentObject.tag == "Rex" )
            {
                break;
            }
        }

        // Reached when the walk stopped at a root tagged neither Rex nor Ghost.
        if( parentObject.tag != "Rex" && parentObject.tag != "Ghost" )
        {
            return;
        }

        if( _collider.gameObject.tag == "RexVirusAttackArea" )
        {
            return;
        }

        HealthSystem health = parentObject.GetComponent<HealthSystem>();

        if( health != null ) // nullチェック
        {
            if( parentObject.tag == "Rex" )
            {
                // Only the Rex call passes the touched collider along with the attack power.
                health.ModifyHealth( m_status.AttackPower, _collider );
            }
            else
            {
                health.ModifyHealth( m_status.AttackPower );
            }
            
        }
    }
}
