// Names that files of the first commit use with no using of their namespace (the Unity project had them in reach):
// GameAccount, GameServer (UCSDK, TaiwanSDK, ThailandLineSDK, IPaySDK), LitJson's JsonData/JsonMapper (YingYongBaoMessageReceiver).
global using GameAccount = Assets.GameLogic.GameModules.GameOnlineModule.GameAccount;
global using GameServer = Assets.GameLogic.GameModules.GameOnlineModule.GameServer;
global using LitJson;
