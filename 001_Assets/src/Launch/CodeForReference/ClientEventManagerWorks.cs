public class ClientEventManagerWorks : ClientEventManagerBase {
	public static OnWorkAdded onWorkAdded = delegate {};
	public delegate void OnWorkAdded ( int work_id );

	public static OnWorkSpeedUp onWorkSpeedUp = delegate {};
	public delegate void OnWorkSpeedUp ( int work_id );

	public static OnWorkResultGot onWorkResultGot = delegate {};
	public delegate void OnWorkResultGot ( int work_id );

	public static OnWorkshopSlotOpened onWorkshopSlotOpened = delegate {};
	public delegate void OnWorkshopSlotOpened ();
}
