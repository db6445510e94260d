public static class LoginPanelMsg
{
	public const int LOGIN_MSG_NONE = 0;
}
