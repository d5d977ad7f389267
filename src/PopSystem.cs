/*
 * Base spawner: Pop instantiates the configured prefab and moves it to the given position;
 * subclasses may override Pop.
 */
using UnityEngine;

//オブジェクト生成を実行する基底クラス
public class PopSystem : MonoBehaviour
{
    [SerializeField,Header("生成オブジェクト")]
    protected GameObject m_popObject;

    public virtual void Pop(Vector3 _popPos)
    {
        GameObject popObject = Instantiate<GameObject>(m_popObject);
        popObject.transform.position = _popPos;
    }

    void Start()
    {

    }
}
