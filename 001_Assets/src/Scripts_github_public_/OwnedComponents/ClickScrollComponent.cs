/*
 * Turns a tap on the object into a click on its `IScrollableGameObject`. If
 * `CommonFuncsView.isScrollableTouch` judges the gesture that began at the `OnDown` mouse position
 * to be a scroll, release does nothing.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dUIItem))]
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(IScrollableGameObject))]
public class ClickScrollComponent : MonoBehaviour
{
    IScrollableGameObject scroll_go;
    Vector3 down_pos = Vector3.zero;

    void Awake()
    {
        tk2dUIItem tk2dui_item = this.GetComponent<tk2dUIItem>();

        tk2dui_item.OnRelease += onRelease;
        tk2dui_item.OnDown += onDown;

        scroll_go = this.GetComponent<IScrollableGameObject>();
    }

    void onDown()
    {
        down_pos = Input.mousePosition;
    }

    void onRelease()
    {
        if (CommonFuncsView.isScrollableTouch(down_pos))
            return;
        scroll_go.click();
    }
}
