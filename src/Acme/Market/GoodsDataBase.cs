/*
 * An asset that holds the Goods array, looked up by uid through MerchantArray.
 */
using UnityEngine;

namespace Acme.Market
{
    [CreateAssetMenu(menuName = "Acme/Market/Goods Data Base", fileName = "GoodsDataBase")]
    public class GoodsDataBase : Merchant.MerchantArray<Goods>
    {
    }
}
