/*
 * A chat channel entry that exposes its bound channel. It shows the channel name coloured by type,
 * an optional outline offset, a special marker and a new-messages sign.
 */
using UnityEngine;

public class ChatChannelElementUI : SimpleTextButton
{
    [SerializeField] private GameObject go_root_obj;
    [SerializeField] private GameObject go_special_obj;
    [SerializeField] private SignIconUI si_new_messages_icon;

    public IChatChannel channel { get; private set; }

    public void init(IChatChannel channel, SimpleTextButton.OnButtonClicked on_element_clicked,
                     bool have_outline = false, bool is_special = false)
    {
        this.channel = channel;

        base.init(channel.channelName, on_element_clicked);

        Color32 c_global = Color.cyan;
        Color32 c_private = Color.white;
        // Only `PRIVATE_SENT` channels are white; every other type is cyan.
        tm_button_name.color = (channel.channelType == ChatMessage.MessageType.PRIVATE_SENT) ? c_private : c_global;

        // With an outline, the content shifts 5 units to the right.
        go_root_obj.transform.localPosition = new Vector3(have_outline ? 5 : 0, 0);
        go_special_obj.SetActive(is_special);

        si_new_messages_icon.initSignIcon(channel.hasNewMessages);
    }
}
