/*
 * The base asset for uid-keyed catalogs stored as a serialized array.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Acme.Merchant
{
	public class MerchantArray <T> : ScriptableObject where T : IUnique
    {
        [SerializeField] protected T[] _list;

        /// <summary>
        /// Searches linearly. The first element with an equal Uid wins, and default(T) is returned
        /// when none matches.
        /// </summary>
        public T Get(string uid)
		{
			return Array.Find(_list, x => x.Uid.Equals(uid));
		}

		public int IndexOf(string uid)
		{
			return Array.IndexOf(_list, Get(uid));
		}

		/// <summary>
		/// Builds a new array on each read, while All returns the stored array itself.
		/// </summary>
		public string[] Uids { get { return _list.Select(purchase => purchase.Uid).ToArray(); } }
		public T[] All { get { return _list; } }

        public void SetValues(T[] list)
        {
            _list = list;
        }
    }
}
