// Names that these files use with no using of their namespace:
// GameAccount, GameServer (UCSDK, TaiwanSDK, ThailandLineSDK, IPaySDK), LitJson's JsonData/JsonMapper (YingYongBaoMessageReceiver).
global using GameAccount = Assets.GameLogic.GameModules.GameOnlineModule.GameAccount;
global using GameServer = Assets.GameLogic.GameModules.GameOnlineModule.GameServer;
global using LitJson;
