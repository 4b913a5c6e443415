// Stands in for the app store's billing service that in-app purchases go through. It is not
// rebuilt: it answers unpaid, so every purchase fails unless a test sets Approve.
using System.Collections.Generic;

public static class Store
{
	public class Product
	{
		public string id;
		public string localizedPriceString;
	}

	public static bool Approve;
	static Dictionary<string, Product> products = new Dictionary<string, Product>();

	public static void Initialize(Product[] list)
	{
		foreach (Product p in list)
			products[p.id] = p;
	}

	public static Product GetProduct(string id)
	{
		return products[id];
	}

	public static bool Purchase(string id)
	{
		return Approve;
	}
}
