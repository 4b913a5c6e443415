/*
 * Saves and restores an island session in PlayerPrefs, with every key suffixed by a slot string:
 * "1" to "3", "0" for a new game, or "Ressuraction". SaveIsland writes player stats, time of day,
 * transforms, inventory counts, equipment durability and worn state, and in-game slot links, then
 * hands the same suffix to B.SaveBuildings. LoadIsland reads those keys back, falls back to
 * defaults where keys are missing, rebuilds equipment clones through CreateEqupment and ends with
 * B.LoadBuildings. The private Ekv arrays are filled by LoadIsland and consumed by CreateEqupment,
 * so they must be read first. Pausing the application autosaves when the current slot is one of
 * the three named slots.
 */
#pragma warning disable 108
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SaveLocal : MonoBehaviour
{
	public string CurrentSave = "Save1";
	public string SaveNumber = "1";

	public PlayerController P;
	public BuildScript B;
	public TimeGame TG;

	public GameObject Player;
	private string[] EkvKey;
	private int[] EkvValue;
	private float[] EkvDurability;
	private string[] EkvClothes;

	public Text S1, S2, S3;

	private Text S;
	public LanguageController Lang;

	/// <summary>
	/// Unity passes true when the application goes to the background, and only then is the session
	/// saved.
	/// </summary>
	void OnApplicationPause (bool pauseStatus)
	{
		if (pauseStatus == true) {
			if (CurrentSave == "Save1" || CurrentSave == "Save2" || CurrentSave == "Save3") {
				SaveIsland (false);
			}
		}
	}
	
	/// <summary>
	/// With Res true, data goes under the "Ressuraction" suffix, and the slot label, gold, save
	/// time and HP, water and food are skipped. Everything from the IslandSaveNumber write onward
	/// is stored in both cases.
	/// </summary>
	public void SaveIsland (bool Res)
	{
		if (Res == true) {
			SaveNumber = "Ressuraction"; 
		} else {
			switch (CurrentSave) {
			case "Save1":
				S = S1;
				SaveNumber = "1";
				break;
			case "Save2":
				S = S2;
				SaveNumber = "2";
				break;
			case "Save3":
				S = S3;
				SaveNumber = "3";
				break;
			// Any other CurrentSave value falls back to slot 1 and its label.
			default:
				S = S1;
				SaveNumber = "1";
				break;
			}
			
			// The same UTC string is shown on the slot label and stored, so LoadIsland can refill
			// S1 to S3 from it.
			string SaveTime = DateTime.UtcNow.ToString("dd MMMM yyyy HH:mm");
			S.text = SaveTime;
			
			// During play, gold lives in the unsuffixed "Gold" key, defaulting to 10, and is
			// copied into the slot here. LoadIsland copies it back.
			PlayerPrefs.SetInt ("Gold" + SaveNumber, PlayerPrefs.GetInt ("Gold", 10));
			PlayerPrefs.SetString ("IslandSaveTime" + SaveNumber, SaveTime);
			PlayerPrefs.SetInt ("IslandPlayerXP" + SaveNumber, P.HP);
			PlayerPrefs.SetInt ("IslandPlayerWATER" + SaveNumber, P.WATER);
			PlayerPrefs.SetInt ("IslandPlayerFOOD" + SaveNumber, P.FOOD);
		}
		PlayerPrefs.SetString ("IslandSaveNumber", CurrentSave);

		// Hour and day are stored as strings, and LoadIsland parses them back with
		// Convert.ToInt32.
		PlayerPrefs.SetString ("IslandHour" + SaveNumber, "" + TG.IHour);
		PlayerPrefs.SetString ("IslandDay" + SaveNumber, "" + TG.IDay);
		
		PlayerPrefsX.SetVector3 ("IslandPlayerPos" + SaveNumber, P.transform.position);

		PlayerPrefsX.SetQuaternion ("IslandPlayerRot" + SaveNumber, P.transform.rotation);
		PlayerPrefsX.SetQuaternion ("IslandPlayerCameraRot" + SaveNumber, Camera.main.transform.rotation);

		PlayerPrefsX.SetQuaternion ("IslandCloudRot" + SaveNumber, TG.Clouds.rotation);

		// The dictionary is flattened into parallel key and value arrays paired by index, and the
		// loader rebuilds it pair by pair.
		string[] pokey = new string[P.PlayerObjects.Count];
		int[] povalue = new int[P.PlayerObjects.Count];
		int poi = 0;
		foreach (string key in P.PlayerObjects.Keys) {
			pokey [poi] = key;
			povalue [poi] = P.PlayerObjects [key];
			poi++;
		}
		PlayerPrefsX.SetStringArray ("IslandPlayerObjectKeys" + SaveNumber, pokey);
		PlayerPrefsX.SetIntArray ("IslandPlayerObjectValue" + SaveNumber, povalue);

		// Only one ammunition choice is stored, and icon 29 wins if both 29 and 30 are worn.
		if (P.Icons [29].GetComponent<EquipmentScript> ().OnPlayer) {
			PlayerPrefs.SetString ("IslandArrow" + SaveNumber, "Icon_Arrow");
		} else if (P.Icons [30].GetComponent<EquipmentScript> ().OnPlayer) {
			PlayerPrefs.SetString ("IslandArrow" + SaveNumber, "Icon_Bolt");
		} else {
			PlayerPrefs.SetString ("IslandArrow" + SaveNumber, "");
		}

		// For each key, a durability and a worn flag are appended for every Equipment object whose
		// name contains "clone"+key. Both lists are therefore ordered by key, then by Equipment
		// order, and can be longer or shorter than ekey. CreateEqupment reads durability back in
		// that same order.
		int size = P.EquipmentForSave.Count;
		string[] ekey = new string[size];
		int[] evalue = new int[size];

		List<float> EqDurability = new List<float> ();
		List<string> EqClothes = new List<string> ();
		List<string> NameInGameEq = new List<string> ();
		List<int> NameInGameEqIndex = new List<int> ();
		int e = 0;
		foreach (string key in P.EquipmentForSave.Keys) {
			ekey [e] = key;
			evalue [e] = P.EquipmentForSave [key];
			for (int j = 0; j < P.Equipment.Count; j++) {
				if (P.Equipment [j].name.Contains ("clone" + key)) {
					Image DurabilityImage = P.Equipment [j].transform.FindChild ("Durability").gameObject.GetComponent<Image> ();
					EqDurability.Add (DurabilityImage.fillAmount);
					
					EquipmentScript ESc = P.Equipment [j].GetComponent<EquipmentScript> ();
					if (ESc.OnPlayer) {
						EqClothes.Add ("Yes");
					} else {
						EqClothes.Add ("No");
					}
				}
			}
			e++;
		}
		// Matches for each key are numbered from 1, rebuilding names such as "clone"+key+"3" that
		// mirror the "clone"+name+(i+1) names CreateEqupment gives. Every match advances k, but
		// only matches linked to an in-game slot are recorded, together with that slot's index.
		for (int i = 0; i < ekey.Length; i++) {
			int k = 1;
			for (int j = 0; j < P.Equipment.Count; j++) {
				if (P.Equipment [j].name.Contains (ekey [i])) {
					if (P.Equipment [j].GetComponent<IconScript> ().InGameIcon != null) {
						NameInGameEq.Add ("clone" + ekey [i] + k);
						NameInGameEqIndex.Add (P.Equipment [j].GetComponent<IconScript> ().InGameIcon.GetComponent<IconOnGameScript> ().SlotIndex);
					}
					k++;
				}
			}
		}

		float[] arrDurability = new float[EqDurability.Count];
		for (int i = 0; i < EqDurability.Count; i++) {
			arrDurability [i] = EqDurability [i];
		}

		string[] arrClothes = new string[EqClothes.Count];
		for (int i = 0; i < EqClothes.Count; i++) {
			arrClothes [i] = EqClothes [i];
		}
		
		PlayerPrefsX.SetStringArray ("IslandPlayerEquipmentKeys" + SaveNumber, ekey);
		PlayerPrefsX.SetIntArray ("IslandPlayerEquipmentValue" + SaveNumber, evalue);

		PlayerPrefsX.SetFloatArray ("IslandPlayerEquipmentDurability" + SaveNumber, arrDurability);

		PlayerPrefsX.SetStringArray ("IslandPlayerClothes" + SaveNumber, arrClothes);

		if (NameInGameEq.Count > 0) {
			string[] EqNameString = new string[NameInGameEq.Count];
			int[] EqNameStringIndex = new int[NameInGameEqIndex.Count];
			for (int i = 0; i < NameInGameEq.Count; i++) {
				EqNameString [i] = NameInGameEq [i];
				EqNameStringIndex [i] = NameInGameEqIndex [i];
			}
			PlayerPrefsX.SetStringArray ("IslandPlayerNameInGameEq" + SaveNumber, EqNameString);
			PlayerPrefsX.SetIntArray ("IslandPlayerNumberInGameEq" + SaveNumber, EqNameStringIndex);
		} else {
			string[] EqNameString = new string[0];
			int[] EqNameStringIndex = new int[0];
			PlayerPrefsX.SetStringArray ("IslandPlayerNameInGameEq" + SaveNumber, EqNameString);
			PlayerPrefsX.SetIntArray ("IslandPlayerNumberInGameEq" + SaveNumber, EqNameStringIndex);
		}
		// While building, WeaponOnHand can be null, so the weapon held before building is stored
		// instead. An empty string means none.
		if (P.WeaponOnHand != null) {
			PlayerPrefs.SetString ("IslandPlayerWeaponOnHand" + SaveNumber, P.WeaponOnHand.name);
		} else if (P.OnBuilding && P.WeaponOnHandBeforeBuilding != null) {
			PlayerPrefs.SetString ("IslandPlayerWeaponOnHand" + SaveNumber, P.WeaponOnHandBeforeBuilding.name);
		} else {
			PlayerPrefs.SetString ("IslandPlayerWeaponOnHand" + SaveNumber, "");
		}

		// These keys are written below only when at least one icon is linked, so deleting them
		// first stops an earlier save's links from surviving.
		PlayerPrefs.DeleteKey ("IslandPlayerNameInGame" + SaveNumber);
		PlayerPrefs.DeleteKey ("IslandPlayerNumberInGame" + SaveNumber);
		List<string> NameInGamePlayerIcon = new List<string> ();
		List<int> NameInGamePlayerIconIndex = new List<int> ();
		for (int i = 0; i < P.Icons.Length; i++) {
			IconScript ISc = P.Icons [i].GetComponent<IconScript> ();
			if (ISc.InGameIcon != null) {
				NameInGamePlayerIcon.Add (P.Icons [i].name);
				NameInGamePlayerIconIndex.Add (ISc.InGameIcon.GetComponent<IconOnGameScript> ().SlotIndex);
			}
		}
		if (NameInGamePlayerIcon.Count > 0) {
			string[] EqNameString = new string[NameInGamePlayerIcon.Count];
			int[] EqNameStringIndex = new int[NameInGamePlayerIconIndex.Count];

			for (int i = 0; i < NameInGamePlayerIcon.Count; i++) {
				EqNameString [i] = NameInGamePlayerIcon [i];
				EqNameStringIndex [i] = NameInGamePlayerIconIndex [i];
			}

			PlayerPrefsX.SetStringArray ("IslandPlayerNameInGame" + SaveNumber, EqNameString);
			PlayerPrefsX.SetIntArray ("IslandPlayerNumberInGame" + SaveNumber, EqNameStringIndex);
		}

		// Buildings are saved last, under the same suffix.
		B.SaveBuildings (SaveNumber);
		
	}
	
	/// <summary>
	/// With Res true, the player gets a fixed spawn position and 100 HP, food and water. The
	/// remaining data is read from the "Ressuraction" keys written by SaveIsland(true).
	/// </summary>
	public void LoadIsland (bool Res)
	{
		CurrentSave = PlayerPrefs.GetString ("IslandSaveNumber");
		if (Res == true) {
			SaveNumber = "Ressuraction"; 
			
			
			P.transform.position = new Vector3 (-1931f, -67.4f, 1166f);
			P.HP = 100;
			P.FOOD = 100;
			P.WATER = 100;
		} else {
			switch (CurrentSave) {
			case "NewGame":
				SaveNumber = "0";
				break;
			case "Save1":
				SaveNumber = "1";
				break;
			case "Save2":
				SaveNumber = "2";
				break;
			case "Save3":
				SaveNumber = "3";
				break;
			default:
				SaveNumber = "0";
				break;
			}
			
			// A new game saves to the slot chosen for it; a loaded slot keeps saving to itself.
			if (SaveNumber == "0") {
				CurrentSave = PlayerPrefs.GetString ("IslandSaveSlot");
			}
			
			// Copies the slot's gold back into the working key, defaulting to 10.
			PlayerPrefs.SetInt ("Gold", PlayerPrefs.GetInt ("Gold" + SaveNumber, 10));
			
			// A zero vector counts as no saved position, so the player is placed at the fixed
			// spawn point.
			if (PlayerPrefsX.GetVector3 ("IslandPlayerPos" + SaveNumber) != Vector3.zero) {
				P.transform.position = PlayerPrefsX.GetVector3 ("IslandPlayerPos" + SaveNumber);
			} else {
				P.transform.position = new Vector3 (-1931f, -67.4f, 1166f);
			}
			
			// Each stat defaults to 100 when its key is absent, as in the "0" new-game slot.
			if (PlayerPrefs.HasKey ("IslandPlayerXP" + SaveNumber)) {
				P.HP = PlayerPrefs.GetInt ("IslandPlayerXP" + SaveNumber);
			} else {
				P.HP = 100;
			}

			if (PlayerPrefs.HasKey ("IslandPlayerWATER" + SaveNumber)) {
				P.WATER = PlayerPrefs.GetInt ("IslandPlayerWATER" + SaveNumber);
			} else {
				P.WATER = 100;
			}

			if (PlayerPrefs.HasKey ("IslandPlayerFOOD" + SaveNumber)) {
				P.FOOD = PlayerPrefs.GetInt ("IslandPlayerFOOD" + SaveNumber);
			} else {
				P.FOOD = 100;
			}
		}

		// All three slot labels are refreshed, whichever slot was loaded.
		S1.text = PlayerPrefs.GetString ("IslandSaveTime" + 1);
		S2.text = PlayerPrefs.GetString ("IslandSaveTime" + 2);
		S3.text = PlayerPrefs.GetString ("IslandSaveTime" + 3);

		// A slot with no saved time starts at hour 8 of day 1.
		if (PlayerPrefs.HasKey ("IslandHour" + SaveNumber)) {
			TG.IHour = Convert.ToInt32 (PlayerPrefs.GetString ("IslandHour" + SaveNumber));
		} else {
			TG.IHour = 8;
		}
		
		if (PlayerPrefs.HasKey ("IslandDay" + SaveNumber)) {
			TG.IDay = Convert.ToInt32 (PlayerPrefs.GetString ("IslandDay" + SaveNumber));
		} else {
			TG.IDay = 1;
		}
		
		// Without a saved rotation, the clouds keep their current one.
		if (PlayerPrefs.HasKey ("IslandCloudRot" + SaveNumber)) {
			TG.Clouds.rotation = PlayerPrefsX.GetQuaternion ("IslandCloudRot" + SaveNumber);
		}

		string[] pokey = PlayerPrefsX.GetStringArray ("IslandPlayerObjectKeys" + SaveNumber);
		int[] povalue = PlayerPrefsX.GetIntArray ("IslandPlayerObjectValue" + SaveNumber);

		// The current inventory is replaced only when both arrays are non-empty. Pairs are read by
		// index over pokey's length.
		if (pokey.Length != 0 && povalue.Length != 0) {
			P.PlayerObjects.Clear ();
			for (int i = 0; i < pokey.Length; i++) {
				P.PlayerObjects.Add (pokey [i], povalue [i]);
			}
		}

		EkvKey = PlayerPrefsX.GetStringArray ("IslandPlayerEquipmentKeys" + SaveNumber);
		EkvValue = PlayerPrefsX.GetIntArray ("IslandPlayerEquipmentValue" + SaveNumber);

		EkvDurability = PlayerPrefsX.GetFloatArray ("IslandPlayerEquipmentDurability" + SaveNumber);
		EkvClothes = PlayerPrefsX.GetStringArray ("IslandPlayerClothes" + SaveNumber);
		if (EkvKey.Length != 0 && EkvValue.Length != 0) {
			P.EquipmentForSave.Clear ();
			for (int i = 0; i < EkvKey.Length; i++) {
				P.EquipmentForSave.Add (EkvKey [i], EkvValue [i]);
			}
		}
		// Needs EkvKey, EkvValue and EkvDurability, so it runs after they are read above.
		CreateEqupment ();

		if (PlayerPrefs.GetString ("IslandArrow" + SaveNumber) == "Icon_Arrow") {
			P.Icons [29].GetComponent<EquipmentScript> ().OnPlayer = true;
		} else if (PlayerPrefs.GetString ("IslandArrow" + SaveNumber) == "Icon_Bolt") {
			P.Icons [30].GetComponent<EquipmentScript> ().OnPlayer = true;
		}

		// Worn flags are applied by position in P.Equipment, skipping items tagged for arms. Held
		// weapons are restored from the weapon key below.
		if (EkvClothes.Length > 0) {
			for (int i = 0; i < P.Equipment.Count; i++) {
				if (P.Equipment [i].tag != "RightArm" && P.Equipment [i].tag != "LeftArm" && P.Equipment [i].tag != "BothArms" && EkvClothes [i] == "Yes") {
					P.Equipment [i].GetComponent<EquipmentScript> ().OnPlayer = true;
				}
			}
		}

		// The weapon is matched by exact object name, and each match is marked worn and passed to
		// ArmSc.OnArm.
		if (PlayerPrefs.HasKey ("IslandPlayerWeaponOnHand" + SaveNumber)) {
			for (int i = 0; i < P.Equipment.Count; i++) {
				if (P.Equipment [i].name == PlayerPrefs.GetString ("IslandPlayerWeaponOnHand" + SaveNumber)) {
					P.WeaponOnHand = P.Equipment [i];
					P.WeaponOnHand.GetComponent<EquipmentScript> ().OnPlayer = true;
					P.ArmSc.OnArm (P.Equipment [i].name);
				}
			}
		}

		string[] NameInGamePlayerIcon = PlayerPrefsX.GetStringArray ("IslandPlayerNameInGame" + SaveNumber);
		int[] NameInGamePlayerIconIndex = PlayerPrefsX.GetIntArray ("IslandPlayerNumberInGame" + SaveNumber);
			
		// Icons are looked up by name under InventoryIcon, and names not found are skipped. The
		// stored index picks a child of InventoryInGame, and each restored link calls
		// OpenInventoryInGame.
		Transform IIn = P.Inventory.transform.FindChild ("InventoryIcon");
		for (int i = 0; i < NameInGamePlayerIcon.Length; i++) {
			Transform He = IIn.FindChild (NameInGamePlayerIcon [i]);
			if (He != null) {
				He.GetComponent<IconScript> ().InGameIcon = P.InventoryInGame.transform.GetChild (NameInGamePlayerIconIndex [i]).gameObject;
				P.OpenInventoryInGame ();
			}
		}
		// Equipment links use clone names, which exist only after CreateEqupment has created those
		// clones.
		string[] NameInGamePlayerIconEq = PlayerPrefsX.GetStringArray ("IslandPlayerNameInGameEq" + SaveNumber);
		int[] NameInGamePlayerIconIndexEq = PlayerPrefsX.GetIntArray ("IslandPlayerNumberInGameEq" + SaveNumber);
		for (int i = 0; i < NameInGamePlayerIconEq.Length; i++) {
			Transform He = IIn.FindChild (NameInGamePlayerIconEq [i]);
			if (He != null) {
				He.GetComponent<IconScript> ().InGameIcon = P.InventoryInGame.transform.GetChild (NameInGamePlayerIconIndexEq [i]).gameObject;
				P.OpenInventoryInGame ();
			}
		}
		
		
		
		
		// Buildings are loaded last, with the same suffix used above.
		B.LoadBuildings (SaveNumber);
		
	}

	/// <summary>
	/// For each saved key, the icon with the same name is cloned EkvValue[b] times as a sibling of
	/// that template. Counter w runs across all clones, so durabilities are consumed in the order
	/// SaveIsland wrote them.
	/// </summary>
	private void CreateEqupment ()
	{
		int w = 0;
		for (int b = 0; b < EkvKey.Length; b++) {
			for (int v = 0; v < P.Icons.Length; v++) {
				if (P.Icons [v].name == EkvKey [b]) {
				
					for (int i = 0; i < EkvValue[b]; i++) {
						GameObject EquipmentOnGame = Instantiate (P.Icons [v], P.Icons [v].transform.position, P.Icons [v].transform.rotation)as GameObject;
						Image DurabilityImage = EquipmentOnGame.transform.FindChild ("Durability").gameObject.GetComponent<Image> ();

						if (w < EkvDurability.Length) {
							
							DurabilityImage.fillAmount = EkvDurability [w];
						} else {
							// A clone with no stored durability starts full.
							DurabilityImage.fillAmount = 1F;
						}
						
						EquipmentOnGame.name = "clone" + P.Icons [v].name + (i + 1);
						EquipmentOnGame.transform.SetParent (P.Icons [v].transform.parent);
						// Takes the icon name from index 5 onward, so "Icon_Sword" gives "Sword".
						// This is passed to SetParametre, and ESlot then becomes the tag.
						string con = string.Empty;
						for (int n = 5; n < P.Icons[v].name.Length; n++) {
							con += P.Icons [v].name [n];
						}
						EquipmentScript ESc = EquipmentOnGame.GetComponent<EquipmentScript> ();
						ESc.SetParametre (con);
						EquipmentOnGame.tag = ESc.ESlot;
						P.Equipment.Add (EquipmentOnGame);
						float DurabilityImageFillAmount = DurabilityImage.fillAmount;
						string eimageinfo2 = EquipmentOnGame.transform.FindChild ("Info2").GetComponent<Text> ().text;
						// Current durability is EDurability times the fill amount, so 200 with a
						// fill of 0.5 reads "100/200". The Info2 text is then appended.
						EquipmentOnGame.transform.FindChild ("Info3").GetComponent<Text> ().text = Lang.SDamage + ESc.EAttack + Lang.SDurability 
							+ ESc.EDurability * DurabilityImageFillAmount + "/" + ESc.EDurability + "\n" + eimageinfo2;
						
						w++;
					}
				}
			}
		}
	}
}
