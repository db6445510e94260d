using UnityEngine;

public static class CameraEventManager
{
    public delegate void OnChangeZoom(float delta, Vector2 zoom_pos);
    public static OnChangeZoom onChangeZoom = delegate { };
}
