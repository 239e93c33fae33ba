/*
 * The Products asset also serves as IGet<Product> and forwards the interface's Get to the
 * inherited list search.
 */
using UnityEngine;

namespace Acme.Merchant
{
	[CreateAssetMenu(menuName = "Acme/Merchant/Products Data Base", fileName = "ProductsDataBase")]
    public class Products : MerchantList<Product>, IGet<Product>
    {
		Product IGet<Product>.Get(string uid)
		{
			return Get(uid);
		}
	}
}
