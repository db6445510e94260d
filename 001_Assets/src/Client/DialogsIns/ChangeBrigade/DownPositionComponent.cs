using UnityEngine;

//  Нажатие на объект: сообщает, где палец на экране и где он на объекте
[RequireComponent(typeof(tk2dUIItem))]
public class DownPositionComponent : MonoBehaviour
{
    //  screen_finger_pos - палец на экране, object_finger_pos - палец относительно центра объекта (в мире)
    public delegate void OnDown(DownPositionComponent dp_component, Vector2 screen_finger_pos, Vector2 object_finger_pos);

    public event OnDown onDown;

    void Awake()
    {
        GetComponent<tk2dUIItem>().OnDown += down;
    }

    void down()
    {
        if (onDown == null)
            return;

        Vector2 screen_finger_pos = GetComponent<tk2dUIItem>().Touch.position;
        Camera ui_camera = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
        Vector3 world_finger_pos = ui_camera.ScreenToWorldPoint(screen_finger_pos);

        onDown(this, screen_finger_pos, new Vector2(
            world_finger_pos.x - transform.position.x,
            world_finger_pos.y - transform.position.y));
    }
}
