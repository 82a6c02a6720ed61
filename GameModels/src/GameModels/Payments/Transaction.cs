using System;

namespace GameModels.Payments
{
    /// <summary>
    /// Payment record keyed by its order id.
    /// </summary>
    public class Transaction
    {
        /// <summary>
        /// inilitize form server
        /// </summary>
        public Transaction(long fbOrderId)
        {
            FbOrderId = fbOrderId;
            // Creation time is always stamped in UTC at construction, never taken from the caller.
            Created = DateTime.UtcNow;
        }

        public Guid Id { get; private set; }

        /// <summary>
        /// Id fo fb transaction
        /// </summary>
        public long FbOrderId { get; private set; }

        public ulong BuyerId;
        public ulong ReceiverId;
        public string OrderInfo;
        public PurchaseType PurchaseType;
        public string PurchaseData;
        /// <summary>
        /// TransactionStatus - finished / declined / disputed
        /// </summary>
        public string Status;
        /// <summary>
        /// Set alongside Status to describe why a transaction did not finish.
        /// </summary>
        public string ErrorDesc;
        public ulong Price;
        public DateTime Created;
    }
}
