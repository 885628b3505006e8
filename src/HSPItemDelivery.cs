/*
 * Starts item delivery and confirms finished deliveries through numbered purchase operations of
 * HspNativeBridge, with delivered items described by HSPItemInfo records.
 */
using System.Collections.Generic;

public class HSPItemDelivery {

    /// <summary>
    /// Returns at once. The outcome arrives later through OnRequestItemDelivery, together with a
    /// transaction id, the item list and a receipt.
    /// </summary>
    public static void RequestItemDelivery(HSPRequestItemDeliveryCB callback)
    {
        NE.Hsp.HspNativeBridge.PurchaseCall(6, callback);
    }

    /// <summary>
    /// Synchronous: the bool comes straight back from the bridge for the given transaction id and
    /// item sequence numbers.
    /// </summary>
    public static bool FinishItemDelivery(long transactionId, List<long> itemSeqList)
    {
        return NE.Hsp.HspNativeBridge.PurchaseGet<bool>(3, transactionId, itemSeqList);
    }

    public interface HSPRequestItemDeliveryCB {
        void OnRequestItemDelivery(HSPResult result, long transactionId, List<HSPItemInfo> itemInfoList, string receipt);
    }

    /// <summary>
    /// Fields are set only by the constructor and read only through getters, so an instance does
    /// not change after it is created.
    /// </summary>
    public class HSPItemInfo {
        private string _itemId;
        private long _itemSeq;
        private int _quantity;
        private string _storeId;
        private long _sentMemberNo;

        public HSPItemInfo(string itemId, long itemSeq,  int quantity, string storeId, long sentMemberNo) {
            _itemId = itemId;
            _itemSeq = itemSeq;
            _quantity = quantity;
            _storeId = storeId;
            _sentMemberNo = sentMemberNo;
        }

        public string GetItemId() {
            return _itemId;
        }

        public long GetItemSequence() {
            return _itemSeq;
        }

        public int GetQuantity() {
            return _quantity;
        }

        public string GetStoreId() {
            return _storeId;
        }

        public long GetSentMemberNo() {
            return _sentMemberNo;
        }
    }
}
