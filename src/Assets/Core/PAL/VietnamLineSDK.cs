/*
 * Two plain data holders: one keeps a signed-in user's name, id, tokens and guest flag, and the
 * other keeps one purchase request's fields and can format them as a single line of text.
 */
using UnityEngine;

namespace Assets.Core.PAL
{
    /// <summary>
    /// 内部使用的用户信息结构
    /// </summary>
    public class VietnamLANVANIAUserInfo
    {
        public string name_;
        public string id_;
        public string accessToken_;
        public bool isGuestAccount_;
        public string gameAccessTicket_;
    };

    /// <summary>
    /// 用于表示计费的请求是成功还是失败
    /// </summary>
    public class VietnamLANVANIAPayInfo
    {
        public string transactionId_;
        public string itemId_;
        public string amount_;
        public string paymentMethod_;   //支付方式
        public string purchaseData_;  //如果请求成功的话，这里存放计费字符串

        /// <summary>
        /// Joins every field after its label into one space-separated line; a null field shows as
        /// nothing, because string concatenation treats null as empty.
        /// </summary>
        public override string ToString()
        {
            return "transactionId_:" + transactionId_ + " itemId_:" + itemId_ + " amount_:" + amount_ + " paymentMethod_" + paymentMethod_ + " purchaseData_:" + purchaseData_;
        }
    }
}
