using UnityEngine;

/// <summary>
/// In-app gold packs bought through the store. Lives on "Metrica" and is kept over scene loads; a
/// completed purchase adds its gold to "Gold" and refreshes the shop, a failed one changes nothing.
/// </summary>
public class UnityIAPDemo : MonoBehaviour
{
	public MenuScript mScript;
	public PlayerInterface pScript;
	public InGameShop InGameShop;

	private string[] ids = { "50golds", "101golds", "220golds", "625golds", "1500golds", "3500golds" };
	private int[] golds = { 50, 101, 220, 625, 1500, 3500 };
	private string[] prices = { "$0.50", "$1.01", "$2.20", "$6.25", "$15.00", "$35.00" };

	void Awake()
	{
		if (FindObjectsOfType<UnityIAPDemo>().Length > 1)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(this);
		Store.Product[] products = new Store.Product[ids.Length];
		for (int i = 0; i < ids.Length; i++)
			products[i] = new Store.Product { id = ids[i], localizedPriceString = prices[i] };
		Store.Initialize(products);
	}

	public Store.Product GetInfo(string id)
	{
		return Store.GetProduct(id);
	}

	public void InitiatePurchase(string id)
	{
		if (!Store.Purchase(id))
		{
			Debug.Log("Purchase failed " + id);
			return;
		}
		PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 10) + golds[System.Array.IndexOf(ids, id)]);
		InGameShop.UpdateGold();
	}
}
