/*
 * A reusable chat message row. `init` binds it to a `ChatMessage` and subscribes to its changes,
 * and `updateInfo` writes the time, text, sender and type colour. The grid reads the row's height
 * and position and despawns it through `ChatMessagesGrid.IGridElement`.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

public class ChatMessageElementUI : SimpleTextButton, ChatMessagesGrid.IGridElement
{
    [SerializeField] private tk2dTextMesh tm_send_time;
    [SerializeField] private tk2dTextMesh tm_msg_text;
    [SerializeField] private tk2dBaseSprite spr_msg_type_sprite;

    public ChatMessage message { get; private set; }
    private tk2dTextMesh tmSenderNickName { get { return tm_button_name; } }

    private RectTransform rect_transform;

    protected override void awake()
    {
        base.awake();
        rect_transform = transform as RectTransform;
    }

    public void init(ChatMessage msg, SimpleTextButton.OnButtonClicked on_element_clicked)
    {
        // Rows are reused, so the previous message's handler is removed before the new one is
        // added.
        if (message != null)
        {
            message.onChanges -= onMessageChanged;
        }

        message = msg;
        message.onChanges += onMessageChanged;

        init(on_element_clicked);
        updateInfo();
    }

    private void updateInfo()
    {
        // Shows only the hours and minutes of the send time, for example 14:05.
        tm_send_time.text = (MyTime.dateTimeFromULTime(message.sendTime)).ToString("HH:mm");

        Color c_your = new Color(0, 15, 0, 15);
        Color32 c_from_support = Color.magenta;
        Color32 c_other = Color.white;

        ChatPersonInfo personInfo = null;

        if (tm_msg_text.text != message.msgText)
            tm_msg_text.text = message.msgText;

        // `GLOBAL`, `SUPPORT` and `PRIVATE_RECEIVED` show the message's target person;
        // `PRIVATE_SENT` shows the local chat person; any other type throws.
        switch (message.messageType)
        {
            case ChatMessage.MessageType.GLOBAL:
            case ChatMessage.MessageType.SUPPORT:
                personInfo = message.targetPersonInfo;
                spr_msg_type_sprite.color = Color.black;
                break;

            case ChatMessage.MessageType.PRIVATE_RECEIVED:
                personInfo = message.targetPersonInfo;
                spr_msg_type_sprite.color = c_from_support;
                break;

            case ChatMessage.MessageType.PRIVATE_SENT:
                personInfo = GlobalCache.chat_person.chat_person_info;
                spr_msg_type_sprite.color = c_from_support;
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }

        // Name and colour are rewritten only when the nickname differs from the one shown, so a
        // reused row showing the same name keeps its colour.
        if (tmSenderNickName.text != personInfo.nickName)
        {
            tmSenderNickName.text = personInfo.nickName;
            tmSenderNickName.color = personInfo.isMe ? c_your : (Color)c_other;
        }
    }

    private void onMessageChanged(ChatMessage msg)
    {
        // Ignores change events for messages other than the bound one.
        if (msg == message)
        {
            updateInfo();
        }
    }

    private IEnumerator OnDespawn()
    {
        yield return null;
    }

    float ChatMessagesGrid.IGridElement.height
    {
        get
        {
            // Resized first so the returned height matches the current text.
            ChatMessagesGrid.resizeRectTransforms(rect_transform);
            return rect_transform.rect.height;
        }
    }

    Vector3 ChatMessagesGrid.IGridElement.position
    {
        get { return rect_transform.anchoredPosition; }
        set { rect_transform.anchoredPosition = value; }
    }

    void ChatMessagesGrid.IGridElement.despawn()
    {
        this.myDespawnItem(gameObject);
    }
}
