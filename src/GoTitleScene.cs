/*
 * A left click starts the sibling SceneController's fade to the title scene.
 */
using UnityEngine;

public class GoTitleScene : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GetComponent<SceneController>().StartTitle();
        }
    }
}
