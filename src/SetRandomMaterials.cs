using UnityEngine;

/// <summary>
/// エネルギータンクをランダムに変更させる
/// </summary>
public class SetRandomMaterials : MonoBehaviour
{
    [SerializeField,Header("ランダムにセットするマテリアル")]
    Material[] m_materials;

	// Use this for initialization
	void Start ()
    {
        //0から配列の長さまでのランダムの数値を出す
        int count = Random.Range( 0, m_materials.Length );

        // Assigning .material gives this renderer its own material instance.
        gameObject.GetComponent<Renderer>().material = m_materials[count];
    }

    // Update is called once per frame
    void Update ()
    {
		
	}
}
