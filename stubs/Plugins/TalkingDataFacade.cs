// Stand-in for the TalkingData analytics SDK: events are logged, nothing is sent.
using UnityEngine;

public class TalkingDataFacade
{
    public static readonly TalkingDataFacade Inst = new TalkingDataFacade();
    public void Uninit() { Debug.Log("TalkingData Uninit"); }
    public const string FRESH_FIRST_MAINCITY = "fresh_first_maincity";
    public void OnEventFlowBegin(string flow) { Debug.Log("TalkingData OnEventFlowBegin " + flow); }
    public void OnEventFlowEnd(string flow) { Debug.Log("TalkingData OnEventFlowEnd " + flow); }
    public void OnPurchase(string item, int count, int price) { Debug.Log("TalkingData OnPurchase " + item + " " + count + " " + price); }
    public void OnReward(string reason, int amount) { Debug.Log("TalkingData OnReward " + reason + " " + amount); }
    public void OnChargeRequest(string orderId, string iapId, double amount, string currency, double virtualAmount, string payType) { Debug.Log("TalkingData OnChargeRequest " + orderId + " " + iapId + " " + amount + " " + currency + " " + virtualAmount + " " + payType); }
    public void OnChargeSuccess(string orderId) { Debug.Log("TalkingData OnChargeSuccess " + orderId); }
}
