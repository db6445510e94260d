/*
 * Chat button in the bottom panel. Its sign shows when the cached chat person has new messages. It
 * re-checks this on each channel or personal message, on the full message list, and when the chat
 * dialog closes. A tap opens the chat dialog if chat is available, and otherwise shows a tooltip.
 */
using UnityEngine;

public class DownPanelBtnChat : DownPanelBtnBase {
    override protected void Awake() {
        base.Awake();
        drawIcon(CHAT_ICON_NAME);
    }

    override protected void OnEnable() {
        base.OnEnable();
        initSignIcon();
        ClientEventManagerChat.onMessageFromChannel += onMessageFromChannel;
        ClientEventManagerChat.onMessageFromPerson += onMessageFromPerson;
        ClientEventManagerChat.onAllLastMessages += onAllLastMessages;
        // All four are removed in OnDisable, so only an enabled button reacts to chat events.
        ClientEventManagerChat.onChatDialogClosed += OnChatDialogClosed;
    }

    override protected void OnDisable() {
        ClientEventManagerChat.onMessageFromChannel -= onMessageFromChannel;
        ClientEventManagerChat.onMessageFromPerson -= onMessageFromPerson;
        ClientEventManagerChat.onAllLastMessages -= onAllLastMessages;
        ClientEventManagerChat.onChatDialogClosed -= OnChatDialogClosed;
    }

    void OnChatDialogClosed() {
        initSignIcon();
    }

    void onAllLastMessages() {
        initSignIcon();
    }

    void onMessageFromChannel(ChatChannel chat_channel, ChatMessage msg) {
        initSignIcon();
    }

    void onMessageFromPerson(ChatMessage msg) {
        initSignIcon();
    }

    override protected void onChangeLanguage() {
        tk2dTextMeshExpands.scaledOneLineText(tm_name, BaseS.CHAT);
    }

    override protected void onClick() {
        if(Managers.mainCameraManager().isBlockedTap) {
            return;
        }
        if(MyTesting.isChatAvailable()) {
            Managers.dlgManager().addDlgChat();
        } else {
            Managers.tipManager().AddTooltipMessage(BaseS.DEVELOP);
        }
    }

    override protected bool showSign() {
        // With no cached chat person, the badge stays hidden instead of reading a null object.
        if(GlobalCache.chat_person == null) {
            return false;
        }
        return GlobalCache.chat_person.hasNewMessages;
    }
}
