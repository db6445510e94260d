/*
 * Runs a support dialog that lists the user's tickets and holds a panel for writing a new one.
 * Enabling the dialog rebuilds the list from GlobalCache.tech_support, and disabling it hides the
 * creation panel. Submitting sends the topic and message text, hides the panel and rebuilds the
 * list. Clicking a listed ticket opens a chat dialog on that ticket's channel.
 */
using UnityEngine;
using DORDAVIO.TechSupport;

public class DlgTechSupport : DlgBase
{
	public ButtonScript btn_view_new_ticket;
	public ButtonScript btn_create_new_ticket;

	private tk2dUIScrollableArea sa_my_tickets;
	private GridLayout gl_my_tickets;
	private GameObject go_new_ticket_panel;
	private tk2dUITextInput ti_ticket_topic;
	private tk2dUITextInput ti_ticket_message;

	protected override void Awake()
	{
		sa_my_tickets = transform.Find("ContentDlg/ScrollRectMyTickets").GetComponent<tk2dUIScrollableArea>();
		gl_my_tickets = sa_my_tickets.GetComponentInChildren<GridLayout>(true);
		go_new_ticket_panel = transform.Find("ContentDlg/NewTopicView").gameObject;
		ti_ticket_topic = go_new_ticket_panel.transform.Find("TextInputTopic").GetComponent<tk2dUITextInput>();
		ti_ticket_message = go_new_ticket_panel.transform.Find("TextInputMessage").GetComponent<tk2dUITextInput>();

		// Handlers are attached once in Awake, so enabling the dialog again does not add them a
		// second time.
		btn_view_new_ticket.action_click += btnViewNewTicketClick;
		btn_create_new_ticket.action_click += btnCreateNewTicketClick;
		
		base.Awake();
	}
	
	private void OnEnable()
	{
		updateMyTickets();
	}
	
	private void OnDisable()
	{
		hideNewTicketPanel();
	}

	private void btnCreateNewTicketClick()
	{
		// The list is rebuilt right after this call from whatever the tickets collection holds at
		// that moment.
		GlobalCache.tech_support.createTicket(ti_ticket_topic.Text, ti_ticket_message.Text);
		
		hideNewTicketPanel();
		updateMyTickets();
	}

	private void btnViewNewTicketClick()
	{
		showNewTicketPanel();
	}

	private void showNewTicketPanel()
	{
		go_new_ticket_panel.SetActive(true);
	}

	private void hideNewTicketPanel()
	{
		go_new_ticket_panel.SetActive(false);
	}

	private void updateMyTickets()
	{
		// очищаем
		despawnItems(gl_my_tickets);
		
		// заполняем
		var tickets = GlobalCache.tech_support.tickets;
		// Each ticket is wrapped in a SupportChannel so it can use the chat channel element and
		// open as a chat.
		foreach (Ticket ticket in tickets)
		{
			ChatChannelElementUI element = spawnItem(ItemsUIIds.SUPPORT_TICKET_ELEMENT, gl_my_tickets.transform).GetComponent<ChatChannelElementUI>();
			element.init(new SupportChannel(ticket), onTicketClicked, false, true);
		}
		
		// After respawning, item positions and the scrollable content length must be recomputed,
		// or scrolling uses the old size.
		gl_my_tickets.updatePosAndContentLength(sa_my_tickets, true);
	}

	private void onTicketClicked(SimpleTextButton sender)
	{
		// Senders that are not ChatChannelElementUI are ignored.
		ChatChannelElementUI uiitem = sender as ChatChannelElementUI;
		if (uiitem == null)
			return;

		Managers.dlgManager().addDlgChatWithChannel(uiitem.channel);
	}
}
