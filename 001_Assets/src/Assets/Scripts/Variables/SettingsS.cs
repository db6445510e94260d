public struct SettingsS
{
	// Settings dialog
	public static string DLG_SETTING_TITLE = "Настройки";
	public static string DLG_SETTING_TAB_0 = "Графика";
	public static string DLG_SETTING_TAB_1 = "Звук";
	public static string DLG_SETTING_TAB_2 = "Игра";
	public static string DLG_SETTING_TAB_3 = "Язык";
	public static string DLG_SETTING_TAB_4 = "Сервер";

	// Graphics
	public static string DLG_SETTING_CONT_0_SLIDER_0_TITLE = "Качество графики";
	public static string DLG_SETTING_CONT_0_SLIDER_0_VALUE_0 = "Низкое";
	public static string DLG_SETTING_CONT_0_SLIDER_0_VALUE_1 = "Среднее";
	public static string DLG_SETTING_CONT_0_SLIDER_0_VALUE_2 = "Высокое";
	public static string DLG_SETTING_CONT_0_SLIDER_0_VALUE_3 = "Максимальное";
	public static string DLG_SETTING_CONT_0_SLIDER_1_TITLE = "Частота кадров";
	public static string DLG_SETTING_CONT_0_SLIDER_1_VALUE_0 = "20 FPS";
	public static string DLG_SETTING_CONT_0_SLIDER_1_VALUE_1 = "30 FPS";
	public static string DLG_SETTING_CONT_0_SLIDER_1_VALUE_2 = "60 FPS";

	// Sound
	public static string DLG_SETTING_CONT_AUDIO_SOUND = "Громкость";
	public static string DLG_SETTING_CONT_AUDIO_MELODY = "Музыка";
	public static string DLG_SETTING_CONT_AUDIO_BATTLE = "Звуки боя";

	// Game
	public static string DLG_SETTING_CONT_2_SLIDER_1_TITLE = "Тряска камеры в бою";
	public static string DLG_SETTING_CONT_2_SLIDER_1_VALUE_0 = "Выкл.";
	public static string DLG_SETTING_CONT_2_SLIDER_1_VALUE_1 = "Вкл.";
	public static string DLG_SETTING_CONT_2_SLIDER_2_TITLE = "Размытие в бою";
	public static string DLG_SETTING_CONT_2_SLIDER_2_VALUE_0 = "Выкл.";
	public static string DLG_SETTING_CONT_2_SLIDER_2_VALUE_1 = "Вкл.";
	public static string DLG_SETTING_CONT_2_SLIDER_3_TITLE = "Значок улучшения героев";
	public static string DLG_SETTING_CONT_2_SLIDER_3_VALUE_0 = "Только отряд";
	public static string DLG_SETTING_CONT_2_SLIDER_3_VALUE_1 = "Все герои";
	public static string DLG_SETTING_CONT_2_SLIDER_4_TITLE = "Костёр у отряда";
	public static string DLG_SETTING_CONT_2_SLIDER_4_VALUE_0 = "Выкл.";
	public static string DLG_SETTING_CONT_2_SLIDER_4_VALUE_1 = "Вкл.";
	public static string DLG_SETTING_CONT_2_SLIDER_5_TITLE = "Уведомления";
	public static string DLG_SETTING_CONT_2_SLIDER_5_VALUE_0 = "Выкл.";
	public static string DLG_SETTING_CONT_2_SLIDER_5_VALUE_1 = "Важные";
	public static string DLG_SETTING_CONT_2_SLIDER_5_VALUE_2 = "Все";

	// Server
	public static string DLG_CHOOSE_SERVER_S_NAME = "Сервер: {0}";
	public static string DLG_SETTING_BTN_CHOOSE_MODE = "Режим";
	public static string DLG_CHOOSE_SERVER_BTN_NAME = "Сменить сервер";

	// First start settings
	public static string DLG_PREPARE_SETTING_TITLE = "Выберите язык";
	public static string DLG_PREPARE_SETTING_BTN_OK = "Играть";
	public static string DLG_PREPARE_SETTING_BTN_SOUND_ON = "Включить звук";
	public static string DLG_PREPARE_SETTING_BTN_SOUND_OFF = "Выключить звук";
}
