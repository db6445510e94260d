/// <summary>
/// Stored as a byte, so every id must fit 0 to 255. LOC_HIDDEN takes the top value and areas use
/// blocks of ten.
/// </summary>
public enum SceneLocationId : byte
{
    LOC_DEFAULT = 0,        //0
    LOC_MAINMENU = 1,       //1
    LOC_BRIGADE = 10,       //10 "mainUI"
    LOC_HERO_INFO = 11,     //11 "mainUI"
    LOC_CHEST = 20,         //20 "mainUI"
    LOC_WORKSHOP = 21,      //21 "mainUI"
    LOC_MAINMAP = 30,       //30 "mainUI"
    LOC_MISSIONS = 31,      //31 "mainUI" "mainMap"
    LOC_BOSS = 32,          //32 "mainUI"
	LOC_CRUSADE= 33,        //33 "mainUI"
	
	LOC_GUILDS = 40,        //40 "mainUI"
	
    LOC_BUY_UNIT = 99,     //99 "mainUI"
    LOC_BATTLE = 100,       //100 "battle_scene"
    LOC_ARENA_BASE= 200,    //200 "arena"
    LOC_ARENA_OFFLINE= 201, //201 "arena"
    LOC_ARENA_1X1= 202,     //202 "arena"
    LOC_HIDDEN = 255,
}
