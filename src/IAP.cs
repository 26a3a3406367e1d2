/*
 * Sends a purchase order for a product by the route of the active channel SDK: the SDK's name
 * picks one of the VIP manager's order calls or the Taiwan Google Play purchase. Any other name
 * sends the common order, tagged with the current account's nType cast to CProto.CONSTANT.
 */
using Assets.Core;
using Assets.Core.PAL;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.VIPModule;
using UnityEngine;

/// <summary>In-app purchase: asks the order of a chosen product the way the active channel pays.</summary>
public class IAP : MonoBehaviour
{
    public static IAP Instance;

    void Awake()
    {
        Instance = this;
    }

    public static void DRAVEVAN_GooglePlay_BuyProduct(string productID)
    {
        VIPManager vip = Module<VIPManager>.Instance;
        // The name must match exactly; an unlisted or null name falls to default, which needs a
        // current account.
        switch (PlatformAbstractLayer.Instance.SDK.GetSDKName())
        {
            case "nd91":
                vip.SendOrder(productID);
                break;
            case "pp":
                vip.SendPPOrder(productID);
                break;
            case "iapppay":
                vip.SendIAppPayOrder(productID);
                break;
            case "melvero":
                vip.SendMelveRoOrder(productID);
                break;
            case "taiwan":
                TaiwanInterface.GooglePlayBuy(productID);
                break;
            default:
                vip.SendCommonOrder(productID, (CProto.CONSTANT)Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount.nType);
                break;
        }
    }
}
