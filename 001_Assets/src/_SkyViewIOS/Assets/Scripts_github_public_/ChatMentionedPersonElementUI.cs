/*
 * A chat person entry showing a nickname coloured by context, optionally hiding an object used
 * outside private mode.
 */
using UnityEngine;

public class ChatMentionedPersonElementUI : SimpleTextButton
{
    [SerializeField] private GameObject go_non_private_obj;

    public ChatPersonInfo person_info { get; private set; }

    public void init(ChatPersonInfo person_info, SimpleTextButton.OnButtonClicked on_element_clicked, bool for_private = false)
    {
        this.person_info = person_info;
        init(person_info.nickName, on_element_clicked);

        Color32 c_enemy = Color.cyan;
        Color32 c_member = Color.white;
        Color32 c_for_private = Color.magenta;
        // `for_private` wins with magenta; otherwise the local player is cyan and anyone else is
        // white.
        tm_button_name.color = for_private ? c_for_private : person_info.isMe ? c_enemy : c_member;

        if (go_non_private_obj)
            go_non_private_obj.SetActive(!for_private);
    }
}
