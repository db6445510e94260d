/*
 * Runs the chat dialog. While enabled it listens to chat and connection events. It keeps one
 * current channel (global per language, private or support) and one outgoing ChatMessage being
 * composed. The message grid is rebuilt from the channel's messages on a channel switch or full
 * refresh, and single incoming messages are appended. Clicking a message opens a menu to view a
 * profile, message privately or mention people; mentions collect on the outgoing message as
 * removable chips. switchChannel updates the message type, list, chips, send button and tab
 * together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DORDAVIO.TechSupport;
using UnityEngine;

public class DlgChat : DlgBase
{
    public tk2dUITextInput message_input;
    public GameObject go_mentioned_persons_in_sending_message;
    public ButtonScript btn_send_message;
    public ChatMessageElementUI current_message_view;

    public GameObject go_selected_message_menu;
    public GameObject go_mentioned_persons;
    public tk2dTextMesh tm_selected_message_nick_name;
    public ButtonScript btn_view_profile;
    public ButtonScript btn_private_message;
    public ButtonScript btn_answer_user;
    public ButtonScript btn_answer_all;

    public GameObject go_channel_select_menu;
    public tk2dTextMesh tm_symbols_left;
    public TabControl channel_tab_control;

    tk2dUIScrollableArea sa_messages;
    tk2dUIScrollableArea sa_channels;
    GridLayout gl_channels_content;
    ChatMessagesGrid cmg_messages_grid;

    readonly List<ChatMentionedPersonElementUI> mentioned_person_elements = new List<ChatMentionedPersonElementUI>();

    /// <summary>
    /// Message being composed; clearMessage replaces it after each send and passes its
    /// mentioned_persons into the replacement.
    /// </summary>
    ChatMessage chat_message_to_send = new ChatMessage(ChatMessage.MessageType.GLOBAL);

    IChatChannel cur_channel;
    ChatMessage selected_chat_message;
    ChatPersonInfo selected_chat_person_info;

    /// <summary>
    /// Global channel language last chosen; used when the global tab is clicked and when rejoining
    /// after a lost connection.
    /// </summary>
    LanguageCode cur_selected_chat_lang = LanguageCode.RU;
    /// <summary>
    /// Set by a broken or failed chat connection so that the next onAllLastMessages re-joins the
    /// global channel instead of only refreshing.
    /// </summary>
    bool channel_rejoin_required;

    /// <summary>
    /// Tab that was selected before the private channel menu opened, restored by
    /// hideChannelSelectMenu; NONE means there is nothing to restore.
    /// </summary>
    Tabs last_tab = Tabs.NONE;

    bool isChatConnected { get { return ServerConnector.isChatConnected; } }

    /// <summary>
    /// Values are cast to and from the tab indices of channel_tab_control, so their order must
    /// match the tab buttons.
    /// </summary>
    enum Tabs
    {
        GLOBAL, PRIVATE, CLAN, SUPPORT, NONE
    }

    /// <summary>
    /// If this runs before the dialog is enabled, OnEnable keeps the support channel because
    /// cur_channel is then no longer null.
    /// </summary>
    public void initForTicket(Ticket ticket)
    {
        switchChannel(new SupportChannel(ticket));
    }
    
    protected override void Awake()
    {
        // Child objects are found by fixed paths, so renaming these objects breaks Awake.
        sa_messages =  transform.Find("ContentDlg/ScrollRectMessages").GetComponent<tk2dUIScrollableArea>();
        sa_channels = transform.Find("ContentDlg/ChannelSelectDropDown/ScrollRectChannels").GetComponent<tk2dUIScrollableArea>();
        gl_channels_content = sa_channels.contentContainer.GetComponent<GridLayout>();

        cmg_messages_grid = GetComponentInChildren<ChatMessagesGrid>();
        cmg_messages_grid.attachScroll(sa_messages);

        btn_send_message.action_click += onButtonSendMessage;
        btn_view_profile.action_click += onButtonViewUserProfile;
        btn_private_message.action_click += onButtonPrivateMessageToUser;
        btn_answer_user.action_click += onButtonAnswerUser;
        btn_answer_all.action_click += onButtonAnswerAll;
        go_mentioned_persons.transform.GetComponentsInChildren(mentioned_person_elements);

        go_selected_message_menu.AddComponent<ButtonScript>().action_click += hideSelectedMessageMenu;
        go_channel_select_menu.AddComponent<ButtonScript>().action_click += hideChannelSelectMenu;
        channel_tab_control.onTabButtonClicked += onChannelTabClick;

        // Every text change re-checks whether the send button is shown and updates the
        // characters-left counter; the keyboard Done key acts as the send button.
        message_input.OnTextChange += input => updateSendMessageView();
        message_input.OnKeyboardDone += input => onButtonSendMessage();

        updateSendMessageView();

        clearMessage();
        // The preview of the message being typed always shows the player's own chat person as
        // author.
        current_message_view.message.targetPersonInfo = GlobalCache.chat_person.chat_person_info;

        base.Awake();
    }
    
    void OnEnable()
    {
        // Every subscription here is removed in OnDisable; the handlers are on static events and
        // would otherwise keep firing on a closed dialog.
        ClientEventManagerChat.onMessageFromChannel += onMessageFromChannel;
        ClientEventManagerChat.onMessageFromPerson += onMessageFromPerson;
        ClientEventManagerChat.onAllLastMessages += onAllLastMessages;
        ClientEventManagerChat.onChannelJoined += onChannelJoined;
        ClientEventManagerChat.onPrivateMessageSent += onPrivateMessageSent;
        ClientEventManagerChat.onSupportMessageSent += onSupportMessageSent;
        ClientEventManagerMain.onPlayerName += onPlayerNameChanged;
        ClientEventManagerConnect.breakConnectionChat += onBreakConnectionChat;
        ClientEventManagerConnect.connectionFailedChat += onConnectionFailedChat;

        Managers.scnManager().forciblySetUpMenuVisible(false);
        updateAnswerPersons();

        // The connection is only requested here; until it is up, canSendMessage hides the send
        // button for every non-support message.
        if (!isChatConnected){
            ServerConnector.connectToChatServer();
        }

        // OnDisable clears cur_channel, so each reopening starts in the global channel of the
        // saved language unless a channel was set before enabling.
        if (cur_channel == null) {
            switchChannel(GlobalCache.chat_person.switchGlobalChannel(LocalSave.language));
        } else{
            updateMessages();
        }
    }

    void OnDisable()
    {
        ClientEventManagerChat.onMessageFromChannel -= onMessageFromChannel;
        ClientEventManagerChat.onMessageFromPerson -= onMessageFromPerson;
        ClientEventManagerChat.onAllLastMessages -= onAllLastMessages;
        ClientEventManagerChat.onChannelJoined -= onChannelJoined;
        ClientEventManagerChat.onPrivateMessageSent -= onPrivateMessageSent;
        ClientEventManagerChat.onSupportMessageSent -= onSupportMessageSent;
        ClientEventManagerMain.onPlayerName -= onPlayerNameChanged;
        ClientEventManagerConnect.breakConnectionChat -= onBreakConnectionChat;
        ClientEventManagerConnect.connectionFailedChat -= onConnectionFailedChat;

        Managers.scnManager().forciblySetUpMenuVisible(true);

        cur_channel = null;

        ClientEventManagerChat.onChatDialogClosed();
    }

    void Update()
    {
        // Keeps the preview's send time equal to the current time every frame.
        current_message_view.message.sendTime = MyTime.curTime;
    }

    #region callbacks

    void onConnectionFailedChat(string error_msg){
        channel_rejoin_required = true;
        updateSendMessageView();
    }

    void onBreakConnectionChat(){
        channel_rejoin_required = true;
        updateSendMessageView();
    }

    void onChannelTabClick(int tab_idx)
    {
        switch ((Tabs)tab_idx) {
            case Tabs.GLOBAL:
                hideChannelSelectMenu();
                switchToGlobalChannel(cur_selected_chat_lang);
                break;
            case Tabs.PRIVATE:
                // The private tab toggles the channel menu. When opening, the tab selected at the
                // moment of the click is stored in last_tab so closing without a choice can
                // restore it.
                if (go_channel_select_menu.activeSelf) {
                    hideChannelSelectMenu();
                }
                else {
                    showChannelSelectMenu();
                    last_tab = (Tabs) channel_tab_control.curTab;
                    channel_tab_control.setSelectedTab(tab_idx);
                }

                break;
            case Tabs.CLAN:
                Managers.tipManager().AddTooltipInfo ("NOT IMPLEMENTED");
                break;
            case Tabs.SUPPORT:
                // The support tab opens a separate tech support dialog, only when MyTesting allows
                // it, and does not change the channel here.
                if (MyTesting.isSupportAvailable())
                    Managers.dlgManager().addDlgTechSupport();
                break;
        }
    }

    void showSelectedMessageMenu()
    {
        var index = 0;

        // Lists the message author first, then the persons mentioned in it, with duplicates
        // removed by personId, keeping the first. For example, author A mentioning A and B gives
        // A, B. There must be at least as many elements as distinct persons.
        foreach (var mentioned_person in new [] {selected_chat_message.targetPersonInfo}.Concat(selected_chat_message.mentioned_persons.chatPersons).GroupBy(x => x.personId).Select(Enumerable.First))
        {
            var mpe = mentioned_person_elements[index++];

            mpe.init(mentioned_person, onMentionedPersonClicked);
            mpe.gameObject.SetActive(true);
        }

        // The participant strip is shown only if someone besides the author is listed; unused
        // elements are hidden only in that case.
        if (index > 1) {
            for (; index < mentioned_person_elements.Count; index++) {
                mentioned_person_elements[index].gameObject.SetActive(false);
            }
            
            go_mentioned_persons.SetActive(true);
        }
        else {
            go_mentioned_persons.SetActive(false);
        }

        go_selected_message_menu.SetActive(true);
    }

    void hideSelectedMessageMenu()
    {
        go_selected_message_menu.SetActive(false);
        despawnItems(gl_channels_content);
    }

    void showChannelSelectMenu()
    {
        updateChannels();
        go_channel_select_menu.SetActive(true);
    }

    void hideChannelSelectMenu()
    {
        // last_tab is NONE after switchChannel, so picking a channel keeps the tab that
        // switchChannel selected instead of restoring an older one.
        if (last_tab < Tabs.NONE) {
            channel_tab_control.setSelectedTab((int) last_tab);
        }

        go_channel_select_menu.SetActive(false);
    }

    void onButtonAnswerUser()
    {
        var _ = chat_message_to_send.mentioned_persons.addMentionedPerson(selected_chat_person_info);

        updateAnswerPersons();
        hideSelectedMessageMenu();
    }

    void onButtonAnswerAll()
    {
        // Adds the message author and then every person mentioned in the selected message to the
        // outgoing mentions, and redraws the chips.
        var success = chat_message_to_send.mentioned_persons.addMentionedPerson(selected_chat_message.targetPersonInfo);
        foreach (var mentioned_person in selected_chat_message.mentioned_persons.chatPersons) {
            success &= chat_message_to_send.mentioned_persons.addMentionedPerson(mentioned_person);
        }

        updateAnswerPersons();
        hideSelectedMessageMenu();
    }

    void onButtonPrivateMessageToUser()
    {
        hideSelectedMessageMenu();
        switchToPrivateChannel(selected_chat_person_info);
    }
    
    void onButtonViewUserProfile()
    {
        MainModel.getAnotherPersonInfo (selected_chat_person_info.personId);
        hideSelectedMessageMenu();
    }

    void onButtonSendMessage()
    {
        // Checks run in order: message validity, then the level 15 requirement, then empty text,
        // and each shows its own tooltip or simply returns.
        if (!canSendMessage()) {
            Managers.tipManager().AddAnotherTooltipInfo(string.Format(DialogsS.DLG_CANT_SEND_THIS_MESSAGE), btn_send_message.uiItem);
            return;
        }
        
        if (!haveLevelToChat()) {
            Managers.tipManager().AddAnotherTooltipInfo(
                string.Format (DialogsS.DLG_CHAT_NOT_ENOUGH_LEVEL, 15), btn_send_message.uiItem );
            return;
        }
        
        var msg_string = message_input.Text;
        if (string.IsNullOrEmpty(msg_string)) {
            return;
        }
        
        chat_message_to_send.rawMsgText = msg_string;

        // After the checks pass, the input is cleared even when there is no channel to send to.
        if (cur_channel != null) {
            cur_channel.sendMessage(chat_message_to_send);
        }

        clearMessage();
    }

    void clearMessage()
    {
        // The new outgoing message takes the current channel's type, or GLOBAL when there is no
        // channel, keeps the mention collection, and has the player as author.
        chat_message_to_send = new ChatMessage(cur_channel != null ? cur_channel.channelType : ChatMessage.MessageType.GLOBAL, chat_message_to_send.mentioned_persons)
        {
            targetPersonInfo= GlobalCache.chat_person.chat_person_info
        };

        message_input.Text = string.Empty;
        updateSendMessageView();
        
        // The preview is given a no-op click handler, so clicking it does nothing.
        current_message_view.init(chat_message_to_send, (a) => {});
        updateAnswerPersons();
    }

    void onPrivateMessageSent(ChatMessage msg)          { updateMessages(msg); }
    void onSupportMessageSent(ChatMessage message)      { updateMessages(message); }
    void onChannelJoined(uint chat_channel_id)          { updateMessages(); }

    void onAllLastMessages()
    {
        // After a reconnect the whole global channel is switched to again, which rebuilds the
        // list; otherwise only the message list is refreshed.
        if (channel_rejoin_required){
            switchToGlobalChannel(cur_selected_chat_lang);
            channel_rejoin_required = false;
        }
        else {
            updateMessages();
        }
            
        updateSendMessageView();
    }

    void onMessageFromPerson(ChatMessage msg)
    {
        // When the current channel id differs from the sender's person id, the tab badges are
        // refreshed; the message is appended to the grid in both cases.
        if (cur_channel.channelId != msg.targetPersonInfo.personId) {
            updateTabsHaveNewContent();
        }

        updateMessages(msg);
    }

    void onMessageFromChannel(ChatChannel chat_channel, ChatMessage msg)
    {
        // Reference comparison: a message for any other channel only updates the tab badges and is
        // not shown.
        if (cur_channel != chat_channel) {
            updateTabsHaveNewContent();
            return;
        }

        updateMessages(msg);
        // Marking the current channel visited keeps its own new messages from being flagged as
        // unread.
        cur_channel.visitChannel();
    }

    void onPlayerNameChanged(string player_name, ushort name_change_count)
    {
        chat_message_to_send.targetPersonInfo.nickName = player_name;
    }

    #endregion

    void updateAnswerPersons()
    {
        // Passing true also collects inactive chips, so every chip is hidden before the visible
        // ones are placed again.
        var chat_answer_elements = go_mentioned_persons_in_sending_message.GetComponentsInChildren<ChatMentionedPersonElementUI>(true);
        foreach (var chat_answer_element in chat_answer_elements) {
            chat_answer_element.gameObject.SetActive(false);
        }

        // Chips are laid out left to right from x = 4 with a 2-unit gap. For example, widths 30
        // and 40 give positions 4 and 36, and the next x is 78.
        const float start_pos_x = 4f;
        var cur_pos_x = start_pos_x;
        var counter = 0;

        if (cur_channel != null && cur_channel.channelType == ChatMessage.MessageType.PRIVATE_SENT) {
            var private_channel = cur_channel as PrivateChannel;
            // A private channel with no target or with id 0, such as the empty one built in
            // updateChannels, shows no chips at all, not even the mentions.
            if (private_channel == null || private_channel.targetPersonInfo == null || private_channel.channelId == 0) {
                return;
            }

            var answer = chat_answer_elements[counter++];
            cur_pos_x = placeAnswerPerson(cur_pos_x, private_channel.targetPersonInfo, answer, true);
        }
  
        foreach (var chat_person_info in chat_message_to_send.mentioned_persons.chatPersons) {
            // Placement stops quietly when there are more persons than chip objects.
            if (counter >= chat_answer_elements.Length) {
                return;
            }

            var answer = chat_answer_elements[counter++];
            cur_pos_x = placeAnswerPerson(cur_pos_x, chat_person_info, answer);
        }
    }

    float placeAnswerPerson(float cur_x, ChatPersonInfo chat_person_info, ChatMentionedPersonElementUI mpe, bool for_private = false)
    {
        mpe.init(chat_person_info, onMentionedPersonCrossClicked, for_private);

        var mpe_rt = mpe.transform as RectTransform;
        // Resizing happens before rect.width is read, so the gap is measured from the chip's size
        // after the new name is set.
        ChatMessagesGrid.resizeRectTransforms(mpe_rt);
        // Anchoring to the left middle makes anchoredPosition.x an offset from the left edge of
        // the strip.
        mpe_rt.anchorMax = new Vector2(0f, 0.5f);
        mpe_rt.anchorMin = new Vector2(0f, 0.5f);
        mpe_rt.anchoredPosition = new Vector2(cur_x, 0f);

        cur_x += mpe_rt.rect.width + 2;
        mpe.gameObject.SetActive(true);

        return cur_x;
    }

    void updateSendMessageView()
    {
        btn_send_message.gameObject.SetActive(canSendMessage());

        // For example, a 100-character limit with 37 typed shows 63.
        tm_symbols_left.text = (message_input.maxCharacterLength - message_input.Text.Length).ToString();
    }

    bool canSendMessage()
    {
        // && binds tighter than ||. A disconnected chat blocks only non-support messages, while a
        // missing channel or a channel id of 0 always blocks sending.
        if (chat_message_to_send.messageType != ChatMessage.MessageType.SUPPORT && !isChatConnected ||
            cur_channel == null || cur_channel.channelId == 0) {
            return false;
        }
        
        var msg_string = message_input.Text;
        if (string.IsNullOrEmpty(msg_string)) {
            return false;
        }

        if (!checkForValidSymbols(msg_string)) {
            return false;
        }

        if (checkForBadWords(msg_string)) {
            return false;
        }

        return true;
    }

    bool checkForBadWords(string msg_string)
    {
        return SwearFilter.haveSwearWords(msg_string);
    }

    bool checkForValidSymbols(string msg_string)  {
        // Only letters, digits, punctuation and the plain space pass; symbols such as + or $, tabs
        // and line breaks make the message unsendable.
        return msg_string.All(c => char.IsLetterOrDigit(c) || char.IsPunctuation(c) || c == ' ');
    }

    void updateMessages(ChatMessage msg = null)
    {
        // A single message is appended without re-sorting; with no message, the grid is cleared
        // and all current messages are re-added in send-time order.
        if (msg != null) {
            addMessage(msg);
        }
        else {
            var messages = getCurViewMessages();
            // List.Sort is not stable, so messages with equal send times may change order between
            // rebuilds.
            messages.Sort((a, b) => a.sendTime.CompareTo(b.sendTime));
            
            cmg_messages_grid.despawnAll();

            foreach (var message in messages) {
                addMessage(message);
            }
        }
    }

    void addMessage(ChatMessage message)
    {
        var tmp_transform = spawnItem(ItemsUIIds.CHAT_MESSAGE_ELEMENT, cmg_messages_grid.transform);
        var me_ui = tmp_transform.GetComponent<ChatMessageElementUI>();
        me_ui.init(message, onMessageClicked);

        cmg_messages_grid.addElement(me_ui);
    }

    void updateChannels()
    {
        despawnItems(gl_channels_content);

        // The first entry is always a PrivateChannel with a null target, set up with different
        // flags from the real private channels listed after it.
        var tmp_transform = spawnItem(ItemsUIIds.CHAT_CHANNEL_ELEMENT, gl_channels_content.transform);
        var chat_channel_ui = tmp_transform.GetComponent<ChatChannelElementUI>();
        chat_channel_ui.init(new PrivateChannel(null), onChannelClicked, false, true);

        foreach (var private_channel in GlobalCache.chat_person.getAllPrivateChannels()) {
            tmp_transform = spawnItem(ItemsUIIds.CHAT_CHANNEL_ELEMENT, gl_channels_content.transform);
            chat_channel_ui = tmp_transform.GetComponent<ChatChannelElementUI>();
            chat_channel_ui.init(private_channel, onChannelClicked, true, false);
        }

        gl_channels_content.updatePosAndContentLength(sa_channels, true);
    }

    void updateTabsHaveNewContent()
    {
        var has_message = GlobalCache.chat_person.hasNewMessagesInChannel(channel => channel.channelType == ChatMessage.MessageType.GLOBAL);
        channel_tab_control.setTabHaveNewContent((int)Tabs.GLOBAL, has_message);

        // The current channel's id, or 0 when there is none, is passed so that its messages are
        // not counted as new private ones.
        has_message = GlobalCache.chat_person.hasNewPrivateMessages(cur_channel != null ? cur_channel.channelId : 0);
        channel_tab_control.setTabHaveNewContent((int)Tabs.PRIVATE, has_message);
    }

    List<ChatMessage> getCurViewMessages()
    {
        // A copy, so sorting in updateMessages does not reorder the channel's own list. Channels
        // that ask for it also get every received and sent private message.
        var messages = new List<ChatMessage>(cur_channel.channelMessages);

        if (!cur_channel.shouldIncludePrivateMessages) {
            return messages;
        }

        messages.AddRange(GlobalCache.chat_person.received_private_messages);
        messages.AddRange(GlobalCache.chat_person.sent_private_messages);

        return messages;
    }

    #region Callbacks

    void onMessageClicked(SimpleTextButton sender)
    {
        var me_ui = sender as ChatMessageElementUI;
        // Unity's bool conversion is false both for a failed cast (null) and for a destroyed
        // object.
        if (!me_ui) {
            return;
        }

        selectMessage(me_ui.message);
    }

    void onChannelClicked(SimpleTextButton sender)
    {
        var chat_channel = sender as ChatChannelElementUI;
        if (!chat_channel) {
            return;
        }

        switchChannel(chat_channel.channel);
        hideChannelSelectMenu();
    }

    void onMentionedPersonClicked(SimpleTextButton sender)
    {
        var mpe = sender as ChatMentionedPersonElementUI;
        if (!mpe) {
            return;
        }

        selectPersonInfo(mpe.person_info);
    }

    void onMentionedPersonCrossClicked(SimpleTextButton sender)
    {
        var mpe = sender as ChatMentionedPersonElementUI;
        if (!mpe) {
            return;
        }

        chat_message_to_send.mentioned_persons.removeMentionedPerson(mpe.person_info);
        updateAnswerPersons();
    }

    #endregion

    void selectPersonInfo(ChatPersonInfo person_info)
    {
        selected_chat_person_info = person_info;
        tm_selected_message_nick_name.text = selected_chat_person_info.nickName;

        // For the player's own messages, private messaging and answering are disabled.
        btn_private_message.setInteractive(!person_info.isMe);
        btn_answer_user.setInteractive(!person_info.isMe);
    }

    void selectMessage(ChatMessage message)
    {
        selected_chat_message = message;
        selectPersonInfo(message.targetPersonInfo);

        showSelectedMessageMenu();
    }

    public override void closeDlg()
    {
        // Clears the grid, stops coroutines and closes both menus before the base dialog closes.
        cmg_messages_grid.despawnAll();
        StopAllCoroutines();

        hideChannelSelectMenu();
        hideSelectedMessageMenu();

        base.closeDlg();
    }

    protected override void onChangeLanguage()
    {
        message_input.emptyDisplayText = DialogsS.DLG_CHAT_EMPTY_MESSAGE;
        
        btn_view_profile.setName(DialogsS.DLG_CHAT_BTN_PROFILE);
        btn_private_message.setName(DialogsS.DLG_CHAT_BTN_PRIVATE);
        btn_answer_user.setName(DialogsS.DLG_CHAT_BTN_ANSWER);
        btn_answer_all.setName(DialogsS.DLG_CHAT_BTN_ANSWER_ALL);
        
        // A language change always switches to the global channel of the saved language, even
        // while a private or support channel is open.
        switchToGlobalChannel(LocalSave.language);
    }

    public void switchChannel(IChatChannel chat_channel)
    {
        // The old channel is marked visited before leaving, and the new one after its messages are
        // drawn, so neither is left flagged as unread.
        if (cur_channel != null) {
            cur_channel.visitChannel(true);
        }
        
        cur_channel = chat_channel;
        // The message type is set before the send button is refreshed, because canSendMessage
        // relies on it to let support messages through while the chat is disconnected.
        chat_message_to_send.messageType = cur_channel.channelType;
        
        updateMessages();
        updateAnswerPersons();
        updateSendMessageView();

        cur_channel.visitChannel(true);
        updateTabsHaveNewContent();

        // Cleared so that the hideChannelSelectMenu call after a channel click does not restore
        // the previous tab.
        last_tab = Tabs.NONE;

        switch (cur_channel.channelType) {
            case ChatMessage.MessageType.GLOBAL:
                channel_tab_control.setSelectedTab((int)Tabs.GLOBAL);
                break;
            case ChatMessage.MessageType.PRIVATE_RECEIVED:
            case ChatMessage.MessageType.PRIVATE_SENT:
                channel_tab_control.setSelectedTab((int)Tabs.PRIVATE);
                break;
            case ChatMessage.MessageType.SUPPORT:
                channel_tab_control.setSelectedTab((int)Tabs.SUPPORT);
                break;
            default:
                // Any channel type other than global, private or support throws after the channel
                // has already been switched and drawn.
                throw new ArgumentOutOfRangeException();
        }
    }

    void switchToGlobalChannel(LanguageCode language_code)
    {
        cur_selected_chat_lang = language_code;
        var global_channel = GlobalCache.chat_person.switchGlobalChannel(cur_selected_chat_lang);
        switchChannel(global_channel);
    }

    void switchToPrivateChannel(ChatPersonInfo target_person)
    {
        switchChannel(new PrivateChannel(target_person));
    }

    bool haveLevelToChat() {
        // The same level 15 is used in the tooltip shown by onButtonSendMessage.
        return GlobalCache.p_viewer.level.level >= 15;
    }
}
