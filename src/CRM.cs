/*
 * Holds one product promotion entry from server JSON: a product id, two image URLs, a purchase
 * step and showDelayTerm. Init and Update do the same work. Each fills the fields from JSON, or
 * resets productId to -1 and showDelayTerm to 1 when given null. GetCRMData resolves productId
 * against ProductTable and returns the data only when a matching product exists.
 */
using UnityEngine;

public class CRM : Entity
{
    public class CRMData
    {
        public int productId;
        public string imgUrl;
        public string imgUrlEng;

        public ProductData productData = null;
    }

    public int purchaseStep = 0;
    private CRMData crmData = new CRMData();

    /// <summary>
    /// The value 48 remains only when the object is built without data; Init and Update replace it.
    /// </summary>
    public long showDelayTerm = 48;

    public CRM(JSONObject data = null) : base(null)
    {
        if (data != null)
        {
            Init(data);
        }
    

    }

    public override void Init(JSONObject data)
    {
        if (data != null)
        {
            crmData.productId = data.GetInt("productId", -1);
            crmData.imgUrl = data.GetString("imgUrl", string.Empty);
            crmData.imgUrlEng = data.GetString("imgUrlEng", string.Empty);
            this.purchaseStep = data.GetInt("purchaseStep", 0);
            // No default is passed here, so a missing key gives whatever GetLong returns on its
            // own.
            this.showDelayTerm = data.GetLong("showDelayTerm");
        }
        else
        {
            crmData.productId = -1;
            crmData.imgUrl = string.Empty;
            crmData.imgUrlEng = string.Empty;
            this.purchaseStep = 0;
            this.showDelayTerm = 1;
        }
    }

    public override void Update(JSONObject data)
    {
        if (data != null)
        {
            crmData.productId = data.GetInt("productId", -1);
            crmData.imgUrl = data.GetString("imgUrl", string.Empty);
            crmData.imgUrlEng = data.GetString("imgUrlEng", string.Empty);
            this.purchaseStep = data.GetInt("purchaseStep", 0);
            this.showDelayTerm = data.GetLong("showDelayTerm");
        }
        else
        {
            crmData.productId = -1;
            crmData.imgUrl = string.Empty;
            crmData.imgUrlEng = string.Empty;
            this.purchaseStep = 0;
            this.showDelayTerm = 1;
        }
    }

    public CRMData GetCRMData()
    {
        // A productId of -1 marks the absence of a product.
        if (crmData != null && crmData.productId != -1)
        {
            int productCount = ProductTable.itemDataList.Count;
            // productData is cleared before the search so that a match from an earlier call does
            // not survive once the product is no longer listed; the search stops at the first
            // product whose id matches.
            crmData.productData = null;

            for (int i = 0; i < productCount; ++i)
            {
                if (crmData.productId == ProductTable.itemDataList[i].id)
                {
                    crmData.productData = ProductTable.itemDataList[i];
                    break;
                }
            }

            if (crmData.productData == null)
            {
                return null;
            }
            else
            {
                return crmData;
            }
        }
        else
        {
            return null;
        }
    }
}
