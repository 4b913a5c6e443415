/*
 * Runs an in-game shop that spends gold, saved in PlayerPrefs under "Gold", on random loot cases,
 * and opens a real-money panel when gold runs short. OnEnable copies icon objects from the
 * PlayerController and fills the key tables, so it must have run before any case is opened. Each
 * Buy method checks its entry in costs, deducts it, then calls an Open*Case method. That method
 * adds random amounts to pc.PlayerObjects (and, for tools and clothes, to pc.EquipmentForSave and
 * pc.Equipment) and lays out one tile per granted item; CloseCase clears those tiles. A
 * rewarded-video button grants 5 gold and then stays hidden for five seconds, tracked by cd and
 * timer in Update.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class InGameShop : MonoBehaviour
{
    public GameObject InGamePanel;
    public GameObject RealPanel;
    /// <summary>
    /// Product IDs passed to IAP; their order matches the prices Text array and the Buy*Gold
    /// methods, which index it 0 to 5.
    /// </summary>
    private string[] names = { "50golds", "101golds", "220golds", "625golds", "1500golds", "3500golds" };
    public Text CurrentMoney;

    public GameObject PanelCase;
    public GameObject ItemTemplate;
    public PlayerController pc;
    public UnityIAPDemo IAP;
    public Text[] prices;
    /// <summary>
    /// True while the free-gold button is on cooldown; timer counts the seconds of that cooldown in
    /// Update.
    /// </summary>
    private bool cd;
    /// <summary>
    /// Cached gold balance, reread from PlayerPrefs (default 10) whenever the panel opens or gold
    /// is granted.
    /// </summary>
    private int money;
    /// <summary>
    /// Gold price per case: index 0 resources, 1 tools and clothes, 2 food, 3 interior.
    /// </summary>
    public int[] costs;
    public GameObject FreeGoldButton;

    private float timer;

    /// <summary>
    /// These three arrays are filled in OnEnable; until then every entry is null.
    /// </summary>
    string[] ResoursesKeys = new string[18];
    string[] InstrumentKeys = new string[9];
    string[] FoodKeys = new string[12];
    /// <summary>
    /// Each of these 25 keys can be granted at most once per interior case.
    /// </summary>
    string[] InteriorKeys = new string[] { "StoneFoundation",
 "StoneStairs",
 "StoneWall",
 "StoneWallWindow",
 "StoneWallDoor",
 "StoneRoof",
 "HalfStoneWall",
 "StoneFence",
 "Bed",
 "Case",
 "Wardrobe",
 "Table",
 "Chair",
 "HouseTorch",
 "Candle",
"WoodWall",
 "WoodWallDoor",
 "WoodWallWindow",
 "Foundation",
 "Roof",
 "Door",
 "WoodFloor",
 "WoodStairs",
 "HalfWoodWall",
 "Fence"};
    string[] ClothesKeys = new string[] { "LeatherCoat", "LeatherHelmet", "LeatherPants", "LeatherShoes",
              "BoneHelmet", "BoneCoat", "BonePants", "BoneShoes",
              "IronHelmet", "IronCoat", "IronPants", "IronShoes", };

    /// <summary>
    /// icons keeps only icons with a body-part tag and is searched for tools and clothes; allIcons
    /// keeps every icon and supplies the tile sprites.
    /// </summary>
    List<GameObject> icons = new List<GameObject>();
    List<GameObject> allIcons = new List<GameObject>();
    /// <summary>
    /// Both lists are appended to on each enable and never cleared, so List.Find keeps returning
    /// the first match added.
    /// </summary>
    private void OnEnable()
    {
        money = PlayerPrefs.GetInt("Gold", 10);
        CurrentMoney.text = money.ToString();
        foreach (GameObject item in pc.Icons)
        {
            allIcons.Add(item);
            if (item.tag == "Head" || item.tag == "Body" || item.tag == "HihgtLeg" || item.tag == "HightLeg" || item.tag == "BottomLeg" || item.tag == "BotomLeg" || item.tag == "BothArms" || item.tag == "RightArm" || item.tag == "LeftArm")
            {
                // Misspelled tag variants are rewritten on the icon itself to HightLeg and
                // BottomLeg, so later tag checks see one spelling per slot.
                if (item.tag == "HihgtLeg")
                {
                    item.tag = "HightLeg";
                }
                if (item.tag == "BotomLeg")
                {
                    item.tag = "BottomLeg";
                }
                icons.Add(item);
            }

        }
        ResoursesKeys[0] = "Wood";
        ResoursesKeys[1] = "Stone";
        ResoursesKeys[2] = "Leaf";
        ResoursesKeys[3] = "Stick";
        ResoursesKeys[4] = "Bone";
        ResoursesKeys[5] = "Wool";
        ResoursesKeys[6] = "Skin";
        ResoursesKeys[7] = "Sand";
        ResoursesKeys[8] = "Fat";
        ResoursesKeys[9] = "Plank";
        ResoursesKeys[10] = "Rock";
        ResoursesKeys[11] = "Rope";
        ResoursesKeys[12] = "Thread";
        ResoursesKeys[13] = "Leather";
        ResoursesKeys[14] = "BonePlate";
        ResoursesKeys[15] = "Iron";
        ResoursesKeys[16] = "IronIngot";
        ResoursesKeys[17] = "Fastening";


        InstrumentKeys[0] = "StoneAxe";
        InstrumentKeys[1] = "StoneKirk";
        InstrumentKeys[2] = "StoneKnife";
        InstrumentKeys[3] = "StonePike";
        InstrumentKeys[4] = "BoneAxe";
        InstrumentKeys[5] = "BoneClub";
        InstrumentKeys[6] = "BoneKnife";
        InstrumentKeys[7] = "BonePike";
        InstrumentKeys[8] = "Torch";

        FoodKeys[0] = "Banana";
        FoodKeys[1] = "Meat";
        FoodKeys[2] = "Berries";
        FoodKeys[3] = "FiredMeat";
        FoodKeys[4] = "MeatSouce";
        FoodKeys[5] = "Soup";
        FoodKeys[6] = "Bread";
        FoodKeys[7] = "MeatPie";
        FoodKeys[8] = "BerriePie";
        FoodKeys[9] = "Sobremessa";
        FoodKeys[10] = "BerrieDrink";
        FoodKeys[11] = "Smoozi";

    }
    /// <summary>
    /// The first time the real-money panel opens, IAP is looked up on the object named Metrica, and
    /// the shop registers itself there. Each prices entry then shows the localized price for the
    /// matching names entry.
    /// </summary>
    public void OpenReal()
    {
        RealPanel.SetActive(true);
        if (IAP == null)
        {
            if (GameObject.Find("Metrica"))
            {
                IAP = GameObject.Find("Metrica").GetComponent<UnityIAPDemo>();
                IAP.InGameShop = this;
            }
        }
        for (int i = 0; i < names.Length; i++)
        {
            prices[i].text = IAP.GetInfo(names[i]).localizedPriceString;
        }
    }
    public void GetFreeGold()
    {
        // The rewarded-video call is evaluated before cd, so it runs even during cooldown; gold is
        // granted only when it returns true and cd is false.
        if (MyAppodeal.showRewardedVideo() && !cd)
        {
            cd = true;
            FreeGoldButton.SetActive(false);
            timer = 0;
            // Rereads the saved balance before adding 5, so gold saved elsewhere since the panel
            // opened is kept; for example, 12 saved becomes 17.
            money = PlayerPrefs.GetInt("Gold", 10);
            money = money + 5;
            PlayerPrefs.SetInt("Gold", money);
            CurrentMoney.text = money.ToString();
        }
    }
    public void UpdateGold()
    {
        money = PlayerPrefs.GetInt("Gold", 10);
        CurrentMoney.text = money.ToString();
    }
    /// <summary>
    /// After a grant, timer sums deltaTime until it reaches 5 seconds; then cd clears and the
    /// button reappears.
    /// </summary>
    private void Update()
    {
        if (cd)
        {
            if (timer < 5)
            {
                timer += Time.deltaTime;
            }
            else
            {
                cd = false;
                FreeGoldButton.SetActive(true);
                timer = 0;
            }
        }
    }
    /// <summary>
    /// Resets the cooldown and refreshes the balance display, then sets DontRotate on the player's
    /// FirstPersonController; CloseInGame clears it again.
    /// </summary>
    public void OpenInGame()
    {
        cd = false;
        FreeGoldButton.SetActive(true);
        timer = 0;
        money = PlayerPrefs.GetInt("Gold", 10);
        CurrentMoney.text = money.ToString();
        pc.transform.GetComponent<FirstPersonController>().DontRotate = true;
        InGamePanel.SetActive(true);
    }
    public void CloseInGame()
    {
        pc.transform.GetComponent<FirstPersonController>().DontRotate = false;
        InGamePanel.SetActive(false);
    }
    public void CloseReal()
    {
        cd = false;
        FreeGoldButton.SetActive(true);
        timer = 0;
        RealPanel.SetActive(false);
    }
    /// <summary>
    /// Deducts costs[0] only when the balance covers it; for example, with 30 gold and a cost of
    /// 25, 5 remains and is saved. Otherwise the real-money panel opens instead. In both cases the
    /// free-gold cooldown is reset and its button shown.
    /// </summary>
    public void BuyResources()
    {
        if (money >= costs[0])
        {
            money -= costs[0];
            OpenResourcesCase();
            // Saved only after the case has been opened, so an exception inside OpenResourcesCase
            // leaves the stored balance as it was, though money is already reduced.
            PlayerPrefs.SetInt("Gold", money);
            CurrentMoney.text = money.ToString();
        }
        else
        {
            OpenReal();
        }
        cd = false;
        FreeGoldButton.SetActive(true);
        timer = 0;
    }
    /// <summary>
    /// Same flow as BuyResources, using costs[1] and the tools-and-clothes case.
    /// </summary>
    public void BuyTACase()
    {
        if (money >= costs[1])
        {
            money -= costs[1];
            OpenTACase();
            PlayerPrefs.SetInt("Gold", money);
            CurrentMoney.text = money.ToString();
        }
        else
        {
            OpenReal();
        }
        cd = false;
        FreeGoldButton.SetActive(true);
        timer = 0;
    }

    /// <summary>
    /// Same flow as BuyResources, using costs[2] and the food case.
    /// </summary>
    public void BuyFoodCase()
    {
        if (money >= costs[2])
        {
            money -= costs[2];
            OpenFoodCase();
            PlayerPrefs.SetInt("Gold", money);
            CurrentMoney.text = money.ToString();
        }
        else
        {
            OpenReal();
        }
        cd = false;
        FreeGoldButton.SetActive(true);
        timer = 0;
    }

    /// <summary>
    /// Same flow as BuyResources, using costs[3] and the interior case.
    /// </summary>
    public void BuyInteriorCase()
    {
        if (money >= costs[3])
        {
            money -= costs[3];
            OpenInteriorCase();
            PlayerPrefs.SetInt("Gold", money);
            CurrentMoney.text = money.ToString();
        }
        else
        {
            OpenReal();
        }
        cd = false;
        FreeGoldButton.SetActive(true);
        timer = 0;
    }

    private void OpenResourcesCase()
    {
        List<string> box = new List<string>();
        List<int> count = new List<int>();
        for (int i = 0; i < ResoursesKeys.Length; i++)
        {
            // Integer Random.Range excludes its upper bound, so add is 0 to 6. A 0 skips that
            // resource, so a case holds anywhere from none to all 18, each with 1 to 6 units.
            int add = Random.Range(0, 7);
            if (add > 0)
            {
                // Creates the entry for a new key, because += through the Dictionary indexer
                // throws KeyNotFoundException on a missing key.
                if (pc.PlayerObjects.ContainsKey(ResoursesKeys[i]))
                {
                    pc.PlayerObjects[ResoursesKeys[i]] += add;
                }
                else
                {
                    pc.PlayerObjects.Add(ResoursesKeys[i], add);
                }
                count.Add(add);
                box.Add(ResoursesKeys[i]);
            }
        }
        for (int i = 0; i < box.Count; i++)
        {
            // Each tile is a copy of the template placed under the same parent. localScale is
            // reset because SetParent keeps world scale by default.
            GameObject go = Instantiate(ItemTemplate);
            go.transform.SetParent(ItemTemplate.transform.parent);
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            // Takes the sprite from the first icon, in pc.Icons order, whose name contains the key
            // as a substring. A key that also appears inside a longer icon name can therefore pick
            // that icon if it comes first.
            go.transform.GetChild(0).GetComponent<Image>().sprite = allIcons.Find(x => x.name.Contains(box[i])).GetComponent<Image>().sprite;
            go.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "x" + count[i];
        }
        // The row count is the number of tiles divided by 4, rounded up. For example, 10 tiles
        // give 10/4 + 1 = 3 rows and a height of 480, while 8 tiles give exactly 2 rows and a
        // height of 320.
        int rowCount = box.Count % 4 == 0 ? box.Count / 4 : box.Count / 4 + 1;
        ItemTemplate.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, rowCount * 160);
        PanelCase.SetActive(true);
    }
    private void OpenTACase()
    {
        List<string> box = new List<string>();
        List<int> count = new List<int>();
        for (int i = 0; i < InstrumentKeys.Length; i++)
        {
            // add is 0 or 1, so each tool key gets one independent roll and at most one of each is
            // granted.
            int add = Random.Range(0, 2);
            if (add > 0)
            {

                GameObject go = icons.Find(x => x.name.Contains(InstrumentKeys[i]));
                // Keys with no matching body-part icon are skipped and get no tile.
                if (go != null)
                {
                    // Counts the icon's own name in EquipmentForSave, separately from the uniquely
                    // named clone entry added below.
                    if (pc.EquipmentForSave.ContainsKey(go.name))
                    {
                        pc.EquipmentForSave[go.name] += 1;
                    }
                    else
                    {
                        pc.EquipmentForSave.Add(go.name, 1);
                    }
                    string ItemName = "";
                    // ItemName is the icon name without its first five characters; for a name of
                    // five or fewer characters it stays empty.
                    for (int y = 5; y < go.name.Length; y++)
                    {
                        ItemName += go.name[y];
                    }
                    if (pc.PlayerObjects.ContainsKey(ItemName))
                    {
                        pc.PlayerObjects[ItemName] += 1;
                    }
                    else
                    {
                        pc.PlayerObjects.Add(ItemName, 1);
                    }
                    GameObject gg = Instantiate(go);
                    // Random.Range(9999, 99999) yields 9999 to 99998. The name is rerolled until
                    // it is not already a key, because Dictionary.Add below throws on a duplicate
                    // key.
                    gg.name = "clone" + go.name + Random.Range(9999, 99999);
                    while (pc.EquipmentForSave.ContainsKey(gg.name))
                    {
                        gg.name = "clone" + go.name + Random.Range(9999, 99999);
                    }
                    // SetParametre receives the shop key, not the icon name.
                    gg.GetComponent<EquipmentScript>().SetParametre(InstrumentKeys[i]);
                    pc.EquipmentForSave.Add(gg.name, 1);
                    pc.Equipment.Add(gg);
                    count.Add(add);
                    box.Add(InstrumentKeys[i]);
                }
            }
        }
        for (int i = 0; i < ClothesKeys.Length; i++)
        {
            // Clothes use the same 0-or-1 roll and clone naming as tools, but nothing is added to
            // PlayerObjects for them.
            int add = Random.Range(0, 2);
            if (add > 0)
            {

                GameObject go = icons.Find(x => x.name.Contains(ClothesKeys[i]));
                if (go != null)
                {
                    if (pc.EquipmentForSave.ContainsKey(go.name))
                    {
                        pc.EquipmentForSave[go.name] += 1;
                    }
                    else
                    {
                        pc.EquipmentForSave.Add(go.name, 1);
                    }
                    GameObject gg = Instantiate(go);
                    gg.name = "clone" + go.name + Random.Range(9999, 99999);
                    while (pc.EquipmentForSave.ContainsKey(gg.name))
                    {
                        gg.name = "clone" + go.name + Random.Range(9999, 99999);
                    }
                    gg.GetComponent<EquipmentScript>().SetParametre(ClothesKeys[i]);
                    pc.EquipmentForSave.Add(gg.name, 1);
                    pc.Equipment.Add(gg);
                    count.Add(add);
                    box.Add(ClothesKeys[i]);
                }
            }
        }
        for (int i = 0; i < box.Count; i++)
        {
            GameObject go = Instantiate(ItemTemplate);
            go.transform.SetParent(ItemTemplate.transform.parent);
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            go.transform.GetChild(0).GetComponent<Image>().sprite = allIcons.Find(x => x.name.Contains(box[i])).GetComponent<Image>().sprite;
            go.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "x" + count[i];
        }
        int rowCount = box.Count % 4 == 0 ? box.Count / 4 : box.Count / 4 + 1;
        ItemTemplate.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, rowCount * 160);
        PanelCase.SetActive(true);
        pc.OpenInventoryBtn(); pc.CloseInventoryBtn();
    }

    private void OpenFoodCase()
    {
        List<string> box = new List<string>();
        List<int> count = new List<int>();
        for (int i = 0; i < FoodKeys.Length; i++)
        {
            // Random.Range(5, 16) yields 5 to 15, so the add > 0 check always passes. Every one of
            // the 12 foods is granted, giving 12 tiles in 3 rows.
            int add = Random.Range(5, 16);
            if (add > 0)
            {
                if (pc.PlayerObjects.ContainsKey(FoodKeys[i]))
                {
                    pc.PlayerObjects[FoodKeys[i]] += add;
                }
                else
                {
                    pc.PlayerObjects.Add(FoodKeys[i], add);
                }
                count.Add(add);
                box.Add(FoodKeys[i]);
            }
        }
        for (int i = 0; i < box.Count; i++)
        {
            GameObject go = Instantiate(ItemTemplate);
            go.transform.SetParent(ItemTemplate.transform.parent);
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            go.transform.GetChild(0).GetComponent<Image>().sprite = allIcons.Find(x => x.name.Contains(box[i])).GetComponent<Image>().sprite;
            go.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "x" + count[i];
        }
        int rowCount = box.Count % 4 == 0 ? box.Count / 4 : box.Count / 4 + 1;
        ItemTemplate.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, rowCount * 160);
        PanelCase.SetActive(true);

    }
    private void OpenInteriorCase()
    {
        List<string> box = new List<string>();
        List<int> count = new List<int>();
        for (int i = 0; i < InteriorKeys.Length; i++)
        {
            // Each of the 25 interior keys is rolled 0 or 1. Up to 25 tiles can appear, which
            // needs 25/4 + 1 = 7 rows.
            int add = Random.Range(0, 2);
            if (add > 0)
            {

                if (pc.PlayerObjects.ContainsKey(InteriorKeys[i]))
                {
                    pc.PlayerObjects[InteriorKeys[i]] += add;
                }
                else
                {
                    pc.PlayerObjects.Add(InteriorKeys[i], add);
                }

                count.Add(add);
                box.Add(InteriorKeys[i]);
            }
        }
        for (int i = 0; i < box.Count; i++)
        {
            GameObject go = Instantiate(ItemTemplate);
            go.transform.SetParent(ItemTemplate.transform.parent);
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            go.transform.GetChild(0).GetComponent<Image>().sprite = allIcons.Find(x => x.name.Contains(box[i])).GetComponent<Image>().sprite;
            go.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "x" + count[i];
        }
        int rowCount = box.Count % 4 == 0 ? box.Count / 4 : box.Count / 4 + 1;
        ItemTemplate.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, rowCount * 160);
        PanelCase.SetActive(true);
    }
    public void CloseCase()
    {
        // Starts at child 1, so the child at index 0 is kept; the template survives only if it
        // sits there. Destroy is deferred to the end of the frame, so childCount and the indices
        // do not shift while the loop runs.
        for (int i = 1; i < ItemTemplate.transform.parent.childCount; i++)
        {
            Destroy(ItemTemplate.transform.parent.GetChild(i).gameObject);
        }
        PanelCase.SetActive(false);
    }

    /// <summary>
    /// Each Buy*Gold method starts a store purchase for one names entry. These methods do not look
    /// IAP up themselves, so it must already be set in the Inspector or by OpenReal.
    /// </summary>
    public void Buy50Gold()
    {
        IAP.InitiatePurchase(names[0]);
    }
    public void Buy101Gold()
    {
        IAP.InitiatePurchase(names[1]);
    }
    public void Buy220Gold()
    {
        IAP.InitiatePurchase(names[2]);
    }
    public void Buy625Gold()
    {
        IAP.InitiatePurchase(names[3]);
    }
    public void Buy1500Gold()
    {
        IAP.InitiatePurchase(names[4]);
    }
    public void Buy3500Gold()
    {
        IAP.InitiatePurchase(names[5]);
    }
}
