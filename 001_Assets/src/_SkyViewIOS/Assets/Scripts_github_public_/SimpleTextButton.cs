using UnityEngine;

// A button with a text: a tap on its UI item calls the delegate given to init, with the button itself.
[RequireComponent(typeof(tk2dUIItem))]
public class SimpleTextButton : MonoBehaviour
{
    public delegate void OnButtonClicked(SimpleTextButton sender);

    [SerializeField] protected tk2dTextMesh tm_button_name;

    private OnButtonClicked on_button_clicked;

    private void Awake()
    {
        awake();
    }

    protected virtual void awake()
    {
        GetComponent<tk2dUIItem>().OnClick += onClick;
    }

    public void init(OnButtonClicked on_button_clicked)
    {
        this.on_button_clicked = on_button_clicked;
    }

    public void init(string button_name, OnButtonClicked on_button_clicked)
    {
        tm_button_name.text = button_name;
        init(on_button_clicked);
    }

    private void onClick()
    {
        if (on_button_clicked != null)
            on_button_clicked(this);
    }
}
