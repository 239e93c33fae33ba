/*
 * Provides the same uid lookups as MerchantArray, but keeps the entries in a serialized List
 * instead of an array. Products builds on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Acme.Merchant
{
	public class MerchantList <T> : ScriptableObject where T : IUnique
    {
        [SerializeField] protected List<T> _list;

        public T Get(string uid)
		{
			return _list.Find(x => x.Uid.Equals(uid));
		}

		public int IndexOf(string uid)
		{
			// Returns -1 when no element has the uid.
			return _list.IndexOf(Get(uid));
		}

		public string[] Uids { get { return _list.Select(purchase => purchase.Uid).ToArray(); } }
		public List<T> All { get { return _list; } }

        public void SetValues(List<T> list)
        {
            _list = list;
        }
    }
}
