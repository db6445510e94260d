// The example player: plays the Unity player's part for the game. BuildScene makes the first scene (the root
// objects the game looks up by name, as blank placeholders, the scene-wide components and Starter); Run takes
// one plain command:
//   click PATH        taps the tk2dUIItem at PATH
//   tap PATH          touches the 3D object at PATH: OnMouseDown, OnMouseUpAsButton, OnMouseUp, as Unity sends them
//   touch X Y         touches the screen at pixel X, Y (from the lower left) for one frame: a finger down there
//                     (the mouse moves there with it), then up
//   scroll PATH VALUE drags the tk2dUIScrollbar at PATH to VALUE (0..1)
//   type PATH TEXT    types TEXT into the tk2dUITextInput at PATH (then the keyboard's "done")
//   focus true|false  the game gets the focus back or loses it (the player leaves the game): OnApplicationFocus,
//                     OnApplicationPause, as the device sends them
//   inspect PATH SCRIPT.FIELD [VALUE]  the Unity editor's inspector (for the editor's tools: the cheat panels): sets the
//                     field of the script on the object at PATH to VALUE, prints it; an object or script missing from
//                     a placeholder is added (the editor's scene holds it)
//   press PATH METHOD presses the inspector's button for METHOD of a script on the object at PATH
//   step SECONDS      runs the frame loop that long, in step with the clock (the servers answer in real time)
//   tree [PATH]       prints the active objects under PATH (all roots when none) with their texts
//   quit              ends
// A PATH is the names of the GameObjects from a root down, e.g. DialogsCont/DLGPrepareSettingLit/btn_ok; NAME@N
// is the N-th (from 0) of the active children named NAME.
// Blank lines and lines starting with '#' are skipped.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Player
{
	public class ScenePlayer
	{
		public const float FRAME_TIME = 0.02f;

		readonly TextWriter output;

		// The components that the scene holds on its containers (SceneManager's fields) and that listen or
		// wire their buttons from the start: the object (a child named after its script under its container)
		// and the component. A location's panel carries SceneBase, whose close button returns from it.
		static readonly KeyValuePair<string, Type>[] scene_components = {
			new KeyValuePair<string, Type>( "upCont/upContButtonFastMenu", typeof( tk2dUIItem ) ),
			new KeyValuePair<string, Type>( "upCont/upContButtonFastMenu/fast_menu_content/FastMenu", typeof( FastMenu ) ),
			new KeyValuePair<string, Type>( "mainMenuCont/DownPanelBtnPost", typeof( DownPanelBtnPost ) ),
			new KeyValuePair<string, Type>( "mainMenuCont/DownPanelBtnChat", typeof( DownPanelBtnChat ) ),
			new KeyValuePair<string, Type>( "mainMenuCont/DownPanelBtnCalendar", typeof( DownPanelBtnCalendar ) ),
			new KeyValuePair<string, Type>( "mainMenuCont/DownPanelBtnDailyQuest", typeof( DownPanelBtnDailyQuest ) ),
			new KeyValuePair<string, Type>( "mainMenuCont/BankMenuUI", typeof( BankMenuUI ) ),
			new KeyValuePair<string, Type>( "missionCont/MissionContUI", typeof( MissionContUI ) ),
			new KeyValuePair<string, Type>( "mainMapCont/MapOfMapsController", typeof( MapOfMapsController ) ),
			new KeyValuePair<string, Type>( "mainMapCont/MapOfMapsController", typeof( SceneBase ) ),
			new KeyValuePair<string, Type>( "workShopCont/WorkshopPanelUI", typeof( WorkshopPanelUI ) ),
			new KeyValuePair<string, Type>( "workShopCont/WorkshopPanelUI", typeof( SceneBase ) ),
			new KeyValuePair<string, Type>( "brigadeCont/BrigadePanelUI", typeof( SceneBase ) ),
			new KeyValuePair<string, Type>( "battleCont/BattlePanelUI", typeof( BattlePanelUI ) ),
			new KeyValuePair<string, Type>( "battleCont/BattlePanelUI/ContentBtn/BtnFastBattle", typeof( BtnFastBattle ) ),
			new KeyValuePair<string, Type>( "battleCont/BattlePanelUI/ContentBtn/BtnMenuBattle", typeof( BtnMenuBattle ) ),
			new KeyValuePair<string, Type>( "battleCont/BattlePanelUI/ContentBtn/BtnSpeedBattle", typeof( BtnSpeedBattle ) ),
			new KeyValuePair<string, Type>( "battleCont3d/BattleController", typeof( BattleController ) ),
			new KeyValuePair<string, Type>( "battleCont3d/HeroesBattleController", typeof( HeroesBattleController ) ),
			new KeyValuePair<string, Type>( "battleCont3d/LocationRootUI", typeof( LocationRootUI ) ),
			new KeyValuePair<string, Type>( "bossCont3d/BossRootUI", typeof( BossRootUI ) ),
			new KeyValuePair<string, Type>( "bossCont/BossContUI", typeof( BossContUI ) ),
			new KeyValuePair<string, Type>( "crusadeCont3d/CrusadeRootUI", typeof( CrusadeRootUI ) ),
			new KeyValuePair<string, Type>( "crusadeCont/CrusadeContUI", typeof( CrusadeContUI ) ),
			new KeyValuePair<string, Type>( "arenaCont/ArenaPanelUI", typeof( ArenaPanelUI ) ),
			new KeyValuePair<string, Type>( "arenaCont/ArenaPanelUI", typeof( SceneBase ) ),
			new KeyValuePair<string, Type>( "arenaCont/ArenaPanelUI/ArenaOffline/ArenaOfflinePartUI", typeof( ArenaOfflinePartUI ) ),
			new KeyValuePair<string, Type>( "arenaCont/ArenaPanelUI/ArenaOffline/ProtectiveBrigadeUI", typeof( ProtectiveBrigadeUI ) ),
			new KeyValuePair<string, Type>( "arenaCont/ArenaPanelUI/Arena1x1/Arena1x1PartUI/ContentBase/CountsOfUsers/RateCounts", typeof( tk2dTextMesh ) ),
			new KeyValuePair<string, Type>( "arenaCont/ArenaPanelUI/Arena1x1/Arena1x1PartUI/ContentBase/CountsOfUsers/GoldCounts", typeof( tk2dTextMesh ) ),
			new KeyValuePair<string, Type>( "arenaCont/ArenaPanelUI/Arena1x1/Arena1x1PartUI/ContentBase/CountsOfUsers/CrystalCounts", typeof( tk2dTextMesh ) ),
			new KeyValuePair<string, Type>( "arenaCont/ArenaPanelUI/Arena1x1/Arena1x1PartUI", typeof( Arena1x1PartUI ) ),
			new KeyValuePair<string, Type>( "TweenUIResourcesManagerUI", typeof( TweenUIResourcesManagerUI ) ),	// shown in every location (a battle's victory flies its gold too)
			new KeyValuePair<string, Type>( "heroInfoCont/CharEditBase", typeof( SceneBase ) ),
			new KeyValuePair<string, Type>( "heroInfoCont/CharEditBase/animator/inventory_animator/inventory_cont", typeof( tk2dUIItem ) ),	// the chest's button
		};

		// The children that the scene's containers hold where the code finds them by name: the battle panel's 2D fight
		// bar of each place on the battle field (FightBarMainUI looks for "FightBar2D" + its place: M0-M4 the viewer's
		// side, F0-F4 the enemy's).
		static readonly string[] scene_children = {
			"battleCont/BattlePanelUI/FightBar2DM0", "battleCont/BattlePanelUI/FightBar2DM1", "battleCont/BattlePanelUI/FightBar2DM2",
			"battleCont/BattlePanelUI/FightBar2DM3", "battleCont/BattlePanelUI/FightBar2DM4", "battleCont/BattlePanelUI/FightBar2DF0",
			"battleCont/BattlePanelUI/FightBar2DF1", "battleCont/BattlePanelUI/FightBar2DF2", "battleCont/BattlePanelUI/FightBar2DF3",
			"battleCont/BattlePanelUI/FightBar2DF4",
		};

		// The values the scene's parts hold where the code reads them ("PATH/Component.field", "PATH/Transform.localPosition"):
		// the map of maps scrolls along x, its eight maps side by side, MapOfMapsController's SIZE_ITEM (360) apart.
		static KeyValuePair<string, object>[] sceneValues()
		{
			const string maps = "MapOfMapsController/ScrollRect";
			List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>> {
				new KeyValuePair<string, object>( maps + "/tk2dUIScrollableArea.scrollAxes", tk2dUIScrollableArea.Axes.XAxis ),
				new KeyValuePair<string, object>( maps + "/tk2dUIScrollableArea.contentLength", 8 * 360f ),
				new KeyValuePair<string, object>( maps + "/tk2dUIScrollableArea.visibleAreaLength", 360f ),
			};
			for (int i = 0; i < 8; i++)
				values.Add(new KeyValuePair<string, object>(maps + "/contentContainer/MapOfMapsItemUI[" + i + "]/Transform.localPosition", new Vector3(360f * i, 0f, 0f)));
			return values.ToArray();
		}

		// The states of the heroes' animator controllers (the battle's units): an attack's clip runs the hero forward (its
		// event 3), hits (1: a melee hit, a missile or a spell's start), runs back (5) and stops (6); a spell's clip casts
		// it (2); a death's clip shows its particles (7). AnimationControllerBase.OnAnimEvent takes the events.
		static readonly AnimatorStateDescription[] animator_states = {
			attack( "Attack1", "IsStartAttack1" ), attack( "Attack2", "IsStartAttack2" ), attack( "AttackCrit", "IsStartAttackCrit" ),
			attack( "AttackHard", "IsStartAttackHard" ), cast( 0 ), cast( 1 ), cast( 2 ),
			new AnimatorStateDescription { name = "ReceiveDamage", parameter = "IsDamageHard", length = 0.5f, behaviours = new StateMachineBehaviour[] { new SMBDamage() } },
			new AnimatorStateDescription { name = "Death", parameter = "IsDeath", events = new[] { clipEvent( 0.5f, 7 ) }, behaviours = new StateMachineBehaviour[] { new SMBDeath() } },
			new AnimatorStateDescription { name = "Celebrate", parameter = "IsCelebrate", behaviours = new StateMachineBehaviour[] { new SMBCelebrate() } },
		};

		static AnimationEvent clipEvent(float time, int id)
		{
			return new AnimationEvent { time = time, functionName = "OnAnimEvent", intParameter = id };
		}

		static AnimatorStateDescription attack(string name, string parameter)
		{
			return new AnimatorStateDescription { name = name, parameter = parameter, behaviours = new StateMachineBehaviour[] { new SMBStartAttack() },
				events = new[] { clipEvent( 0.1f, 3 ), clipEvent( 0.4f, 1 ), clipEvent( 0.6f, 5 ), clipEvent( 0.9f, 6 ) } };
		}

		static AnimatorStateDescription cast(int skill)
		{
			return new AnimatorStateDescription { name = "CastSkill" + skill, parameter = "IsCastSkill" + skill, events = new[] { clipEvent( 0.4f, 2 ) },
				behaviours = new StateMachineBehaviour[] { new SMBCastSkill { skill_number = skill } } };
		}

		// The tabs of the prefabs' tab bars (SubTitle.tab_present), as many as the dialog names.
		static readonly KeyValuePair<string, int>[] prefab_tabs = {
			new KeyValuePair<string, int>( "DLGSettingLit", 5 ),
			new KeyValuePair<string, int>( "DLGTasksQuestLit", 2 ),
			new KeyValuePair<string, int>( "DLGHallOfGloryLit", 3 ),
			new KeyValuePair<string, int>( "DLGViewAnotherPerson", 4 ),
			new KeyValuePair<string, int>( "DLGTrophies", 4 ),
			new KeyValuePair<string, int>( "heroInfoCont", 4 ),
		};

		// How many items the prefabs' lists hold where the code counts on them: "PREFAB/Component.field" (a list
		// field, of objects or of values), "PART/Component" (the script's items under the part or the prefab): the
		// hero info's tabs, inventory places and rows; a team's five places, the tournament's three variants; the
		// settings' five tabs, the help's six chapters, the invictus armor's fifteen parts.
		static readonly KeyValuePair<string, int>[] prefab_lists = {
			new KeyValuePair<string, int>( "heroInfoCont/CharEditAnimator.buttons", 4 ),
			new KeyValuePair<string, int>( "heroInfoCont/CharEditAnimator.fluently_list", 4 ),
			new KeyValuePair<string, int>( "heroInfoCont/InventoryAnimatorUI.start_pos", 8 ),
			new KeyValuePair<string, int>( "heroInfoCont/AnimatorSlideShopChestUI.tween_obj", 7 ),
			new KeyValuePair<string, int>( "heroInfoCont/RuneTouchUI", 6 ),
			new KeyValuePair<string, int>( "heroInfoCont/ParamsUperBySoulUI", 6 ),
			new KeyValuePair<string, int>( "heroBrigade3dCont/HeroBrigade", 0 ),
			new KeyValuePair<string, int>( "TeamContent/AvaContentBase", 5 ),
			new KeyValuePair<string, int>( "TeamContent/AvaContentPrepareBattle", 5 ),
			new KeyValuePair<string, int>( "TeamContent/AvaContentCrusade", 5 ),
			new KeyValuePair<string, int>( "ProtectiveBrigadeUI/AvaContentPrepareBattle", 5 ),
			new KeyValuePair<string, int>( "ContentTeam0/AvaContentPrepareBattle", 5 ),
			new KeyValuePair<string, int>( "ArenaOfflinePartUI/VariantOfflineArenaUI", 3 ),
			new KeyValuePair<string, int>( "DLGSettingLit/SubTitle.content_present", 5 ),
			new KeyValuePair<string, int>( "DLGHelpChapters/BtnHelpChapterUI", 6 ),
			new KeyValuePair<string, int>( "IAParts/InvictusArmorPartUI", 15 ),
		};

		// The values that the prefabs' parts hold in their scripts' fields ("PREFAB/PATH/Component.field", PATH down to
		// the script's object): which stat each row of the souls tab raises, which potion each row of the trophies uses,
		// which hot subscription each of the bank's sells, the tasks dialog staying under an award.
		static readonly KeyValuePair<string, object>[] prefab_values = {
			new KeyValuePair<string, object>( "souls_part/ParamsUperBySoulUI[0]/ParamsUperBySoulUI.stats_type", StatsType.HEALTH ),
			new KeyValuePair<string, object>( "souls_part/ParamsUperBySoulUI[1]/ParamsUperBySoulUI.stats_type", StatsType.MANA ),
			new KeyValuePair<string, object>( "souls_part/ParamsUperBySoulUI[2]/ParamsUperBySoulUI.stats_type", StatsType.DAMAGE ),
			new KeyValuePair<string, object>( "souls_part/ParamsUperBySoulUI[3]/ParamsUperBySoulUI.stats_type", StatsType.ARMOR ),
			new KeyValuePair<string, object>( "souls_part/ParamsUperBySoulUI[4]/ParamsUperBySoulUI.stats_type", StatsType.ACCURACY ),
			new KeyValuePair<string, object>( "souls_part/ParamsUperBySoulUI[5]/ParamsUperBySoulUI.stats_type", StatsType.INITIATIVE ),
			new KeyValuePair<string, object>( "ContentPotions/PotionUseUI[0]/PotionUseUI.potion_type", PotionType.POTION_TYPE_0 ),
			new KeyValuePair<string, object>( "ContentPotions/PotionUseUI[1]/PotionUseUI.potion_type", PotionType.POTION_TYPE_1 ),
			new KeyValuePair<string, object>( "ContentPotions/PotionUseUI[2]/PotionUseUI.potion_type", PotionType.POTION_TYPE_2 ),
			new KeyValuePair<string, object>( "SubscriptionHotOffers/SubscriptionUI[0]/SubscriptionUI.subscription_id", SubscriptionId.SI_HOT_1 ),
			new KeyValuePair<string, object>( "SubscriptionHotOffers/SubscriptionUI[1]/SubscriptionUI.subscription_id", SubscriptionId.SI_HOT_2 ),
			new KeyValuePair<string, object>( "SubscriptionHotOffers/SubscriptionUI[2]/SubscriptionUI.subscription_id", SubscriptionId.SI_HOT_3 ),
			new KeyValuePair<string, object>( "SubscriptionHotOffers/SubscriptionUI[3]/SubscriptionUI.subscription_id", SubscriptionId.SI_HOT_4 ),
			// the tasks stay under the award dialog of a task (hidden, their rows would go)
			new KeyValuePair<string, object>( "DLGTasksLit/DlgTasks.hide_of_another_dlg_open", false ),
		};

		// The scripts that the prefabs' parts carry where no code asks for them (child path; script): the buttons the
		// prefab wires (prefab_messages), a list's rows' ClickScrollComponent (a row's tap, unless it scrolled, clicks it).
		static readonly KeyValuePair<string, KeyValuePair<string, Type>[]>[] prefab_components = {
			new KeyValuePair<string, KeyValuePair<string, Type>[]>( "DLGTrophies", new[] {
				new KeyValuePair<string, Type>( "ContentDlg/ContentPotions/PotionUseUI[0]", typeof( PotionUseUI ) ),
				new KeyValuePair<string, Type>( "ContentDlg/ContentPotions/PotionUseUI[1]", typeof( PotionUseUI ) ),
				new KeyValuePair<string, Type>( "ContentDlg/ContentPotions/PotionUseUI[2]", typeof( PotionUseUI ) ) } ),
			new KeyValuePair<string, KeyValuePair<string, Type>[]>( "DLGBuyOffersBasic", new[] {
				new KeyValuePair<string, Type>( "ContentDlg/Content/Tabs/SubscriptionHotOffers/SubscriptionUI[0]", typeof( SubscriptionUI ) ),
				new KeyValuePair<string, Type>( "ContentDlg/Content/Tabs/SubscriptionHotOffers/SubscriptionUI[1]", typeof( SubscriptionUI ) ),
				new KeyValuePair<string, Type>( "ContentDlg/Content/Tabs/SubscriptionHotOffers/SubscriptionUI[2]", typeof( SubscriptionUI ) ),
				new KeyValuePair<string, Type>( "ContentDlg/Content/Tabs/SubscriptionHotOffers/SubscriptionUI[3]", typeof( SubscriptionUI ) ),
				new KeyValuePair<string, Type>( "ContentDlg/Content/Tabs/SubscriptionHotOffers/SubscriptionUI[0]", typeof( tk2dUIItem ) ),
				new KeyValuePair<string, Type>( "ContentDlg/Content/Tabs/SubscriptionHotOffers/SubscriptionUI[1]", typeof( tk2dUIItem ) ),
				new KeyValuePair<string, Type>( "ContentDlg/Content/Tabs/SubscriptionHotOffers/SubscriptionUI[2]", typeof( tk2dUIItem ) ),
				new KeyValuePair<string, Type>( "ContentDlg/Content/Tabs/SubscriptionHotOffers/SubscriptionUI[3]", typeof( tk2dUIItem ) ),
				new KeyValuePair<string, Type>( "ContentDlg/Content/Tabs/BasicOffers/OfferBasicUI[0]", typeof( OfferBasicUI ) ),
				new KeyValuePair<string, Type>( "ContentDlg/Content/Tabs/BasicOffers/OfferBasicUI[1]", typeof( OfferBasicUI ) ),
				new KeyValuePair<string, Type>( "ContentDlg/Content/Tabs/BasicOffers/OfferBasicUI[2]", typeof( OfferBasicUI ) ),
				new KeyValuePair<string, Type>( "ContentDlg/Content/Tabs/BasicOffers/OfferBasicUI[3]", typeof( OfferBasicUI ) ),
				new KeyValuePair<string, Type>( "ContentDlg/Content/Tabs/BasicOffers/OfferBasicUI[4]", typeof( OfferBasicUI ) ),
				new KeyValuePair<string, Type>( "ContentDlg/Content/Tabs/BasicOffers/OfferBasicUI[0]", typeof( tk2dUIItem ) ),
				new KeyValuePair<string, Type>( "ContentDlg/Content/Tabs/BasicOffers/OfferBasicUI[1]", typeof( tk2dUIItem ) ),
				new KeyValuePair<string, Type>( "ContentDlg/Content/Tabs/BasicOffers/OfferBasicUI[2]", typeof( tk2dUIItem ) ),
				new KeyValuePair<string, Type>( "ContentDlg/Content/Tabs/BasicOffers/OfferBasicUI[3]", typeof( tk2dUIItem ) ),
				new KeyValuePair<string, Type>( "ContentDlg/Content/Tabs/BasicOffers/OfferBasicUI[4]", typeof( tk2dUIItem ) ) } ),
			new KeyValuePair<string, KeyValuePair<string, Type>[]>( "DLGSettingLit", new[] {
				new KeyValuePair<string, Type>( "SubTitle", typeof( SubTitle ) ),
				new KeyValuePair<string, Type>( "SubTitle", typeof( tk2dUIToggleButtonGroup ) ),
				new KeyValuePair<string, Type>( "SubTitle/content_present[0]/SettingGraphics", typeof( SettingGraphics ) ),
				new KeyValuePair<string, Type>( "SubTitle/content_present[1]/SettingAudio", typeof( SettingAudio ) ),
				new KeyValuePair<string, Type>( "SubTitle/content_present[1]/BtnOnOffSound", typeof( BtnOnOffSound ) ),
				new KeyValuePair<string, Type>( "SubTitle/content_present[2]/SettingMain", typeof( SettingMain ) ),
				new KeyValuePair<string, Type>( "SubTitle/content_present[2]/BtnSendAllLogsUI", typeof( BtnSendAllLogsUI ) ),
				new KeyValuePair<string, Type>( "SubTitle/content_present[3]/LangRadioGroupUI", typeof( LangRadioGroupUI ) ),
				new KeyValuePair<string, Type>( "SubTitle/content_present[3]/LangRadioGroupUI", typeof( tk2dUIToggleButtonGroup ) ),
				new KeyValuePair<string, Type>( "SubTitle/content_present[4]/SettingServerUI", typeof( SettingServerUI ) ) } ),
			new KeyValuePair<string, KeyValuePair<string, Type>[]>( "POST_INFO", new[] {
				new KeyValuePair<string, Type>( "", typeof( PostInfoUI ) ), new KeyValuePair<string, Type>( "", typeof( ClickScrollComponent ) ) } ),
			new KeyValuePair<string, KeyValuePair<string, Type>[]>( "TASK_ITEM", new[] {
				new KeyValuePair<string, Type>( "", typeof( TaskItemUI ) ), new KeyValuePair<string, Type>( "", typeof( ClickScrollComponent ) ) } ),
			new KeyValuePair<string, KeyValuePair<string, Type>[]>( "RATING_ITEM_UI", new[] {
				new KeyValuePair<string, Type>( "", typeof( RatingItemUIV2 ) ), new KeyValuePair<string, Type>( "", typeof( ClickScrollComponent ) ) } ),
			new KeyValuePair<string, KeyValuePair<string, Type>[]>( "CHEST_RUNE_ITEM", new[] {
				new KeyValuePair<string, Type>( "", typeof( RunesChestItemUI ) ), new KeyValuePair<string, Type>( "", typeof( ClickScrollComponent ) ) } ),
		};

		// The messages that the tk2d controls of the scene's parts and of the prefabs send, as the prefab wires them
		// (the control's sendMessageTarget and method name, there before its scripts wake): ( PART, CONTROL, METHOD ):
		// the control at CONTROL, its path under PART ending in the control (a button's tk2dUIItem sends on a click, a
		// tab bar's tk2dUIToggleButtonGroup on a change, a tk2dUIScrollbar on a scroll), calls METHOD of a script on
		// PART ("PREFAB/PATH", as the values' keys).
		static readonly (string part, string control, string method)[] prefab_messages = {
			( "upContButtonFastMenu", "tk2dUIItem", "onDownFastBtn" ),
			( "FastMenu", "brigade_pass_btn/tk2dUIItem", "onBrigade" ),
			( "FastMenu", "runes_pass_btn/tk2dUIItem", "onChestRunes" ),
			( "FastMenu", "tasks_pass_btn/tk2dUIItem", "onTasks" ),
			( "FastMenu", "quests_pass_btn/tk2dUIItem", "onTasksQuest" ),
			( "FastMenu", "settings_pass_btn/tk2dUIItem", "onSetting" ),
			( "FastMenu", "help_pass_btn/tk2dUIItem", "onHelp" ),
			( "MissionContUI", "ButtonScenePassingUI/tk2dUIItem", "returnToCustomScene" ),
			( "heroInfoCont/CharEditBase/SubTitle", "tk2dUIToggleButtonGroup", "onChange" ),
			( "heroInfoCont/CharEditBase/animator", "inventory_animator/inventory_cont/tk2dUIItem", "onAnimateActiveShopChest" ),
			( "DLGTrophies/SubTitle", "tk2dUIToggleButtonGroup", "onChange" ),
			( "DLGTasksQuestLit/SubTitle", "tk2dUIToggleButtonGroup", "onChange" ),
			( "DLGSettingLit/SubTitle", "tk2dUIToggleButtonGroup", "onChange" ),
			( "SettingGraphics/slider_quality_mode", "scrollbar/tk2dUIScrollbar", "OnEndScroll" ),
			( "SettingAudio", "sliderVolume/tk2dUIScrollbar", "onChanceVolume" ),
			( "SettingMain/slider_notifications_mode", "scrollbar/tk2dUIScrollbar", "OnEndScroll" ),
			( "LangRadioGroupUI", "tk2dUIToggleButtonGroup", "onChange" ),
			( "SubscriptionHotOffers/SubscriptionUI[0]", "tk2dUIItem", "onClick" ),
			( "SubscriptionHotOffers/SubscriptionUI[1]", "tk2dUIItem", "onClick" ),
			( "SubscriptionHotOffers/SubscriptionUI[2]", "tk2dUIItem", "onClick" ),
			( "SubscriptionHotOffers/SubscriptionUI[3]", "tk2dUIItem", "onClick" ),
			( "BasicOffers/OfferBasicUI[0]", "tk2dUIItem", "onClick" ),
			( "BasicOffers/OfferBasicUI[1]", "tk2dUIItem", "onClick" ),
			( "BasicOffers/OfferBasicUI[2]", "tk2dUIItem", "onClick" ),
			( "BasicOffers/OfferBasicUI[3]", "tk2dUIItem", "onClick" ),
			( "BasicOffers/OfferBasicUI[4]", "tk2dUIItem", "onClick" ),
		};

		// The other part of the prefab that a field points at ("PREFAB/PATH/Component.field" -> its path in PREFAB).
		static readonly KeyValuePair<string, string>[] prefab_links = {
			new KeyValuePair<string, string>( "heroInfoCont/CharEditBase/SubTitle/SubTitle.sendMessageTarget", "CharEditBase/animator" ),
			new KeyValuePair<string, string>( "heroInfoCont/CharEditBase/animator/CharEditAnimator.main_script", "CharEditBase" ),
		};

		// The prefabs whose script their name does not tell.
		static readonly KeyValuePair<string, Type>[] prefab_scripts = {
			new KeyValuePair<string, Type>( "DLGCallUnitLit", typeof( DlgCallHero ) ),
			new KeyValuePair<string, Type>( "DLGNewUnitLit", typeof( DlgNewHero ) ),
			new KeyValuePair<string, Type>( "DLGPortalEnterLit", typeof( DlgPortalMission ) ),
			new KeyValuePair<string, Type>( "DLGTaskEnterLit", typeof( DlgTaskMission ) ),
			new KeyValuePair<string, Type>( "DLGChangeCrusadeBrigade/ContentDlg/TeamContent", typeof( AvaContentCrusade ) ),
			new KeyValuePair<string, Type>( "DLGChangeCrusadeBrigade/ContentDlg/ReserveContent/contentContainer/reserve_acb_prefab", typeof( AvaContentCrusade ) ),
			new KeyValuePair<string, Type>( "TooltipHeroBufParams", typeof( TooltipHeroBufParamsUI ) ),
			new KeyValuePair<string, Type>( "TooltipHeroInfoLit", typeof( TooltipHeroInfoUI ) ),
			new KeyValuePair<string, Type>( "TooltipInfo", typeof( TooltipDynamicInfoUI ) ),
			new KeyValuePair<string, Type>( "TooltipMessage", typeof( TooltipMessageUI ) ),
			new KeyValuePair<string, Type>( "TooltipStaticInfo", typeof( TooltipStaticInfoUI ) ),
			new KeyValuePair<string, Type>( "RATING_ITEM_UI", typeof( RatingItemUIV2 ) ),
		};

		// The map prefabs (missions, bosses, crusade): the mark of each mission on the map (its MissionSettingUI.type),
		// in the order of the missions. A map holds MissionsMapSettingUI, the camera's BorderController and a MissionNN
		// for each mission, with a Path_NN and a Road_NN to each after the first (BaseMap reads them by name).
		static readonly KeyValuePair<string, UIMissionTypes[]>[] map_prefabs = {
			new KeyValuePair<string, UIMissionTypes[]>( "MapMission_Green", new[] { UIMissionTypes.Big, UIMissionTypes.Small,
				UIMissionTypes.Big, UIMissionTypes.Quest, UIMissionTypes.Big, UIMissionTypes.Big, UIMissionTypes.Portal } ),
			new KeyValuePair<string, UIMissionTypes[]>( "MapMission_Village", new[] { UIMissionTypes.Big, UIMissionTypes.Quest } ),
			new KeyValuePair<string, UIMissionTypes[]>( "MapBosses", marks(UIMissionTypes.PortalInMainMenu, UIMissionTypes.SmallBoss, 18) ),
			new KeyValuePair<string, UIMissionTypes[]>( "MapCrusade", marks(UIMissionTypes.PortalInMainMenu, UIMissionTypes.CrusadeMission, 20) ),
		};

		// The children of the prefabs of the marks that the map's missions spawn (the stars, the lights, the quest's
		// state signs, the portals' lights, the prize's closed and open chests), and those that a script in a prefab
		// finds by name (the hero info's AvaContentInfo: its button of potions).
		static readonly KeyValuePair<string, string[]>[] prefab_children = {
			new KeyValuePair<string, string[]>( "AvaContentInfo", new[] { "ButtonUsePotions" } ),
			new KeyValuePair<string, string[]>( "Big_Mission", new[] { "Stars/Star_1", "Stars/Star_2", "Stars/Star_3", "ActiveMissionLight", "Selected_Particle" } ),
			new KeyValuePair<string, string[]>( "Little_Mission", new[] { "ActiveMissionLight_littleMission", "Selected_Particle" } ),
			new KeyValuePair<string, string[]>( "Mission_Quest", new[] { "State/Close", "State/CanGetTask", "State/InProgress", "State/CanComplete", "State/Complete", "Selected_Particle" } ),
			new KeyValuePair<string, string[]>( "Portal_Mission", new[] { "Portal_active", "SelectedPortal_Particle" } ),
			new KeyValuePair<string, string[]>( "Boss_Mission", new[] { "ActiveMissionLight", "Selected_Particle" } ),
			new KeyValuePair<string, string[]>( "Little_Mission_Boss", new[] { "ActiveMissionLight", "Selected_Particle" } ),
			new KeyValuePair<string, string[]>( "Crusade_Mission", new[] { "ActiveMissionLight", "Selected_Particle" } ),
			new KeyValuePair<string, string[]>( "Prize_Mission", new[] { "Prize_Mission_Close", "Prize_Mission_Open", "ActiveMissionLight", "Selected_Particle" } ),
			new KeyValuePair<string, string[]>( "Portal_To_Mainmenu", new[] { "Portal_active", "SelectedPortal_Particle" } ),
		};

		// Parts of prefabs (by their path in Resources) that the code finds by name anywhere in them
		// (CommonFuncsView.getChildrenByName), of whose scripts nothing more is said.
		static readonly KeyValuePair<string, string[]>[] prefab_parts = {
			new KeyValuePair<string, string[]>( "UIPrefabs/Dialogs/Bank/DLGConfirmPayments", new[] { "ContentDlg/Glow_0", "ContentDlg/Glow_1" } ),
		};

		// The scripts that sit on a UI rectangle (RectTransform) in their prefabs.
		static readonly Type[] rect_scripts = { typeof(ChatMessageElementUI), typeof(ChatMentionedPersonElementUI) };

		public ScenePlayer(TextWriter output)
		{
			this.output = output;
		}

		// The first scene: placeholder roots the game finds by name, the cameras, the managers and the
		// scene-wide components, and Starter (on Managers, where the language dialog looks for it).
		public void BuildScene()
		{
			// what the prefabs' parts hold, before DlgManager loads the dialogs' prefabs as it wakes
			foreach (KeyValuePair<string, int> tabs in prefab_tabs)
				Resources.placeholderListCounts[tabs.Key + "/SubTitle.tab_present"] = tabs.Value;
			foreach (KeyValuePair<string, int> list in prefab_lists)
				Resources.placeholderListCounts[list.Key] = list.Value;
			foreach (KeyValuePair<string, object> value in prefab_values)
				Resources.placeholderValues[value.Key] = value.Value;
			foreach (KeyValuePair<string, string> link in prefab_links)
				Resources.placeholderLinks[link.Key] = link.Value;
			foreach ((string part, string control, string method) message in prefab_messages)
			{
				string control = message.part + "/" + message.control;
				string type = control.Substring(control.LastIndexOf('/') + 1);
				Resources.placeholderValues[control + "." + (type == "tk2dUIItem" ? "SendMessageOnClickMethodName"
					: type == "tk2dUIScrollbar" ? "SendMessageOnScrollMethodName" : "SendMessageOnChangeMethodName")] = message.method;
				int prefab_end = message.part.IndexOf('/');
				Resources.placeholderLinks[control + ".sendMessageTarget"] = prefab_end < 0 ? "" : message.part.Substring(prefab_end + 1);
			}
			foreach (KeyValuePair<string, KeyValuePair<string, Type>[]> components in prefab_components)
				Resources.placeholderComponents[components.Key] = components.Value;
			foreach (string name in new[] { "Root2D", "3D", "DialogsCont", "BlackoutCont", "FlyObjRoot" })
				new GameObject(name) { isPlaceholder = true };
			// the UI camera, and under it the one that the dialogs showing 3D over the UI turn on
			GameObject camera_2d = new GameObject("tk2dCamera") { isPlaceholder = true };
			camera_2d.AddComponent<tk2dCamera>();
			GameObject camera_upper = new GameObject("tk2dCameraUpper3D") { isPlaceholder = true };
			camera_upper.transform.SetParent(camera_2d.transform, false);
			camera_upper.AddComponent<tk2dCamera>();
			camera_upper.SetActive(false);
			GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
			camera.AddComponent<Camera>();
			// the managers that Managers fetches, and those that nothing fetches but that listen from the start
			GameObject managers = new GameObject("Managers") { isPlaceholder = true };
			managers.AddComponent<SceneManager>();
			managers.AddComponent<CameraManager>();
			managers.AddComponent<LoaderManager>();
			managers.AddComponent<DlgManager>();
			managers.AddComponent<TipManager>();
			managers.AddComponent<SpriteHelper>();
			managers.AddComponent<ParticleHelper>();
			managers.AddComponent<AudioManager>();
			managers.AddComponent<TutorialManager>();
			managers.AddComponent<HelpManager>();
			managers.AddComponent<UpdatedInfoManager>();
			managers.AddComponent<ClientEventManagerBase>();
			managers.AddComponent<NetworkErrorProcessor>();
			managers.AddComponent<Starter>();
			// the up panel is on its container from the start: it listens for the player's data; the fast menu's
			// button is in it
			SceneManager scene = Managers.scnManager();
			scene.upCont.AddComponent<UpPanelUI>();
			scene.upContButtonFastMenu.transform.SetParent(scene.upCont.transform, false);
			scene.upContButtonFastMenu.AddComponent<FastMenuBtnScr>().fast_menu_content.SetActive(false);
			// the containers that the scene keeps hidden until their location is shown (the others SceneManager hides)
			foreach (GameObject hidden in new[] { scene.bossCont, scene.bossCont3d, scene.crusadeCont, scene.crusadeCont3d, scene.tutorialCont })
				hidden.SetActive(false);
			foreach (KeyValuePair<string, object> value in sceneValues())
				Resources.placeholderValues[value.Key] = value.Value;
			foreach (KeyValuePair<string, Type> component in scene_components)
				scene.transform.Find(component.Key).gameObject.AddComponent(component.Value);
			foreach (string child in scene_children)
				scene.transform.Find(child);
			// a caption over each building of the main menu
			for (BuildingPositionControllerUI.Buildings building = BuildingPositionControllerUI.Buildings.MainMenu_Missions;
				building <= BuildingPositionControllerUI.Buildings.MainMenu_Arena; building++)
				scene.transform.Find("mainMenuCont/Caption_" + building).gameObject.AddComponent<MainMenuBuildingCaptionUI>().building_id = building;
			foreach (KeyValuePair<string, Type> script in prefab_scripts)
				Resources.placeholderScripts[script.Key] = script.Value;
			foreach (KeyValuePair<string, string[]> parts in prefab_parts)
				foreach (string part in parts.Value)
					((GameObject)Resources.Load(parts.Key)).transform.Find(part);
			foreach (KeyValuePair<string, string[]> children in prefab_children)
				Resources.placeholderChildren[children.Key] = children.Value;
			foreach (KeyValuePair<string, UIMissionTypes[]> map in map_prefabs)
				describeMap(map.Key, map.Value);
			Animator.placeholderStates.AddRange(animator_states);
			Resources.placeholderRects.UnionWith(rect_scripts);
		}

		// the first mission's mark, then count of another
		static UIMissionTypes[] marks(UIMissionTypes first, UIMissionTypes others, int count)
		{
			UIMissionTypes[] all = new UIMissionTypes[count + 1];
			for (int i = 0; i <= count; i++)
				all[i] = i == 0 ? first : others;
			return all;
		}

		static void describeMap(string name, UIMissionTypes[] missions)
		{
			List<string> children = new List<string> { "BorderController" };
			Resources.placeholderScripts[name] = typeof(MissionsMapSettingUI);
			Resources.placeholderScripts["BorderController"] = typeof(CameraBorderUI);
			for (int i = 0; i < missions.Length; i++)
			{
				string mission = "Mission__" + i.ToString("00");
				children.Add(mission);
				Resources.placeholderScripts[mission] = typeof(MissionSettingUI);
				Resources.placeholderValues[name + "/" + mission + "/MissionSettingUI.type"] = missions[i];
				if (i > 0)
				{
					children.Add("Path_" + i.ToString("00"));
					children.Add("Road_" + i.ToString("00"));
				}
			}
			Resources.placeholderChildren[name] = children.ToArray();
		}

		// Runs one command; false after quit.
		public bool Run(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				return true;
			string[] parts = line.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
			string argument = parts.Length > 1 ? parts[1] : null;
			output.WriteLine("> " + line);
			switch (parts[0])
			{
				case "click":
					tk2dUIItem item = component<tk2dUIItem>(argument);
					if (item != null)
						item.SimulateClick();
					break;
				case "tap":
				case "drag":
					GameObject touched = Find(argument);
					if (touched == null)
						output.WriteLine("no active object at " + argument);
					else if (parts[0] == "tap")
						touch(touched, null);
					else
					{
						string[] to = parts.Length > 2 ? parts[2].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
						if (to.Length == 2)
							touch(touched, new Vector2(float.Parse(to[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(to[1], System.Globalization.CultureInfo.InvariantCulture)));
					}
					break;
				case "touch":
					Vector3 position = new Vector3(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture),
						float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture), 0f);
					Input.SetTouches(new Touch { position = position, phase = TouchPhase.Began });
					EngineLoop.Step(FRAME_TIME);
					Input.SetTouches();
					EngineLoop.Step(FRAME_TIME);
					break;
				case "scroll":
					tk2dUIScrollbar scrollbar = component<tk2dUIScrollbar>(argument);
					if (scrollbar != null && parts.Length > 2)
						scrollbar.Value = float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture);
					break;
				case "type":
					tk2dUITextInput input = component<tk2dUITextInput>(argument);
					if (input != null)
					{
						input.SetFocus(true);
						input.Text = parts.Length > 2 ? parts[2] : "";
						input.SetFocus(false);
					}
					break;
				case "focus":
					EngineLoop.SendApplicationFocus(argument == "true");
					EngineLoop.SendApplicationPause(argument != "true");
					break;
				case "inspect":
					inspect(editorObject(argument), parts.Length > 2 ? parts[2] : "");
					break;
				case "press":
					GameObject pressed = editorObject(argument);
					if (pressed == null || parts.Length < 3)
						output.WriteLine("no object at " + argument);
					else
						pressed.SendMessage(parts[2], SendMessageOptions.RequireReceiver);
					break;
				case "step":
					Step(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
					break;
				case "tree":
					output.Write(Tree(argument));
					break;
				case "quit":
					return false;
				default:
					output.WriteLine("unknown command: " + parts[0]);
					break;
			}
			return !Application.isQuitting;
		}

		const float DRAG_SECONDS = 0.5f;

		// A finger on the 3D object, at its point on the screen, as Unity sends it: OnMouseDown; with a drag, the
		// finger moves over the frames to the screen point `to`; lifted: OnMouseUpAsButton (still on the object)
		// and OnMouseUp.
		void touch(GameObject touched, Vector2? to)
		{
			Camera camera = Camera.main;
			Vector3 on_screen = camera == null ? Vector3.zero : camera.WorldToScreenPoint(touched.transform.position);
			Vector2 from = new Vector2(on_screen.x, on_screen.y);
			Input.SetTouches(new Touch { fingerId = 0, position = from, phase = TouchPhase.Began });
			touched.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			if (to != null)
			{
				int frames = (int)(DRAG_SECONDS / FRAME_TIME);
				for (int frame = 1; frame <= frames; frame++)
				{
					Input.SetTouches(new Touch { fingerId = 0, position = Vector2.Lerp(from, to.Value, (float)frame / frames), phase = TouchPhase.Moved });
					Step(FRAME_TIME);
				}
			}
			Input.SetTouches();
			if (to == null)
				touched.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
			touched.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
		}

		// Frames of FRAME_TIME for that many seconds, no faster than the clock.
		public void Step(float seconds)
		{
			Stopwatch clock = Stopwatch.StartNew();
			for (int frame = 1; frame * FRAME_TIME <= seconds + 1e-4f && !Application.isQuitting; frame++)
			{
				EngineLoop.Step(FRAME_TIME);
				int ahead = (int)(frame * FRAME_TIME * 1000 - clock.ElapsedMilliseconds);
				if (ahead > 0)
					Thread.Sleep(ahead);
			}
		}

		public void Quit()
		{
			EngineLoop.SendApplicationQuit();
		}

		// The active object at PATH, or null. A part NAME@N of the path is the N-th (from 0) active one of the
		// children named NAME (a list's items, copies of one prefab).
		public static GameObject Find(string path)
		{
			if (string.IsNullOrEmpty(path))
				return null;
			if (path.IndexOf('@') < 0)
				return GameObject.Find("/" + path.Trim('/'));
			Transform found = null;
			foreach (string part in path.Trim('/').Split('/'))
			{
				int at = part.LastIndexOf('@');
				string name = at < 0 ? part : part.Substring(0, at);
				int skip = at < 0 ? 0 : int.Parse(part.Substring(at + 1));
				Transform next = null;
				foreach (Transform t in found == null ? rootTransforms() : children(found))
					if (t.name == name && t.gameObject.activeInHierarchy && skip-- == 0)
					{
						next = t;
						break;
					}
				if (next == null)
					return null;
				found = next;
			}
			return found.gameObject;
		}

		static IEnumerable<Transform> rootTransforms()
		{
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
				if (t.parent == null)
					yield return t;
		}

		static IEnumerable<Transform> children(Transform parent)
		{
			foreach (Transform child in parent)
				yield return child;
		}

		// The object at PATH; under a placeholder root, made when missing (an object the editor's scene holds).
		static GameObject editorObject(string path)
		{
			GameObject go = Find(path);
			string[] names = (path ?? "").Trim('/').Split(new[] { '/' }, 2);
			GameObject root = go == null && names.Length == 2 ? Find(names[0]) : null;
			return go ?? (root != null && root.isPlaceholder ? root.transform.Find(names[1]).gameObject : null);
		}

		// SCRIPT.FIELD [VALUE]: sets the field (a number, an enum's name, a text) and prints it.
		void inspect(GameObject go, string field_and_value)
		{
			string[] words = field_and_value.Split(new[] { ' ' }, 2);
			string[] names = words[0].Split('.');
			Type type = null;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				type = type ?? assembly.GetType(names[0]);
			FieldInfo field = names.Length == 2 && type != null ? type.GetField(names[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
			if (go == null || field == null || !typeof(Component).IsAssignableFrom(type))
			{
				output.WriteLine("no field " + words[0] + " to inspect");
				return;
			}
			Component script = Array.Find(go.GetComponents<Component>(), c => type.IsInstanceOfType(c)) ?? (go.isPlaceholder ? go.AddComponent(type) : null);
			if (script == null)
			{
				output.WriteLine("no " + names[0] + " at " + go.name);
				return;
			}
			if (words.Length > 1)
				field.SetValue(script, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, words[1])
					: Convert.ChangeType(words[1], field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
			output.WriteLine(words[0] + " = " + field.GetValue(script));
		}

		T component<T>(string path) where T : Component
		{
			GameObject go = Find(path);
			T found = go == null ? null : existing<T>(go);
			if (found == null)
				output.WriteLine("no active " + typeof(T).Name + " at " + path);
			return found;
		}

		// The component the object has (GetComponent would add it to a placeholder).
		static T existing<T>(GameObject go) where T : Component
		{
			T[] found = go.GetComponents<T>();
			return found.Length > 0 ? found[0] : null;
		}

		// The active objects under PATH (every root when null), one a line, indented by depth: the name, the
		// text of its tk2dTextMesh or tk2dUITextInput, and [click] for a tk2dUIItem.
		public static string Tree(string path)
		{
			StringBuilder text = new StringBuilder();
			if (path == null)
			{
				foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
					if (t.parent == null)
						tree(t, 0, text);
			}
			else
			{
				GameObject go = Find(path);
				if (go != null)
					tree(go.transform, 0, text);
			}
			return text.ToString();
		}

		static void tree(Transform t, int depth, StringBuilder text)
		{
			if (!t.gameObject.activeSelf)
				return;
			text.Append(' ', depth * 2).Append(t.name);
			tk2dTextMesh mesh = existing<tk2dTextMesh>(t.gameObject);
			if (mesh != null && !string.IsNullOrEmpty(mesh.text))
				text.Append(" \"").Append(mesh.text.Replace("\n", "\\n")).Append('"');
			tk2dUITextInput input = existing<tk2dUITextInput>(t.gameObject);
			if (input != null)
				text.Append(" [input \"").Append(input.Text).Append("\"]");
			if (existing<tk2dUIItem>(t.gameObject) != null)
				text.Append(" [click]");
			text.Append('\n');
			foreach (Transform child in t)
				tree(child, depth + 1, text);
		}
	}
}
