using UnityEngine;

//  Перетаскиваемый объект: держится пальцем в той точке, за которую его взяли
public class DragPositionComponent : MonoBehaviour
{
    Vector2 object_finger_pos;

    //  object_finger_pos - палец относительно центра взятого объекта, scale - масштаб взятого объекта
    public void init(Vector2 object_finger_pos, float scale)
    {
        this.object_finger_pos = object_finger_pos;
        transform.localScale = new Vector3(scale, scale, transform.localScale.z);
        updatePosition();
    }

    public void updatePosition()
    {
        Camera ui_camera = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
        Vector3 world_finger_pos = ui_camera.ScreenToWorldPoint(MyInput.getPosition());

        transform.position = new Vector3(
            world_finger_pos.x - object_finger_pos.x,
            world_finger_pos.y - object_finger_pos.y,
            transform.position.z);
    }
}
