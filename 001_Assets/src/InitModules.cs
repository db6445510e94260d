// модули игры, которые слушают события серверов и должны начать это до подключения к серверам
public static class InitModules
{

	public static void initAllModules()
	{
		Dbg.log( "InitModules.initAllModules()", true );

		Energy.initEnergyConstants();

		ConnectModel.initListeners();
		ErrorsModel.initListeners();
		MainModel.initListeners();
		UnitsModel.initListeners();
		ShopModel.initListeners();
		SoulModel.initListeners();
		WorkshopModel.initListeners();
		BankModel.initListeners();
		PaymentModel.initListeners();
		MissionModel.initListeners();
		AwardsModel.initListeners();
		ArenaModel.initListeners();
		CrusadeModel.initListeners();
		ChestPrizeModel.initListeners();
		ChatModel.initListeners();
		TopModel.initListeners();
		PrizeForTopModel.initListeners();
		SystemMessagesModel.initListeners();
		InvictusArmorModel.initListeners();

		BattleModel.initListeners();
		BossesModel.initListeners();
		InventoryModel.initListeners();
		DailyQuestModel.initListeners();
	} // end initAllModules()

} // end class InitModules
