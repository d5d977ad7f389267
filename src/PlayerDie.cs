/*
 * Switches off the sword and needle components on the player or its children and the player's
 * cleaning component.
 */
using UnityEngine;

/// <summary>
/// プレイヤーが死んだ時に行動を止める
/// </summary>
public class PlayerDie : MonoBehaviour
{
    public void Die()
    {
        // 剣の攻撃を止める
        GetComponentInChildren<NewFlightDevice>().enabled = false;
        // 針の必殺技を止める
        GetComponentInChildren<NeedleSpecialSkill>().enabled = false;
        // 掃除を止める
        GetComponent<PlayerClean>().enabled = false;
    }
}
