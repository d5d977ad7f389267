using UnityEngine;

/// <summary>
/// Holds no logic; it only acts as a marker component.
/// </summary>
public class EnemyModifyHealth : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
