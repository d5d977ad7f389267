/*
 * Sets the flag when a collider with the configured tag enters this box, which Awake forces into
 * trigger mode so OnTriggerEnter fires.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]

public class FlgSystem_BoxCollider : FlgSystem
{
    [SerializeField,Header("True条件とするTag名")]
    private string m_tagName = "Player";

    private void Awake()
    {
        GetComponent<BoxCollider>().isTrigger = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == m_tagName)
        {
            m_flg = true;
        }
    }

}
