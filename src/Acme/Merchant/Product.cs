/*
 * A product known only by its uid. Inventory counts and triggers match on the uid, not on the
 * instance.
 */
using UnityEngine;

namespace Acme.Merchant
{
    [System.Serializable]
    public class Product : IUnique
    {
        [SerializeField] private string _uid;
		public Product() { }
		public Product(string uid){ _uid = uid; }
		public string        Uid    { get { return _uid; } }
    }
}
