/*
 * Holds one serialized uid string and exposes it read-only.
 */
using UnityEngine;


namespace Acme.Merchant
{
    [System.Serializable]
    public class PurchaseUid
    {
        [SerializeField] private string _uid;
		public string Uid { get { return _uid; } }
    }
}
