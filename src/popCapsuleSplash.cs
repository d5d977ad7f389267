using UnityEngine;

/// <summary>
/// 指定したタグのオブジェクトと衝突した時にエフェクトを出す処理
/// </summary>
public class popCapsuleSplash : MonoBehaviour
{
    [SerializeField, Header( "衝突した時にエフェクトを発生させるオブジェクトのタグ名" )]
    string m_tag;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter( Collider other )
    {
        // The effect spawns only for colliders whose tag equals the inspector value.
        if( other.tag != m_tag )
        {
            return;
        }
        // Loads the prefab from a Resources folder path; the position is written to the instance,
        // not to the loaded asset.
        GameObject obj = (GameObject)Resources.Load( "Prefabs/Effect/attackSplash" );
        obj = Instantiate( obj, other.gameObject.transform.position, Quaternion.identity );
        obj.transform.position = other.gameObject.transform.position;
    }
}
