/*
 * An asset that holds the Subscription array, searched by uid through MerchantArray's Get.
 */
using UnityEngine;
using Acme.Merchant;

namespace Acme.Market
{
    [CreateAssetMenu(menuName = "Acme/Market/Subscriptions Data Base", fileName = "SubscriptionsDataBase")]
    public class SubscriptionsDataBase : MerchantArray<Subscription>
    {

    }
}
