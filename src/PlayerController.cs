/*
 * Runs the first-person survival player: timers drain and restore HP, FOOD and WATER, expire food
 * buffs, cull distant animals and fish, and respawn killed animals and gathered objects from
 * queues. Releasing Fire1 raycasts into the world, and FindSomething routes the hit to attack,
 * cooking, furniture or a gathering menu. Buttons in that menu set flags that Update turns into
 * timed harvesting. Items are counted in PlayerObjects under plain keys, while their icons are
 * GameObjects named "Icon_" plus the key, parked under InventoryIcon and moved into slots whenever
 * a window is rebuilt.
 */
using UnityEngine;using System.Collections;using System.Collections.Generic;using System.Linq;using UnityEngine.UI;using UnityEngine.SceneManagement;using UnityStandardAssets.ImageEffects;
public class PlayerController : MonoBehaviour {public LanguageController Lang;public CraftController CraftContr;public CraftFoodController CraftFoodContr;public PlayerInterface PlayerInter;public PlayerSphere PS;public SaveLocal SaveInUser;public FurnitureController FurContr;public Tutorial Tut;public GoogleAnalyticsV4 Analitic;public BloodScript Blood;[Header("Индикаторы:")]private float IndicarorsTimer;private float HitTimer;public int HP;public int WATER;public int FOOD;public int RegenHp = 10;public bool StopWater;public bool StopFood;public bool StopHP;public bool IsSleep;private float StopWaterTimer;private float StopFoodTimer;private float SecTimer;private float StopCraftTimer;private float StopRegenTimer;private float StopWalkSpeedTimer;private float StopEnergyTimer;private float StopHPTimer;[Header("Небо:")]public Material UnderWater;public Material Sky;public Transform Sun;public Transform Moon;public Transform SunCircle;private Material DaySkybox;private bool ChangeSkyLight;public TimeGame TimeG;[Header("Анимация:")]public ArmsScript ArmSc;[Header("Движение:")]public FirstPersonController FPS;public bool InFreshWater;public bool InSeaWater;public bool InRun;public bool InRunJoystick;[Header("Бой:")]public GameObject WeaponOnHand;private GameObject OldWeaponOnHand;public GameObject WeaponOnHandBeforeBuilding;public GameObject CurrentEnemy;private Image Durability;public GameObject Aim;public GameObject InventoryQuiver;public Text ArrowQuiverCount;public float TorchTimer;public bool StartTorchTimer;[Header("Вода:")]public Transform Point1;public GameObject IslandDayLight;public GameObject SeaWater;public GameObject SlotForWater;public bool PlayerInWater;public bool PlayerSwim;private bool OneWater;private BloomOptimized BO;private float BreathTimer;[Header("Панель быстрого доступа:")]public GameObject InventoryInGame;[Header("Панель быстрого доступа:")]public GameObject ChooseEquipment;public GameObject ChooseIcon;public bool StartTimerOpenChooseWindow;public float TimerOpenChooseWindow;[Header("Взаимодействие с объектами:")]public GameObject NewItem;[Header("Взаимодействие с объектами:")]public GameObject NewItem2;private Sprite OldItem;public GameObject InteractionObject;public GameObject Interaction;private bool IsInteractive;public GameObject Circle1;public GameObject Circle2;public GameObject Circle3;public GameObject Circle4;public GameObject CollectBtn;public GameObject CollectWaterBtn;public GameObject TearOffBtn;public GameObject SmashBtn;public GameObject CutDownBtn;public GameObject CircleAnimation;public bool CircleDown;public bool ISCollectTree;public bool IsCollectTree2;public bool IsSbor;public bool IsCollectBush;public bool IsCollectSand;public bool IsSborCorpse;private bool IsSmash;private bool IsCollectCorpse;public float Timer;public float SborTime = 2f;public string CircleName;public string InteractiveTag;public bool OnBuilding;public GameObject palmwood;public GameObject childStone;public GameObject childIron;[Header("Инвентарь:")]public GameObject Inventory;public Dictionary<string,int>PlayerObjects = new Dictionary<string, int>();public List<GameObject>EquipmentOnPlayer = new List<GameObject>();public List<GameObject>Equipment = new List<GameObject>();public string[]ResoursesKeys = new string[65];public string[]InstrumentKeys = new string[27];public string[]FoodKeys = new string[12];[Header("Инвентарь:")]public GameObject ObjectPanel;[Header("Инвентарь:")]public GameObject DeleteWindow;[Header("Инвентарь:")]public GameObject Frame;public GameObject PlayerWindow;public Transform PHead;public Transform PBody;public Transform PHightLeg;public Transform PBottomLeg;private string[]InGameIcon = new string[28];private string[]ClothesTags = new string[8];public string[]ObjectsTag = new string[10];public GameObject[]Icons;public GameObject CurrentObject;private GameObject CloneDelet;public Text InfoText;public Text InfoName;public GameObject Remove;public GameObject SecondIcon;[Header("Интерфейс:")]public Dictionary<string,int>EquipmentForSave = new Dictionary<string, int>();private string[]ObjectKeys;public bool SomeIcone;public Text TDelete;public Transform InvSlot;public GameObject InventoryIcon;[Header("Восстановление объектов:")]public Transform[]MonkeyPosition;[Header("Восстановление объектов:")]public Transform[]CrocodilePosition;[Header("Восстановление объектов:")]public Transform[]ElefantPosition;[Header("Восстановление объектов:")]public Transform[]PantherPosition;[Header("Восстановление объектов:")]public Transform[]RhinoPosition;public GameObject Monkey;public GameObject Crocodile;public GameObject Elefant;public GameObject Panther;public GameObject Rhino;private float TimerKdObject;private float TimerKdNature;private Vector3 DistanceToPlayer;public GameObject[]Fishes;public GameObject FishParent;[Header("Смерть:")]public GameObject DieWindow;[Header("Смерть:")]public GameObject ResBtn;public Text TDie;public bool OneRun = true;public bool OneRun2 = true;public List<string>KdNameObject = new List<string>();public List<Transform>KdPositionObject = new List<Transform>();private List<GameObject>KdNature = new List<GameObject>();public List<GameObject>Animals = new List<GameObject>();private bool OneDead = true;private void Start ()
{
// Analytics are used only when a GameObject named GAv4 exists in the scene; otherwise Analitic
// keeps whatever the inspector assigned.
if (GameObject.Find("GAv4"))
{
Analitic = GameObject.Find("GAv4").GetComponent<GoogleAnalyticsV4>();
Analitic.LogScreen("Game");
}
// Restores normal time flow, requests an ad, and keeps the device screen from sleeping during
// play.
Time.timeScale = 1f;
MyAppodeal.showInterstitialOrSkippableVideo(string.Empty);
Screen.sleepTimeout = SleepTimeout.NeverSleep;

// With no stored language choice an empty string is passed to SetLanguage; either way the
// interface texts are refreshed afterwards by Lang.
if (!PlayerPrefs.HasKey("IslandLanguage"))
{
Localization.instance.SetLanguage(string.Empty);
}
else
Localization.instance.SetLanguage(PlayerPrefs.GetString("IslandLanguage"));
Lang.SetLanguageIntreface();

BO = Camera.main.GetComponent<BloomOptimized>();
FPS = GetComponent<FirstPersonController>();
FPS.m_IsWalking = true;
// Seeds a full bottle (100) and one Firecamp before the save is loaded; the ContainsKey test keeps
// an existing Firecamp count instead of overwriting it.
PlayerObjects["Boutle"] = 100;
if (!PlayerObjects.ContainsKey("Firecamp"))
{
PlayerObjects.Add("Firecamp", 1);
}
InvSlot = ObjectPanel.transform.GetChild(0);
// Ressuraction writes the RESME flag just before reloading. It is cleared here so it affects a
// single load, and LoadIsland is told this load is a resurrection.
if (PlayerPrefs.GetString("IslandIsRessuraction") == "RESME")
{
PlayerPrefs.SetString("IslandIsRessuraction",string.Empty);
SaveInUser.LoadIsland(true);
}
else
{
SaveInUser.LoadIsland(false);
}
// The bottle icon (Icons[0]) falls back to SlotForWater as its quick-bar target when none is set;
// it is then configured as "Boutle" and added to Equipment.
if (Icons[0].GetComponent<IconScript>().InGameIcon == null)
{
Icons[0].GetComponent<IconScript>().InGameIcon = SlotForWater;
}

PlayerInter.Initialize();
CraftFoodContr.Instantiate();
ArmSc.PlayerAnimation("idel");
Icons[0].GetComponent<EquipmentScript>().SetParametre("Boutle");
Equipment.Add(Icons[0]);
// Fish are cached from FishParent's direct children so Update can toggle them by distance without
// searching each frame.
Fishes = new GameObject[FishParent.transform.childCount];
for (int i = 0; i < FishParent.transform.childCount; i++)
{
Fishes[i] = FishParent.transform.GetChild(i).gameObject;
}
ChooseIcon.SetActive(false);
// The aim and quiver UI appear only when the held item's name contains Bow.
if(WeaponOnHand!=null&&WeaponOnHand.name.Contains("Bow"))
{
ShowQuiver(true);
}
else
{
ShowQuiver(false);
}
// The current skybox is kept as the day sky so PlayerOutSeaWater can put it back after UnderWater
// replaced it.
DaySkybox = RenderSettings.skybox;
// Tags that FindSomething accepts for gathering; IneractiveWithObjects branches on the same
// strings, so both must change together.
ObjectsTag[0] = "Wood";
ObjectsTag[1] = "LittelStone";
ObjectsTag[2] = "Leaf";
ObjectsTag[3] = "Stick";
ObjectsTag[4] = "Trees";
ObjectsTag[5] = "TreesTrunk";
ObjectsTag[6] = "BigStone";
ObjectsTag[7] = "Corpse";
ObjectsTag[8] = "Bush";
ObjectsTag[9] = "Sand";

// Plain keys of stackable items, in inventory layout order; OpenInventory walks this array, and
// each key's icon is found by the name "Icon_" plus the key.
ResoursesKeys[0] = "Wood";
ResoursesKeys[1] = "Stone";
ResoursesKeys[2] = "Leaf";
ResoursesKeys[3] = "Stick";
ResoursesKeys[4] = "Banana";
ResoursesKeys[5] = "Meat";
ResoursesKeys[6] = "Berries";
ResoursesKeys[7] = "Coconut";
ResoursesKeys[8] = "Bone";
ResoursesKeys[9] = "Wool";
ResoursesKeys[10] = "Skin";
ResoursesKeys[11] = "Sand";
ResoursesKeys[12] = "Fat";
ResoursesKeys[13] = "Plank";
ResoursesKeys[14] = "Rock";
ResoursesKeys[15] = "Rope";
ResoursesKeys[16] = "Thread";
ResoursesKeys[17] = "Leather";
ResoursesKeys[18] = "BonePlate";
ResoursesKeys[19] = "Arrow";
ResoursesKeys[20] = "Bolt";
ResoursesKeys[21] = "Fence";
ResoursesKeys[22] = "Foundation";
ResoursesKeys[23] = "Roof";
ResoursesKeys[24] = "Door";
ResoursesKeys[25] = "WoodWall";
ResoursesKeys[26] = "WoodWallWindow";
ResoursesKeys[27] = "WoodWallDoor";
ResoursesKeys[28] = "WoodFloor";
ResoursesKeys[29] = "WoodStairs";
ResoursesKeys[30] = "HalfWoodWall";
ResoursesKeys[31] = "StoneFence";
ResoursesKeys[32] = "StoneFoundation";
ResoursesKeys[33] = "StoneRoof";
ResoursesKeys[34] = "StoneWall";
ResoursesKeys[35] = "StoneWallWindow";
ResoursesKeys[36] = "StoneWallDoor";
ResoursesKeys[37] = "StoneStairs";
ResoursesKeys[38] = "HalfStoneWall";
ResoursesKeys[39] = "Firecamp";
ResoursesKeys[40] = "Window";
ResoursesKeys[41] = "Bed";
ResoursesKeys[42] = "Table";
ResoursesKeys[43] = "Chair";
ResoursesKeys[44] = "Chest";
ResoursesKeys[45] = "Wardrobe";
ResoursesKeys[46] = "Case";
ResoursesKeys[47] = "Candle";
ResoursesKeys[48] = "HouseTorch";
ResoursesKeys[49] = "CoconutFlakes";
ResoursesKeys[50] = "CoconutDough";
ResoursesKeys[51] = "BerriesSouce";
ResoursesKeys[52] = "FiredMeat";
ResoursesKeys[53] = "MeatSouce";
ResoursesKeys[54] = "Soup";
ResoursesKeys[55] = "Bread";
ResoursesKeys[56] = "MeatPie";
ResoursesKeys[57] = "BerriePie";
ResoursesKeys[58] = "Sobremessa";
ResoursesKeys[59] = "BerrieDrink";
ResoursesKeys[60] = "Smoozi";
ResoursesKeys[61] = "Glass";
ResoursesKeys[62] = "Iron";
ResoursesKeys[63] = "IronIngot";
ResoursesKeys[64] = "Fastening";
// Tool, weapon, armour and torch keys; FindPlace treats a key found here as equipment shown as
// separate icons rather than one counted stack.
InstrumentKeys[0] = "StoneAxe";
InstrumentKeys[1] = "StoneKirk";
InstrumentKeys[2] = "StoneKnife";
InstrumentKeys[3] = "StonePike";
InstrumentKeys[4] = "BoneAxe";
InstrumentKeys[5] = "BoneClub";
InstrumentKeys[6] = "BoneKnife";
InstrumentKeys[7] = "BonePike";
InstrumentKeys[8] = "WoodBow";
InstrumentKeys[9] = "WoodCrossbow";
InstrumentKeys[10] = "BoneBow";
InstrumentKeys[11] = "BoneCrossbow";
InstrumentKeys[12] = "WoodShield";
InstrumentKeys[13] = "BoneShield";
InstrumentKeys[14] = "LeatherHelmet";
InstrumentKeys[15] = "LeatherCoat";
InstrumentKeys[16] = "LeatherPants";
InstrumentKeys[17] = "LeatherShoes";
InstrumentKeys[18] = "BoneHelmet";
InstrumentKeys[19] = "BoneCoat";
InstrumentKeys[20] = "BonePants";
InstrumentKeys[21] = "BoneShoes";
InstrumentKeys[22] = "IronHelmet";
InstrumentKeys[23] = "IronCoat";
InstrumentKeys[24] = "IronPants";
InstrumentKeys[25] = "IronShoes";
InstrumentKeys[26] = "Torch";
// Edible keys; UseObject eats an icon named exactly "Icon_" plus one of these and applies its
// FoodScript values.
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
// Icon tags that mark equipment; an icon with one of these tags that wears out or is deleted is
// removed from Equipment and destroyed.
ClothesTags[0] = "Body";
ClothesTags[1] = "BottomLeg";
ClothesTags[2] = "HightLeg";
ClothesTags[3] = "LeftArm";
ClothesTags[4] = "RightArm";
ClothesTags[5] = "Head";
ClothesTags[6] = "Quiver";
ClothesTags[7] = "BothArms";
// Quick-bar keys. OpenChooseEquipment depends on this order: indices 0 to 14 are tools and the
// torch, which exist as cloned icons, and 15 onwards are the bottle and foods, which each have a
// single icon.
InGameIcon[0] = "StoneAxe";
InGameIcon[1] = "StoneKirk";
InGameIcon[2] = "StoneKnife";
InGameIcon[3] = "StonePike";
InGameIcon[4] = "BoneAxe";
InGameIcon[5] = "BoneClub";
InGameIcon[6] = "BoneKnife";
InGameIcon[7] = "BonePike";
InGameIcon[8] = "WoodBow";
InGameIcon[9] = "WoodCrossbow";
InGameIcon[10] = "BoneBow";
InGameIcon[11] = "BoneCrossbow";
InGameIcon[12] = "WoodShield";
InGameIcon[13] = "BoneShield";
InGameIcon[14] = "Torch";
InGameIcon[15] = "Boutle";
InGameIcon[16] = "Banana";
InGameIcon[17] = "Meat";
InGameIcon[18] = "Berries";
InGameIcon[19] = "FiredMeat";
InGameIcon[20] = "MeatSouce";
InGameIcon[21] = "Soup";
InGameIcon[22] = "Bread";
InGameIcon[23] = "MeatPie";
InGameIcon[24] = "BerriePie";
InGameIcon[25] = "Sobremessa";
InGameIcon[26] = "BerrieDrink";
InGameIcon[27] = "Smoozi";
// ObjectKeys concatenates both tables: the 65 resource keys at 0 to 64, then the 27 instrument
// keys at 65 to 91.
ObjectKeys = new string[ResoursesKeys.Length + InstrumentKeys.Length];
for (int i = 0; i < ResoursesKeys.Length; i++)
{
ObjectKeys[i] = ResoursesKeys[i];
}
for (int i = 0; i < InstrumentKeys.Length; i++)
{
ObjectKeys[i + ResoursesKeys.Length] = InstrumentKeys[i];
}
// Opening and then closing the inventory lays out the loaded icons once and parks them under
// InventoryIcon; the quick bar is then built from them.
OpenInventory();
CloseInventory();
OpenInventoryInGame();
// Every spawn point in each array gets one animal of that kind at scene start.
for (int i = 0; i < MonkeyPosition.Length; i++)
{
InstantiateAnimal(Monkey, MonkeyPosition[i]);
}
for (int i = 0; i < CrocodilePosition.Length; i++)
{
InstantiateAnimal(Crocodile, CrocodilePosition[i]);
}
for (int i = 0; i < ElefantPosition.Length; i++)
{
InstantiateAnimal(Elefant, ElefantPosition[i]);
}
for (int i = 0; i < PantherPosition.Length; i++)
{
InstantiateAnimal(Panther, PantherPosition[i]);
}
for (int i = 0; i < RhinoPosition.Length; i++)
{
InstantiateAnimal(Rhino, RhinoPosition[i]);
}

// A first run starts the tutorial at step 1; otherwise the tutorial is jumped to step 41 and
// closed.
if(PlayerPrefs.GetInt("Tutorial",0)==0)
{
Tut.TutorialStart = true;
Tut.Initialize();
Tut.ShowTutorialStep(1);
}
else
{
Tut.TutorialStep = 41;
Tut.ButtonCloseTutorial();
}


// Worn items are recomputed from each icon's OnPlayer flag after loading, so the list matches the
// restored state.
EquipmentOnPlayer = Equipment.FindAll(x => x.GetComponent<EquipmentScript>().OnPlayer);
}
  /// <summary>
  /// Spawns one animal from predok at spawn point mesto. The clone is renamed to the prefab name
  /// because Instantiate appends "(Clone)", and the respawn switch in Update matches bare names
  /// such as "Monkey". mesto needs an AnimalPositionScript with at least four targets. The point
  /// becomes both home and Spawn, and CollectCorpse later queues Spawn for respawn. Each clone is
  /// added to Animals for distance culling.
  /// </summary>
  private void InstantiateAnimal(GameObject predok, Transform mesto)
  {
      GameObject cloneAnimal = Instantiate(predok, mesto.position, predok.transform.rotation) as GameObject;
      cloneAnimal.transform.SetParent(mesto.parent);
      cloneAnimal.name = predok.name;
     AINavMesh Anim = cloneAnimal.GetComponent<AINavMesh>();
      AnimalPositionScript MesPoz= mesto.GetComponent<AnimalPositionScript>();
      Anim.home = mesto;
      Anim.targets[0] = MesPoz.targets[0];
      Anim.targets[1] = MesPoz.targets[1];
      Anim.targets[2] = MesPoz.targets[2];
      Anim.targets[3] = MesPoz.targets[3];
      Anim.Player = transform;
      Anim.Spawn = mesto;

      Animals.Add(cloneAnimal);
  }
/// <summary>
/// Runs each frame in this order: water state, arm animation, stat timers, death check, buff
/// expiry, animal culling, click handling, held gathering actions, chooser and torch timers,
/// respawn queues and fish activation.
/// </summary>
void Update () 
{
SunCircle.LookAt(transform);
// Sea water is handled first. Leaving water (OneWater still set and not in fresh water) runs the
// exit once, because PlayerOutSeaWater clears OneWater.
if(InSeaWater)
{
PlayerInSeaWater();
}
else if(OneWater&&InFreshWater==false)
{
PlayerOutSeaWater();
}

if(InFreshWater)
{
PlayerInFreshWater();
}
// While moving on the ground the arms switch from idle to walk unless running; in the air they go
// back to idle. Stopping clears InRun and returns walk or run to idle.
if(FPS.InMotion)
{
if(FPS.m_CharacterController.isGrounded)
{
if(ArmSc.State=="idle"&&ArmSc.State!="walk"&&!InRun)
{
ArmSc.PlayerAnimation("walk");
}
}
else
{
ArmSc.PlayerAnimation("idle");
}
}
else
{
InRun = false;
if(ArmSc.State=="walk"||ArmSc.State=="run")
{
ArmSc.PlayerAnimation("idle");
}
}
// Stats change only while awake. Every 30 seconds food drops by 5 unless StopFood. Water rises by
// 5 in fresh water, stays unchanged in sea water, and otherwise drops by 3 unless StopWater. HP
// regains RegenHp, capped at 100. Example: HP 95 with RegenHp 10 gives 105, which is clamped to
// 100.
if(IsSleep==false)
{
IndicarorsTimer += Time.deltaTime;
if(IndicarorsTimer>=30)
{
if(StopFood==false)
{
FOOD-=5;
}
if (InFreshWater)
{
WATER += 5;
}
else if (InSeaWater)
{
WATER = WATER;
}
else
{
if (StopWater == false)
{
WATER -= 3;
}
}
HP+=RegenHp;
if(HP>100)
{
HP = 100;
}
PlayerInter.ShowProgress();
IndicarorsTimer = 0;
}
// Once per second each active hazard costs 1 HP: starving (FOOD at or below 0), an empty breath
// bar while swimming, and thirst (WATER at or below 0). With all three active HP falls by 3 per
// second. StopHP, set by eating meat pie, blocks all of them.
HitTimer +=Time.deltaTime;
if(HitTimer>=1)
{
if(FOOD<=0)
{
if(StopHP==false)
{
HP--;
Blood.ShowImage();
}
}
if(PlayerSwim&&PlayerInter.progressBreath.fillAmount<=0)
{
if (StopHP == false)
{
HP--;
Blood.ShowImage();
}
}
if (WATER <= 0)
{
if (StopHP == false)
{
HP--;
Blood.ShowImage();
}
}
PlayerInter.ShowProgress();
HitTimer = 0;
}
}
// OneDead gates the death window, so it opens once.
if(HP<=0&&OneDead)
{
OneDead = false;
PlayerDie();
}
// Buff counters tick once per second, because SecTimer resets after passing 1. A buff is detected
// by its value differing from the default: CraftSpeed 20, RegenHp 10, walk speed 20. Most buffs
// end after about 300 ticks, and StopHP ends after 6 ticks since its test is >5. UseObject sets a
// counter back to 0 when it applies that buff.
SecTimer+=Time.deltaTime;
if(SecTimer>1)
{
SecTimer = 0;
if(StopFood)
{
StopFoodTimer++;
if(StopFoodTimer>=300)
{
StopFood =false;
}
}
if(StopWater)
{
StopWaterTimer++;
if(StopWaterTimer>=300)
{
StopWater = false;
}
}
if(CraftContr.CraftSpeed!=20)
{
StopCraftTimer++;
if(StopCraftTimer>=300)
{
CraftContr.CraftSpeed = 20;
}
}
if(RegenHp!=10)
{
StopRegenTimer++;
if(StopRegenTimer>300)
{
RegenHp = 10;
}
}
if(FPS.m_WalkSpeed!=20)
{
StopWalkSpeedTimer++;
if(StopWalkSpeedTimer>300)
{
FPS.m_WalkSpeed = 20;
}
}
// BerriePie sets RunKoef to 0; once the counter passes 300, RunKoef is restored to 0.05.
if(PlayerInter.RunKoef<=0)
{
StopEnergyTimer++;
if(StopEnergyTimer>300)
{
PlayerInter.RunKoef = 0.05f;
}
}
if (StopHP)
{
StopHPTimer++;
if (StopHPTimer > 5)
{
StopHP = false;
}
}
}
// Animals more than 300 units away have navigation, AI, animation and rendering switched off. They
// are switched back on once within range, so distant animals stop moving and drawing until the
// player returns.
for (int i = 0; i < Animals.Count; i++)
{
if (Vector3.Distance(transform.position, Animals[i].transform.position) > 300)
{
Animals[i].GetComponent<NavMeshAgent>().enabled = false;
Animals[i].GetComponent<AINavMesh>().enabled = false;
Animals[i].GetComponentInChildren<Animator>().enabled = false;
Animals[i].GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
}
else
{
Animals[i].GetComponent<NavMeshAgent>().enabled = true;
Animals[i].GetComponent<AINavMesh>().enabled = true;
Animals[i].GetComponentInChildren<Animator>().enabled = true;
Animals[i].GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
}
}
// Changing the held item closes any open gathering menu, because its buttons were enabled from the
// previous item's IsForTree, IsForStone and IsForCorpse flags.
if(WeaponOnHand!=OldWeaponOnHand)
{
StopInteractive();
OldWeaponOnHand = WeaponOnHand;
}
// World clicks count only when the player stands still, is not rotating or building, and no
// inventory, craft, cooking or chest window is open.
if(FPS.InMotion==false&&FPS.InRotation==false&&OnBuilding==false)
{
if (Input.GetButtonUp("Fire1") && Inventory.activeSelf == false&&CraftContr.CraftWindow.activeSelf==false&&CraftFoodContr.CraftWindow.activeSelf==false&&FurContr.ChestWindow.activeSelf==false)
{
Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
RaycastHit hit;
// Reach comes from the held item's EDistance. Bare hands use 30, and an EDistance of 0 is also
// replaced by 30 below.
float Distance = 30;
if (WeaponOnHand != null)
{
Distance = WeaponOnHand.GetComponent<EquipmentScript>().EDistance;
}
bool CanAttack;
// A bow can only be used while the arrow icon (Icons[29]) is worn and Arrow is in stock; otherwise
// the click does nothing.
if(WeaponOnHand!=null)
{
if (WeaponOnHand.name.Contains("cloneIcon_WoodBow")|| WeaponOnHand.name.Contains("cloneIcon_BoneBow"))
{
if (Icons[29].GetComponent<EquipmentScript>().OnPlayer && PlayerObjects.ContainsKey("Arrow"))
{
CanAttack = true;
}
else
{
CanAttack = false;
}
}
else
{
CanAttack = true;
}
}
else
{
CanAttack = true;
}
if (Distance == 0)
{
Distance = 30;
}
if (CanAttack)
{
if (Physics.Raycast(ray, out hit, Distance))
{
print(hit.transform.gameObject);
FindSomething(hit.transform.gameObject);

}
}
}
else
{
// Without a click and without a current target, PS is asked to check for nearby targets.
if(InteractionObject==null)
{
PS.IfHaveNearTargets();
}
}
}
else
{
if(InteractionObject==null)
{
StopInteractive();
}
}
// While a circle button is held (CircleDown), the action whose flag IneractiveWithObjects set
// advances its timer each frame.
if(CircleDown&&ISCollectTree)
{
CollectTree();
}
if(CircleDown&&IsCollectTree2)
{
CollectTree2();
}
if(CircleDown&&IsSmash)
{
Smash();
}
if(CircleDown&&IsCollectCorpse)
{
CollectCorpse();
}
if(InteractionObject==null)
{
StopInteractive();
}
// After StartTimerOpenChooseWindow has been on for more than 2 seconds, the equipment chooser
// opens and the timer is reset.
if(StartTimerOpenChooseWindow)
{
TimerOpenChooseWindow+=Time.deltaTime;
if(TimerOpenChooseWindow>2)
{
OpenChooseEquipment();
ChooseIcon.SetActive(true);
TimerOpenChooseWindow = 0;
StartTimerOpenChooseWindow = false;
}
}
// While StartTorchTimer is on, the held torch loses one durability step every 60 seconds through
// ShowDurability.
if(StartTorchTimer)
{
TorchTimer+=Time.deltaTime;
if(TorchTimer>=60)
{
ShowDurability(WeaponOnHand);
TorchTimer = 0;
}
}
// Killed animals respawn one at a time, in queue order. The timer counts up to 200 and, once at
// 120 or more, waits until the head entry's spawn point is over 200 units from the player; then
// that animal is recreated by name and the timer restarts. Example: while the player stays 150
// units from the head spawn point, it and every later entry wait.
if(KdNameObject.Count>0)
{
if(TimerKdObject<200)
{
TimerKdObject +=Time.deltaTime;
}
if(TimerKdObject>=120)
{
if(Vector3.Distance(KdPositionObject[0].position,transform.position)>200)
{
switch(KdNameObject[0])
{
case "Monkey":
InstantiateAnimal(Monkey, KdPositionObject[0]);
break;
case "Crocodile":
InstantiateAnimal(Crocodile, KdPositionObject[0]);
break;
case "Elefant":
InstantiateAnimal(Elefant, KdPositionObject[0]);
break;
case "Panther":
InstantiateAnimal(Panther, KdPositionObject[0]);
break;
case "Rhino":
InstantiateAnimal(Rhino, KdPositionObject[0]);
break;
}
KdPositionObject.Remove(KdPositionObject[0]);
KdNameObject.Remove(KdNameObject[0]);
TimerKdObject = 0;
}
}
}
// Gathered objects recover the same way, oldest first, through ObjectScript.Recovery. Bushes are
// measured where they stand. Other objects are measured from a point 10000 units above them, which
// matches the 10000-unit drop Collect uses to hide pickups.
if(KdNature.Count>0)
{
if(TimerKdNature<200)
{
TimerKdNature +=Time.deltaTime;
}
if(TimerKdNature>=120f)
{
if(KdNature[0].tag == "Bush")
{
if(Vector3.Distance(KdNature[0].transform.position,transform.position)>200)
{
KdNature[0].GetComponent<ObjectScript>().Recovery();
KdNature.Remove(KdNature[0]);
TimerKdNature = 0;
}
}
else
{
if(Vector3.Distance(KdNature[0].transform.position+new Vector3(0,10000,0),transform.position)>200)
{
KdNature[0].GetComponent<ObjectScript>().Recovery();
KdNature.Remove(KdNature[0]);
TimerKdNature = 0;
}
}
}
}
// Fish within 1000 units are active and the rest are disabled; within 100 units FishStartRun is
// called every frame.
for (int i = 0; i < Fishes.Length; i++)
{
float Distance = Vector3.Distance(transform.position, Fishes[i].transform.position);
if (Distance < 1000)
{
Fishes[i].SetActive(true);
if (Distance < 100)
{
Fishes[i].GetComponent<FishScript>().FishStartRun();
}
}
else
{
Fishes[i].SetActive(false);
}
}
}
/// <summary>
/// Routes a clicked object by tag. An Animal becomes CurrentEnemy and is attacked only when the
/// held item is meant for attack. Fire opens cooking, and House or Furniture is animated; both
/// require the object to be within 15 units. Any other tag listed in ObjectsTag within 30 units
/// becomes InteractionObject and opens the gathering menu. IsInteractive is cleared right after
/// use, so each click starts from false.
/// </summary>
public void FindSomething(GameObject something)
{
if(something.tag == "Animal")
{
CurrentEnemy = something;
if (WeaponOnHand != null&& WeaponOnHand.GetComponent<EquipmentScript>() != null && WeaponOnHand.GetComponent<EquipmentScript>().IsForAttack)
{
ArmSc.PlayerAnimation("attack1");
ArmSc.InAttack = true;
}
}
else if(something.tag == "Fire")
{
if(Vector3.Distance(transform.position,something.transform.position)<15)
{
CraftFoodContr.OpenCraft();
}
}
else if(something.tag == "House" || something.tag == "Furniture")
{
if(Vector3.Distance(transform.position,something.transform.position)<15)
{
FurContr.AnimateFurniture(something);
}
}
else
{
if (Vector3.Distance(transform.position, something.transform.position) <= 30)
{
for (int i = 0; i < ObjectsTag.Length; i++)
{
if (ObjectsTag[i] == something.tag)
{
IsInteractive = true;
break;
}}
if (IsInteractive)
{
InteractionObject = something;
IneractiveWithObjects(something.tag);
IsInteractive = false;
}}}}
/// <summary>
/// Called every frame in sea water. The breath bar updates every 0.1 seconds. Everything else runs
/// once on entry, guarded by OneWater: breath UI, underwater sound and low-pass filter, translucent
/// sea surface, underwater skybox and tinted light, hidden clouds and bloom. A held torch is taken
/// off the arm.
/// </summary>
public void PlayerInSeaWater()
{
BreathTimer+=Time.deltaTime;
if(BreathTimer>=0.1)
{
PlayerInter.ShowProgressBreath();
BreathTimer = 0;
}
// Adding 1 with ++ lifts an intensity of 0.5 to 1.5, so the check stops firing after one step.
if(RenderSettings.ambientIntensity<=0.7f)
{
RenderSettings.ambientIntensity++;
}
if(OneWater==false)
{
OneWater = true;
PlayerInter.progressBreath.transform.parent.gameObject.SetActive(true);
ArmSc.UnderWaterSource.enabled = true;
ArmSc.PlayerAnimation("NoArms");
ArmSc.Anim.SetBool("InWater",true);
ArmSc.GetComponent<AudioLowPassFilter>().enabled = true;
SeaWater.GetComponent<MeshRenderer>().material.SetFloat("_Opaqueness",0.6f);
RenderSettings.skybox = UnderWater;
IslandDayLight.GetComponent<Light>().color = new Color(0.32f,0.57f,0.87f,1);
RenderSettings.ambientLight = new Color(0.006f,0.24f,0.46f,1);
TimeG.Clouds.gameObject.SetActive(false);
BO.enabled = true;
if(WeaponOnHand!=null)
{
if(WeaponOnHand.name.Contains("Torch"))
{
WeaponOnHand.GetComponent<EquipmentScript>().OnPlayer = false;
ArmSc.OutArm();
}
}
ArmSc.PlayPlayerSound("OutWater");
}
}
/// <summary>
/// Reverses either water entry: clears the water flags and OneWater, refills both breath bars to 1,
/// and restores the sea surface, clouds, day skybox and sun colour through TimeG.SetLightColor.
/// </summary>
public void PlayerOutSeaWater()
{
InSeaWater = false;
InFreshWater = false;
OneWater = false;
BO.enabled = false;
PlayerInter.progressBreath.transform.parent.gameObject.SetActive(false);
PlayerInter.progressBreath.fillAmount = 1;
PlayerInter.pBreath.fillAmount = 1;
SeaWater.GetComponent<MeshRenderer>().material.SetFloat("_Opaqueness",1);
TimeG.Clouds.gameObject.SetActive(true);
ArmSc.UnderWaterSource.enabled = false;
ArmSc.PlayerAnimation("Walk");
ArmSc.Anim.SetBool("InWater",false);
ArmSc.GetComponent<AudioLowPassFilter>().enabled = false;
RenderSettings.skybox = DaySkybox;
// Subtracting 1 from an intensity above 1.4 undoes the +1 applied on entry.
if(RenderSettings.ambientIntensity>1.4f)
{
RenderSettings.ambientIntensity--;
}
TimeG.SetLightColor();
ArmSc.PlayPlayerSound("OutWater");
}
/// <summary>
/// Same as the sea version with a greener tint, but clouds stay on. It also sets InFreshWater
/// itself, and Update runs the exit only while that flag is false.
/// </summary>
public void PlayerInFreshWater()
{
BreathTimer+=Time.deltaTime;
if(BreathTimer>=0.1)
{
PlayerInter.ShowProgressBreath();
BreathTimer = 0;
}
if(RenderSettings.ambientIntensity<=0.7f)
{
RenderSettings.ambientIntensity++;
}
if(OneWater==false)
{
InFreshWater = true;
OneWater = true;
PlayerInter.progressBreath.transform.parent.gameObject.SetActive(true);
ArmSc.UnderWaterSource.enabled = true;
ArmSc.PlayerAnimation("NoArms");
ArmSc.Anim.SetBool("InWater",true);
ArmSc.GetComponent<AudioLowPassFilter>().enabled = true;
SeaWater.GetComponent<MeshRenderer>().material.SetFloat("_Opaqueness",0.6f);
RenderSettings.skybox = UnderWater;
IslandDayLight.GetComponent<Light>().color = new Color(0,0.59f,0.74f,1);
RenderSettings.ambientLight = new Color(0.09f,0.23f,0.4f,1);
BO.enabled = true;
if(WeaponOnHand!=null)
{
if(WeaponOnHand.name.Contains("Torch"))
{
WeaponOnHand.GetComponent<EquipmentScript>().OnPlayer = false;
ArmSc.OutArm();
}
}
ArmSc.PlayPlayerSound("OutWater");
}
}
/// <summary>
/// Attacks along a ray straight out of the camera rather than through the pointer. Melee attack
/// items swing at once. A bow plays its attack only when the ray hits an Animal, and it needs the
/// arrow icon worn with arrows in stock; otherwise CantShot flashes the quiver. A hit Animal
/// becomes CurrentEnemy with InAttack set.
/// </summary>
public void PlayerAttack()
{
Ray ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
Debug.DrawRay(ray.origin, ray.direction * 1000, Color.green);
if(WeaponOnHand!=null)
{
if(WeaponOnHand.GetComponent<EquipmentScript>()!=null&&WeaponOnHand.GetComponent<EquipmentScript>().IsForAttack)
{
if(!WeaponOnHand.name.Contains("Bow"))
{
ArmSc.PlayerAnimation("attack1");
}
}
}
RaycastHit hit;
float Distance = 30;
if (WeaponOnHand != null)
{
Distance = WeaponOnHand.GetComponent<EquipmentScript>().EDistance;
}
bool CanAttack;
if (WeaponOnHand != null)
{
if (WeaponOnHand.name.Contains("cloneIcon_WoodBow")|| WeaponOnHand.name.Contains("cloneIcon_BoneBow"))
{
if (Icons[29].GetComponent<EquipmentScript>().OnPlayer && PlayerObjects.ContainsKey("Arrow"))
{
CanAttack = true;
}
else
{
CanAttack = false;
StartCoroutine(CantShot());
}
}
else
{
CanAttack = true;
}
}
else
{
CanAttack = true;
}
print(CanAttack);
if(Distance==0)
{
Distance = 30;
}
if(CanAttack)
{
Debug.DrawRay(Camera.main.transform.position, Camera.main.transform.forward);

if (Physics.Raycast(ray, out hit, Distance))
{
print(hit.collider.gameObject.tag);
if (hit.collider.gameObject.tag == "Animal")
{
if(WeaponOnHand!=null)
{
if(WeaponOnHand.name.Contains("Bow"))
{
ArmSc.PlayerAnimation("attack1");
}
}
CurrentEnemy = hit.collider.gameObject;
ArmSc.InAttack = true;
}
}
}
	}
	/// <summary>
	/// Wears each worn head, body, upper-leg and lower-leg item down by one step. The pieces are
	/// gathered into a separate list first, because ShowDurability can remove an item from
	/// Equipment while it runs.
	/// </summary>
	public void SetDurabilityClothes()
	{
		List<GameObject> ClothesObj = new List<GameObject> ();
		for (int i = 0; i < Equipment.Count; i++)
		{
			EquipmentScript ES = Equipment[i].GetComponent<EquipmentScript>();
			if (ES.OnPlayer)
			{
				if (ES.ESlot == "Head" || ES.ESlot == "Body" || ES.ESlot == "HightLeg" || ES.ESlot == "BottomLeg")
				{
					ClothesObj.Add(Equipment[i]);
				}
			}
		}
		// Each collected piece gets exactly one durability step per call.
		for (int i = 0; i < ClothesObj.Count; i++)
		{
			ShowDurability(ClothesObj[i]);
		}
	}
/// <summary>
/// Lowers the Durability bar by 1/EDurability; with EDurability 50 each call removes 0.02, so a
/// full item lasts 50 calls. A torch below 0.2 drops straight to 0. Only icons whose bar is active
/// wear at all. At 0, an icon with an equipment tag is taken off the hand if held, removed from
/// Equipment and the save counts, and destroyed.
/// </summary>
public void ShowDurability(GameObject Icon)
{
Image Durability = Icon.transform.FindChild("Durability").GetComponent<Image>();
if(Durability.gameObject.activeSelf)
{
if(Icon.name.Contains("Torch")&&Durability.fillAmount<0.2f)
{
Durability.fillAmount = 0;
}
else
{
Durability.fillAmount = Durability.fillAmount-(1f/Icon.GetComponent<EquipmentScript>().EDurability);
}
if(Durability.fillAmount<=0)
{
for(int j = 0;j<ClothesTags.Length;j++)
{
if(Icon.tag == ClothesTags[j])
{
if(WeaponOnHand == Icon)
{
WeaponOnHand = null;
ArmSc.OutArm();
}
Equipment.Remove(Icon);
EquipmentOnPlayer.Remove(Icon);
string YName = "Icon_"+Icon.GetComponent<EquipmentScript>().EName;
if(EquipmentForSave.ContainsKey(YName))
{
EquipmentForSave[YName]-=1;
if(EquipmentForSave[YName]<=0)
{
EquipmentForSave.Remove(YName);
}
}
// The selection frame is moved back to the panel first, so it is not destroyed along with the icon
// it may sit on.
Frame.transform.SetParent(ObjectPanel.transform);
// Destroy takes effect at the end of the frame, so Icon's components are still readable for the
// key below.
Destroy(Icon);
string Key = Icon.GetComponent<EquipmentScript>().EName;
// The stack count drops by one; a key already at 0 is removed instead.
if(PlayerObjects.ContainsKey(Key))
{
if(PlayerObjects[Key]>0)
{
PlayerObjects[Key]-=1;
}
else
{
PlayerObjects.Remove(Key);
}
}

}
}
}
}
}
/// <summary>
/// Worn armour protection adds up to a percentage of damage absorbed, with hp = HP - (damage -
/// Protection*damage/100), rounded. Example: HP 100, damage 20 and Protection 25 give 100 - (20 -
/// 5) = 85. StopHP blocks both the damage and the blood effect.
/// </summary>
public void ClothesDefense(int damage)
{
int Protection = 0;
for(int i =0;i<Equipment.Count;i++)
{
EquipmentScript ES = Equipment[i].GetComponent<EquipmentScript>();
if(ES.OnPlayer)
{
if(ES.ESlot == "Head"||ES.ESlot == "Body"||ES.ESlot == "HightLeg"||ES.ESlot == "BottomLeg")
{
Protection+= ES.EProtection;
}
}
}
if (StopHP == false)
{
float Reduction = damage;
float hp = HP - (damage - (Protection * Reduction) / 100);
Blood.ShowImage();
HP = Mathf.RoundToInt(hp);
}
}
/// <summary>
/// Toggles the aim and quiver UI together, then refreshes the count text.
/// </summary>
public void ShowQuiver(bool a)
{
Aim.SetActive(a);
InventoryQuiver.SetActive(a);
ShowQuiverArrow();
}
/// <summary>
/// Shows the arrow count when arrows (Icons[29]) are worn and in stock; otherwise the bolt count
/// for Icons[30]; otherwise blank text.
/// </summary>
public void ShowQuiverArrow()
{
if(Icons[29].GetComponent<EquipmentScript>().OnPlayer&&PlayerObjects.ContainsKey("Arrow"))
{
ArrowQuiverCount.text = string.Empty + PlayerObjects["Arrow"];
}
else if (Icons[30].GetComponent<EquipmentScript>().OnPlayer && PlayerObjects.ContainsKey("Bolt"))
{
ArrowQuiverCount.text = string.Empty + PlayerObjects["Bolt"];
}
else
{
ArrowQuiverCount.text = string.Empty;
}
}
/// <summary>
/// Flashes the quiver background and its second child red, white, red, white, 0.2 seconds apart, as
/// feedback for a blocked shot.
/// </summary>
public IEnumerator CantShot()
{
Image I = InventoryQuiver.transform.GetChild(1).GetComponent<Image>();
InventoryQuiver.GetComponent<Image>().color = new Color(1,0.44f,0.44f,1);
I.GetComponent<Image>().color = new Color(1,0.44f,0.44f,1);
yield return new WaitForSeconds(0.2f);
InventoryQuiver.GetComponent<Image>().color = new Color(1,1,1,1);
I.GetComponent<Image>().color = new Color(1,1,1,1);
yield return new WaitForSeconds(0.2f);
InventoryQuiver.GetComponent<Image>().color = new Color(1,0.44f,0.44f,1);
I.GetComponent<Image>().color = new Color(1,0.44f,0.44f,1);
yield return new WaitForSeconds(0.2f);
InventoryQuiver.GetComponent<Image>().color = new Color(1,1,1,1);
I.GetComponent<Image>().color = new Color(1,1,1,1);
}
/// <summary>
/// Resets every button and gather flag, then builds the circle menu for one tag. Small items get
/// Collect; trees get Collect (when resources remain) and Cut Down; trunks get Cut Down; big stones
/// get Smash; corpses get Collect and Tear Off; bushes and sand get Collect. Tool-dependent buttons
/// start disabled and are enabled when the held item has the matching IsFor flag. Timer is zeroed
/// so a new target starts from nothing.
/// </summary>
private void IneractiveWithObjects(string ObjTag)
{
Interaction.SetActive(false);
Circle1.SetActive(false);
Circle2.SetActive(false);
Circle3.SetActive(false);
Circle4.SetActive(false);
CutDownBtn.SetActive(false);
CollectBtn.SetActive(false);
CollectWaterBtn.SetActive(false);
TearOffBtn.SetActive(false);
SmashBtn.SetActive(false);
ISCollectTree = false;
IsCollectTree2 = false;
IsSmash = false;
IsCollectCorpse = false;
IsSbor = false;
IsCollectBush = false;
IsCollectSand = false;
IsSborCorpse = false;
Timer = 0;
if(ObjTag == "Wood"||ObjTag == "LittelStone"||ObjTag == "Leaf"||ObjTag == "Stick")
{
Interaction.SetActive(true);
Circle1.SetActive(true);
ActivateButton(CollectBtn,Circle1);
IsSbor = true;
}
else if(ObjTag == "Trees")
{
// A tree with HP 0 has already been cut, so the menu closes instead.
ISCollectTree = true;
if(InteractionObject.GetComponent<ObjectScript>().HP>0)
{
Circle1.SetActive(true);
if (InteractionObject.GetComponent<ObjectScript>().ObjResCount > 0)
{
ActivateButton(CollectBtn, Circle1);
}
else
{
Circle1.SetActive(false);
}
Circle2.SetActive(true);
ActivateButton(CutDownBtn,Circle2);CutDownBtn.GetComponent<Button>().interactable = false;if(WeaponOnHand!=null&&WeaponOnHand.GetComponent<EquipmentScript>().IsForTree){CutDownBtn.GetComponent<Button>().interactable = true;}
}
else
{
StopInteractive();
}
Interaction.SetActive(true);
}
else if(ObjTag == "TreesTrunk")
{
if(InteractionObject.GetComponent<ObjectScript>().HP>0)
{
Circle2.SetActive(true);
IsCollectTree2= true;
ActivateButton(CutDownBtn,Circle2);CutDownBtn.GetComponent<Button>().interactable = false;if(WeaponOnHand!=null&&WeaponOnHand.GetComponent<EquipmentScript>().IsForTree){CutDownBtn.GetComponent<Button>().interactable = true;}
Interaction.SetActive(true);
}
else
{
StopInteractive();
}
}
// This starts a new if chain; the tags are distinct, so at most one branch matches overall.
if(ObjTag == "BigStone")
{
if(InteractionObject.GetComponent<ObjectScript>().HP>0)
{
// With no held item the Smash button stays visible but disabled; with an item not meant for stone
// the menu closes.
Circle1.SetActive(true);ActivateButton(SmashBtn,Circle1);SmashBtn.GetComponent<Button>().interactable = false;if(WeaponOnHand!=null){if(WeaponOnHand.GetComponent<EquipmentScript>().IsForStone){SmashBtn.GetComponent<Button>().interactable = true;IsSmash = true;}else{StopInteractive();}}
Interaction.SetActive(true);
}
else
{
StopInteractive();
}
}
else if(ObjTag == "Corpse")
{bool CanCollect = false;bool CanDo = false;
// The corpse menu stays open if there is something to collect or a corpse tool can tear off skin;
// with neither, it closes.
if (InteractionObject.GetComponent<ObjectScript>().ObjResCount > 0)
{
Circle1.SetActive(true);
ActivateButton(CollectBtn, Circle1);
CanCollect = true;
IsSborCorpse = true;
}
else
{
Circle1.SetActive(false);
}
if (InteractionObject.GetComponent<ObjectScript>().HP>0)
{
Circle2.SetActive(true);
ActivateButton(TearOffBtn,Circle2);TearOffBtn.GetComponent<Button>().interactable = false;if(WeaponOnHand!=null&&WeaponOnHand.GetComponent<EquipmentScript>().IsForCorpse){CanDo = true;TearOffBtn.GetComponent<Button>().interactable = true;}
}
IsCollectCorpse = true;
if(CanCollect==false&&CanDo == false)
{
StopInteractive();
}
else
{
Interaction.SetActive(true);
}
}
else if(ObjTag == "Bush")
{
// A bush with no berries left closes the menu straight away.
IsCollectBush = true;
if(InteractionObject.GetComponent<ObjectScript>().ObjResCount>0)
{
IsCollectBush = true;
Circle1.SetActive(true);
ActivateButton(CollectBtn,Circle1);
Interaction.SetActive(true);
}
else
{
StopInteractive();
}
}
else if(ObjTag == "Sand")
{
if(InteractionObject.GetComponent<ObjectScript>().ObjResCount>0)
{
IsCollectSand = true;
Circle1.SetActive(true);
ActivateButton(CollectBtn,Circle1);
Interaction.SetActive(true);
}
else
{
StopInteractive();
}
}
}
/// <summary>
/// Closes the gathering menu and forgets the target, also removing it from PS.NearTargets. Buttons
/// that ActivateButton parented to a circle are moved back under Interaction, so they stay reusable
/// after the circles are disabled.
/// </summary>
public void StopInteractive()
{
if(PS.NearTargets.Contains(InteractionObject))
{
PS.NearTargets.Remove(InteractionObject);
}
InteractionObject = null;
CircleDown = false;
if(Interaction.activeSelf)
{
CircleDown = false;
ArmSc.PlayerAnimation("idle");
CutDownBtn.SetActive(false);
CollectBtn.SetActive(false);
CollectWaterBtn.SetActive(false);
TearOffBtn.SetActive(false);
SmashBtn.SetActive(false);
CircleAnimation.SetActive(false);
Circle1.SetActive(false);
Circle2.SetActive(false);
Circle3.SetActive(false);
Circle4.SetActive(false);
if(Interaction.activeSelf)
{
FPS.DontRotate = false;
Interaction.SetActive(false);
// Each circle holds at most one button as its first child.
if(Circle1.transform.childCount!=0)
{
Circle1.transform.GetChild(0).transform.parent = Interaction.transform;
}if(Circle2.transform.childCount!=0)
{
Circle2.transform.GetChild(0).transform.parent = Interaction.transform;
}if(Circle3.transform.childCount!=0)
{
Circle3.transform.GetChild(0).transform.parent = Interaction.transform;
}if(Circle4.transform.childCount!=0)
{
Circle4.transform.GetChild(0).transform.parent = Interaction.transform;
}
}
}
}
 /// <summary>
 /// Places a button at a circle's position and parents it there; StopInteractive reverses the
 /// parenting.
 /// </summary>
 private void ActivateButton(GameObject Btn,GameObject Btnpositions)
 {
 Btn.SetActive(true);
 Btn.transform.position = Btnpositions.transform.position;
 Btn.transform.SetParent(Btnpositions.transform);
 }
/// <summary>
/// Each call takes one berry while the bush has resources. When it reaches 0, the bush is queued in
/// KdNature for recovery and the menu closes. Example: ObjResCount 3 yields berries on three calls,
/// and the third call also queues the bush.
/// </summary>
public void CollectBush()
	{
		CircleAnimation.SetActive(false);
		if (InteractionObject.GetComponent<ObjectScript>().ObjResCount > 0)
		{
			ArmSc.PlayerAnimation("GetLeaf");
			ArmSc.PlayerAnimation("idle");
			if (!PlayerObjects.ContainsKey("Berries"))
			{
				PlayerObjects["Berries"] = 1;
			}
			else
			{
				PlayerObjects["Berries"] += 1;
			}
			InteractionObject.GetComponent<ObjectScript>().ObjResCount -= 1;
			ShowNewItem("Berries");
		}
		if (InteractionObject.GetComponent<ObjectScript>().ObjResCount == 0)
		{
			KdNature.Add(InteractionObject);
			StopInteractive();
		}
	}
	/// <summary>
	/// One call takes one sand, hides the patch's mesh and collider, queues it for recovery and
	/// closes the menu.
	/// </summary>
	public void CollectSand()
	{
		if (InteractionObject.GetComponent<ObjectScript>().ObjResCount > 0)
		{
			ArmSc.PlayerAnimation("idle");
			if (!PlayerObjects.ContainsKey("Sand"))
			{
				PlayerObjects["Sand"] = 1;
			}
			else
			{
				PlayerObjects["Sand"] += 1;
			}
			InteractionObject.GetComponent<ObjectScript>().ObjResCount -= 1;
			CircleAnimation.SetActive(false);
			ShowNewItem("Sand");
			InteractionObject.GetComponent<MeshRenderer>().enabled = false;
			InteractionObject.GetComponent<MeshCollider>().enabled = false;
			KdNature.Add(InteractionObject);
			StopInteractive();
		}
	}
	/// <summary>
	/// Collecting from a tree gives one leaf per call, and sometimes fruit as well. When resources
	/// reach 0, the collect circle is hidden and the tree is queued once for recovery. The menu
	/// stays open, so the tree can still be cut.
	/// </summary>
	public void SborTree()
	{
		if(CircleName == "Collect")
		{
			CircleAnimation.SetActive(false);
			if(InteractionObject.GetComponent<ObjectScript>().ObjResCount>0)
			{
				ArmSc.PlayerAnimation("GetLeaf");
				ArmSc.PlayerAnimation("idle");
				InteractionObject.GetComponent<ObjectScript>().ObjResCount--;
				if(!PlayerObjects.ContainsKey("Leaf"))
				{
					PlayerObjects["Leaf"]=1;
				}
				else
				{
					PlayerObjects["Leaf"]+=1;
				}
				if(InteractionObject.name.Contains("palm3"))
				{
					// Random.Range(0f,10f) above 3 happens about 70% of the time; palm3 trees then
					// give a coconut and other trees a banana, and both items are shown one after
					// the other.
					if(Random.Range(0f,10f)>3)
					{
						if(!PlayerObjects.ContainsKey("Coconut"))
						{
							PlayerObjects["Coconut"]=1;
						}
						else
						{
							PlayerObjects["Coconut"]+=1;
						}
						string[]IArray = new string[2]{"Leaf","Coconut"};
						StartCoroutine(ShowManyItems(IArray));
					}else
					{ShowNewItem("Leaf");}
				}
				else
				{
					if(Random.Range(0f,10f)>3)
					{
						if(!PlayerObjects.ContainsKey("Banana"))
						{
							PlayerObjects["Banana"]=1;
						}
						else
						{
							PlayerObjects["Banana"]+=1;
						}
						string[]IArray = new string[2]{"Leaf","Banana"};
						StartCoroutine(ShowManyItems(IArray));
					}else
					{ShowNewItem("Leaf");}
				}
			}
		}
		if(InteractionObject.GetComponent<ObjectScript>().ObjResCount==0)
		{
			ArmSc.PlayerAnimation("idle");
			Circle1.transform.GetChild(0).gameObject.SetActive(false);
			Circle1.SetActive(false);
			CircleAnimation.SetActive(false);
			if(!KdNature.Contains(InteractionObject))
			{
				KdNature.Add(InteractionObject);
			}
		}
	}
/// <summary>
/// Called every frame while Cut Down is held with a tree tool. Then the tree's HP becomes 0 and its
/// TreeChild is replaced by a physics clone tagged TreesTrunk, which can be cut again. The original
/// child is hidden and dropped 10000 units, and the tree is queued for recovery.
/// </summary>
private void CollectTree()
{
if(CircleName == "CutDown")
{
if(WeaponOnHand!=null&&WeaponOnHand.GetComponent<EquipmentScript>().IsForTree)
{
bool ItemWasShow =  false;
ArmSc.PlayerAnimation("GetTree1");
// Timer grows at twice real time, so SborTime 2 needs 1 second of holding.
Timer+=Time.deltaTime*2;
if(Timer>SborTime)
{
ArmSc.PlayerAnimation("idle");
InteractionObject.GetComponent<ObjectScript>().HP = 0;
InteractionObject.GetComponent<BoxCollider>().enabled = false;
ItemWasShow = true;
if(ItemWasShow)
{
GameObject TC = InteractionObject.GetComponent<ObjectScript>().TreeChild;
GameObject CloneStantiate = Instantiate(TC,TC.transform.position,TC.transform.rotation)as GameObject;
// The trunk tag makes IneractiveWithObjects offer only Cut Down for the fallen piece, and the
// added ObjectScript is initialized so its HP check passes.
CloneStantiate.tag = "TreesTrunk";
CloneStantiate.AddComponent<Rigidbody>();
CloneStantiate.AddComponent<BoxCollider>();
CloneStantiate.AddComponent<ObjectScript>();
CloneStantiate.GetComponent<ObjectScript>().Initialization();
CloneStantiate.GetComponent<Rigidbody>().isKinematic = false;
if(CloneStantiate.GetComponent<BoxCollider>()!=null)
{
CloneStantiate.GetComponent<BoxCollider>().enabled = true;
}
if(CloneStantiate.GetComponent<MeshCollider>()!=null)
{
CloneStantiate.GetComponent<MeshCollider>().enabled = true;
}
CloneStantiate.transform.SetParent(TC.transform.parent);
CloneStantiate.transform.localScale = TC.transform.localScale;
	TC.transform.position += new Vector3(0,-10000,0);
TC.GetComponent<MeshRenderer>().enabled = false;
}
Timer = 0;
KdNature.Add(InteractionObject);
StopInteractive();
}
}
}
}
/// <summary>
/// Cutting a fallen trunk also takes 1 second of holding. It spawns two wood pieces: one at the
/// trunk, and one offset 10 units in the trunk's local space. Both are named cloneWood so Collect
/// adds them as Wood. The trunk itself is destroyed.
/// </summary>
private void CollectTree2()
{
if(CircleName=="CutDown")
{
if(WeaponOnHand!=null&&WeaponOnHand.GetComponent<EquipmentScript>().IsForTree)
{
ArmSc.PlayerAnimation("GetTree2");
Timer+=Time.deltaTime*2;
if(Timer>SborTime)
{
ArmSc.PlayerAnimation("idle");
InteractionObject.GetComponent<ObjectScript>().HP-=1;
GameObject CloneStantiate = Instantiate(palmwood, InteractionObject.transform.position, InteractionObject.transform.rotation)as GameObject;
CloneStantiate.SetActive(true);
CloneStantiate.name = "cloneWood";
GameObject CloneStantiate2 = Instantiate(palmwood, InteractionObject.transform.position, InteractionObject.transform.rotation)as GameObject;
CloneStantiate2.transform.SetParent(InteractionObject.transform);
// Parenting before the offset makes the 10 units follow the trunk's rotation and scale;
// unparenting keeps the clone alive after the trunk is destroyed.
CloneStantiate2.transform.localPosition+= new Vector3(0,10,0);CloneStantiate2.transform.SetParent(null);
CloneStantiate2.SetActive(true);
CloneStantiate2.name = "cloneWood";
Destroy(InteractionObject);
StopInteractive();
Timer = 0;
}
}
}
}
/// <summary>
/// One second of holding smashes a big stone into two cloneStone pieces, one 10 units above and one
/// 10 units along x, plus sometimes a cloneIron piece. The big stone is hidden and queued for
/// recovery.
/// </summary>
private void Smash()
{
if(CircleName == "Smash")
{
ArmSc.PlayerAnimation("kirck");
Timer+=Time.deltaTime*2;
if(Timer>SborTime)
{
ArmSc.PlayerAnimation("idle");
InteractionObject.GetComponent<ObjectScript>().HP-=1;
GameObject CloneStantiate = Instantiate(childStone, InteractionObject.transform.position+new Vector3(0,10,0), InteractionObject.transform.rotation)as GameObject;
CloneStantiate.SetActive(true);
CloneStantiate.name = "cloneStone";
GameObject CloneStantiate2 = Instantiate(childStone, InteractionObject.transform.position, InteractionObject.transform.rotation)as GameObject;
CloneStantiate2.transform.SetParent(InteractionObject.transform);
CloneStantiate2.transform.position+= new Vector3(10,0,0);CloneStantiate2.transform.SetParent(null);
CloneStantiate2.SetActive(true);
CloneStantiate2.name = "cloneStone";
// The integer Random.Range excludes its maximum, so it returns -1 or 0; iron drops on 0, about
// half the time.
int IronChance = Random.Range(-1,1);print(IronChance);
if(IronChance>=0)
{
GameObject CloneStantiate3 = Instantiate(childIron, InteractionObject.transform.position, InteractionObject.transform.rotation)as GameObject;
CloneStantiate3.transform.SetParent(InteractionObject.transform);
CloneStantiate3.transform.position+= new Vector3(2,2,0);CloneStantiate3.transform.SetParent(null);
CloneStantiate3.SetActive(true);
CloneStantiate3.name = "cloneIron";
}
InteractionObject.GetComponent<MeshRenderer>().enabled = false;
InteractionObject.GetComponent<MeshCollider>().enabled = false;
KdNature.Add(InteractionObject);
StopInteractive();
Timer = 0;
}
}
}
/// <summary>
/// Each collect takes one from ObjResCount and adds the corpse's full Meat, Bone, Wool and Fat
/// amounts. Only the non-zero ones are listed, and ShowManyItems shows them one per second.
/// </summary>
public void SborCorpse()
{
ObjectScript OS = InteractionObject.GetComponent<ObjectScript>();
if(InteractionObject.GetComponent<ObjectScript>().ObjResCount>0)
{
List<string>SList = new List<string>();
InteractionObject.GetComponent<ObjectScript>().ObjResCount--;
if(OS.Meat>0)
{
if(!PlayerObjects.ContainsKey("Meat"))
{
PlayerObjects["Meat"] = OS.Meat;
}
else
{
PlayerObjects["Meat"]+= OS.Meat;
}
SList.Add("Meat");
}
if(OS.Bone>0)
{
if(!PlayerObjects.ContainsKey("Bone"))
{
PlayerObjects["Bone"] = OS.Bone;
}
else
{
PlayerObjects["Bone"]+=OS.Bone;
}
SList.Add("Bone");
}
if(OS.Wool>0)
{
if(!PlayerObjects.ContainsKey("Wool"))
{
PlayerObjects["Wool"] = OS.Wool;
}
else
{
PlayerObjects["Wool"]+=OS.Wool;
}
SList.Add("Wool");
}
if(OS.Fat>0)
{
if(!PlayerObjects.ContainsKey("Fat"))
{
PlayerObjects["Fat"] = OS.Fat;
}
else
{
PlayerObjects["Fat"]+=OS.Fat;
}
SList.Add("Fat");
}
string[]IArray = new string[SList.Count];
for(int i = 0;i<SList.Count;i++)
{
IArray[i] = SList[i];
}
StartCoroutine(ShowManyItems(IArray));
Circle1.SetActive(false);
CircleAnimation.SetActive(false);
}
}
/// <summary>
/// Tear Off needs a corpse tool. Timer runs at real time here, so SborTime 2 takes 2 seconds. The
/// skin is then added and the corpse's HP set to 0.
/// </summary>
private void CollectCorpse()
{
if(InteractionObject!=null)
{
ObjectScript OS = InteractionObject.GetComponent<ObjectScript>();
if(CircleName == "TearOff")
{
if(WeaponOnHand!=null&&WeaponOnHand.GetComponent<EquipmentScript>().IsForCorpse)
{
if(InteractionObject.GetComponent<ObjectScript>().HP>0)
{
ArmSc.PlayerAnimation("corpse");
if(InteractionObject.GetComponent<ObjectScript>().HP<=0&&Circle2.activeSelf)
{
Circle2.SetActive(false);
CircleAnimation.SetActive(false);
CircleName = string.Empty;
}
Timer+=Time.deltaTime;
if(Timer>SborTime)
{
ArmSc.PlayerAnimation("idle");
if(OS.Skin>0)
{
if(!PlayerObjects.ContainsKey("Skin"))
{
PlayerObjects["Skin"]=OS.Skin;
}
else
{
PlayerObjects["Skin"]+=OS.Skin;
}
}
Timer = 0;
InteractionObject.GetComponent<ObjectScript>().HP = 0;
ShowNewItem("Skin");
}
}
else
{
Circle2.SetActive(false);
CircleAnimation.SetActive(false);
ArmSc.PlayerAnimation("idle");
}
}
// Any corpse at HP 0 is destroyed, and its name and spawn point are queued so Update can respawn
// that animal later.
if(OS.HP<=0)
{
KdNameObject.Add(InteractionObject.name);
// The corpse must still carry the AINavMesh from InstantiateAnimal, and its name is the bare
// prefab name set there.
KdPositionObject.Add(InteractionObject.GetComponent<AINavMesh>().Spawn);
Destroy(InteractionObject);
StopInteractive();
}
}
}
}
/// <summary>
/// Adds a picked-up object to PlayerObjects, keyed by its name. Dropped pieces are destroyed.
/// Anything else is hidden, frozen, dropped 10000 units and queued for recovery.
/// </summary>
public void Collect()
{
ArmSc.PlayPlayerSound("get");
string Key = InteractionObject.name;
// Any name containing Stone, other than the dropped cloneStone, counts as plain Stone.
if(Key.Contains("Stone")&&Key!="cloneStone")
{
Key = "Stone";
}
if(InteractionObject.name == "cloneWood"||InteractionObject.name == "cloneStone"||InteractionObject.name == "cloneIron"||InteractionObject.name == "cloneStick")
{
Destroy(InteractionObject);
string Key2 = string.Empty;
// Skipping the first 5 letters strips "clone", so cloneIron becomes Iron; the name is still
// readable because Destroy is deferred to the end of the frame.
for(int i = 5;i<InteractionObject.name.Length;i++)
{
Key2+=InteractionObject.name[i];
}
ShowNewItem(Key2);
if(!PlayerObjects.ContainsKey(Key2))
{
PlayerObjects[Key2] = 1;
}
else
{
PlayerObjects[Key2]+=1;
}
StopInteractive();
}
else
{
if(!PlayerObjects.ContainsKey(Key))
{
PlayerObjects[Key] = 1;
}
else
{
PlayerObjects[Key]+=1;
}
ShowNewItem(Key);
if(InteractionObject.GetComponent<BoxCollider>()!=null)
{
InteractionObject.GetComponent<BoxCollider>().enabled= false;
}
if(InteractionObject.GetComponent<MeshCollider>()!=null)
{
InteractionObject.GetComponent<MeshCollider>().enabled= false;
}
InteractionObject.GetComponent<MeshRenderer>().enabled = false;
if(InteractionObject.GetComponent<Rigidbody>()!=null)
{
InteractionObject.GetComponent<Rigidbody>().isKinematic = true;
}
// The 10000-unit drop is matched by Update's recovery check, which measures distance from 10000
// units above.
InteractionObject.transform.position= InteractionObject.transform.position+new Vector3(0,-10000,0);
KdNature.Add(InteractionObject);
StopInteractive();
}
}
/// <summary>
/// Shows the bottle amount and picks its sprite: above 50 uses sprites[2], 1 to 50 uses sprites[1],
/// and exactly 0 uses sprites[0].
/// </summary>
public void ViewBoutle(GameObject B)
{
B.transform.FindChild("Text").GetComponent<Text>().text = string.Empty+PlayerObjects["Boutle"];
GameObject BIcon = B.transform.FindChild("Boutle").gameObject;
if(PlayerObjects["Boutle"]>50)
{
BIcon.GetComponent<Image>().sprite = sprites[2];
}
if(PlayerObjects["Boutle"]>0&&PlayerObjects["Boutle"]<=50)
{
BIcon.GetComponent<Image>().sprite = sprites[1];
}
if(PlayerObjects["Boutle"]==0)
{
BIcon.GetComponent<Image>().sprite = sprites[0];
}
}
public Sprite[]sprites = new Sprite[3];
/// <summary>
/// Works only while the bottle is worn. In water it refills to 100. Out of water each drink removes
/// 25 and sets WATER to 100, so a full bottle gives four drinks (100, 75, 50, 25, 0).
/// </summary>
public void UseBoutle()
{
if(Icons[0].GetComponent<EquipmentScript>().OnPlayer == true)
{
if(PlayerInWater)
{
if(PlayerObjects["Boutle"]<=100)
{
ArmSc.PlayerAnimation("get water");
PlayerObjects["Boutle"]= 100;
ShowNewItem("Boutle");
ViewBoutle(Icons[0]);
}
}
else
{
if(PlayerObjects["Boutle"]>0)
{
ArmSc.PlayerAnimation("drink water");
PlayerObjects["Boutle"]-= 25;
WATER = 100;
PlayerInter.ShowProgress();
ViewBoutle(Icons[0]);
}
}
}
}
/// <summary>
/// Uses the selected icon. Food is eaten, equipment is put on after freeing its slot, and Arrow or
/// Bolt is loaded into the quiver in place of the other. Each path ends in EndOfUseObject to redraw
/// the inventory.
/// </summary>
public void UseObject()
{
if(Inventory.activeSelf)
{
ArmSc.PlayPlayerSound("buttonSnd");
}
if(CurrentObject!=null&&CurrentObject.name!="Icon_Arrow"&&CurrentObject.name!="Icon_Bolt")
{
// Food needs an exact "Icon_" name match and a FoodScript; its HP, FOOD and WATER values are added
// directly.
if(FoodKeys.Any(s=>CurrentObject.name.Contains(s)))
{
for(int i = 0;i<FoodKeys.Length;i++)
{
if(CurrentObject.name == "Icon_"+FoodKeys[i])
{
if(CurrentObject.GetComponent<FoodScript>()!=null)
{
ArmSc.PlayPlayerSound("eat");
FoodScript FS = CurrentObject.GetComponent<FoodScript>();
HP+=FS.ResHP;
FOOD+= FS.ResFood;
WATER+= FS.ResWater;
// Buffs: BerrieDrink pauses thirst, Soup and Bread pause hunger, Smoozi raises CraftSpeed to 25,
// MeatSouce doubles regen to 20, Sobremessa raises walk speed to 27, BerriePie zeroes RunKoef, and
// MeatPie blocks HP loss. Each resets its own counter, so eating the same food again restarts its
// duration.
switch(CurrentObject.name)
{
case "Icon_BerrieDrink":
	StopWater = true;
	StopWaterTimer = 0;
	break;
case "Icon_Soup":
	StopFood = true;
	StopFoodTimer = 0;
	break;
case "Icon_Bread":
	StopFood = true;
	StopFoodTimer = 0;
	break;
case "Icon_Smoozi":
	CraftContr.CraftSpeed = 25;
	StopCraftTimer = 0;
	break;
case "Icon_MeatSouce":
	RegenHp = 20;
	StopRegenTimer = 0;
	break;
case "Icon_Sobremessa":
	FPS.m_WalkSpeed = 27;
	StopWalkSpeedTimer = 0;
	break;
case "Icon_BerriePie":
	PlayerInter.RunKoef = 0;
	StopEnergyTimer = 0;
	break;
case "Icon_MeatPie":
	StopHP = true;
	StopHPTimer = 0;
	break;
}
}
// Eating the last one removes the key and parks the icon under InventoryIcon, clearing its
// quick-bar link and the selection.
if(PlayerObjects[FoodKeys[i]]<=1)
{
PlayerObjects.Remove(FoodKeys[i]);
CurrentObject.transform.SetParent(InventoryIcon.transform);
CurrentObject.GetComponent<IconScript>().InGameIcon = null;
CurrentObject = null;
}
else
{
PlayerObjects[FoodKeys[i]]-=1;
}
EndOfUseObject(true);
PlayerInter.ShowProgress();
return;
}
}
}
else if(CurrentObject.CompareTag("Body")||CurrentObject.CompareTag("BottomLeg")||CurrentObject.CompareTag("HightLeg")||CurrentObject.CompareTag("Head"))
{
// One item per body slot: the worn item with the same tag is taken off and parked before the new
// one goes on.
GameObject Slot = EquipmentOnPlayer.Find(x => x.CompareTag(CurrentObject.tag));
if(Slot!=null)
{
Slot.GetComponent<EquipmentScript>().OnPlayer = false;
Slot.GetComponent<IconScript>().RemoveIcons();
Slot.transform.SetParent(InventoryIcon.transform);
EquipmentOnPlayer.Remove(Slot);
}
}
else if(CurrentObject.CompareTag("BothArms"))
{
// A two-handed item frees both hands by taking off every worn LeftArm and RightArm item.
List<GameObject> Slot = EquipmentOnPlayer.FindAll(x => x.CompareTag("LeftArm")||x.CompareTag("RightArm"));
foreach(GameObject Arm in Slot)
{
if(Arm!=null)
{
Arm.GetComponent<EquipmentScript>().OnPlayer = false;
Arm.GetComponent<IconScript>().RemoveIcons();
Arm.transform.SetParent(InventoryIcon.transform);
EquipmentOnPlayer.Remove(Arm);
}
}
}
else if(CurrentObject.CompareTag("LeftArm"))
{
// A one-hand item replaces whatever is in that hand, including a two-handed item.
GameObject Slot = EquipmentOnPlayer.Find(x => x.CompareTag("LeftArm")||x.CompareTag("BothArms"));
if(Slot!=null)
{
Slot.GetComponent<EquipmentScript>().OnPlayer = false;
Slot.GetComponent<IconScript>().RemoveIcons();
Slot.transform.SetParent(InventoryIcon.transform);
EquipmentOnPlayer.Remove(Slot);
}
}
else if(CurrentObject.CompareTag("RightArm"))
{
GameObject Slot = EquipmentOnPlayer.Find(x => x.CompareTag("RightArm")||x.CompareTag("BothArms"));
if(Slot!=null)
{
Slot.GetComponent<EquipmentScript>().OnPlayer = false;
Slot.GetComponent<IconScript>().RemoveIcons();
Slot.transform.SetParent(InventoryIcon.transform);
EquipmentOnPlayer.Remove(Slot);
}
}
// Only gear is put on; a resource, or a name that merely contains a food's, is not.
if(CurrentObject.GetComponent<EquipmentScript>()==null)
{
return;
}
CurrentObject.GetComponent<EquipmentScript>().OnPlayer = true;
EquipmentOnPlayer.Add(CurrentObject);
ArmSc.OnArm(CurrentObject.name);
EndOfUseObject(false);
}
	else if (CurrentObject != null && CurrentObject.name == "Icon_Arrow")
	{
		// Arrows and bolts are exclusive in the quiver; equipping one clears OnPlayer on the
		// other's icon.
		CurrentObject.GetComponent<EquipmentScript>().SetParametre("Arrow");
		for (int i = 0; i < Icons.Length; i++)
		{
			if (Icons[i].name == "Icon_Bolt")
			{
				Icons[i].GetComponent<EquipmentScript>().OnPlayer = false;
			}
		}
		CurrentObject.GetComponent<EquipmentScript>().OnPlayer =true;
		EndOfUseObject(false);
		ShowQuiverArrow();
	}
	else if (CurrentObject != null && CurrentObject.name == "Icon_Bolt")
	{
		CurrentObject.GetComponent<EquipmentScript>().SetParametre("Bolt");
		for (int i = 0; i < Icons.Length; i++)
		{
			if (Icons[i].name == "Icon_Arrow")
			{
				Icons[i].GetComponent<EquipmentScript>().OnPlayer = false;
			}
		}
		CurrentObject.GetComponent<EquipmentScript>().OnPlayer =true;
		EndOfUseObject(false);
		ShowQuiverArrow();
	}
}
/// <summary>
/// Redraws the inventory. If it was closed, opening and then closing refreshes the slots and the
/// quick bar without leaving it open. The selection frame stays only after eating.
/// </summary>
private void EndOfUseObject(bool IsFrame)
{
if(Inventory.activeSelf)
{
OpenInventory();
}
else
{
OpenInventory();
CloseInventory();
}
Frame.SetActive(IsFrame);
}
/// <summary>
/// Asks for confirmation, showing a copy of the selected icon in the delete window; the bottle
/// cannot be deleted.
/// </summary>
public void Delete()
{
ArmSc.PlayPlayerSound("buttonSnd");
if(CurrentObject!=null&&CurrentObject.name!="Icon_Boutle")
{
DeleteWindow.SetActive(true);
Frame.SetActive(false);
CloneDelet = Instantiate(CurrentObject,DeleteWindow.transform.FindChild("DeleteIcon").position,CurrentObject.transform.rotation)as GameObject;
CloneDelet.transform.SetParent(DeleteWindow.transform);
CloneDelet.transform.localScale = DeleteWindow.transform.FindChild("DeleteIcon").transform.localScale;
}
}
/// <summary>
/// Removes the selected item's whole stack. Equipment also loses one from EquipmentForSave, and
/// icons with an equipment tag are removed from Equipment and destroyed. Then the selection and
/// info texts are cleared and the inventory is redrawn.
/// </summary>
public void DeleteOk()
{
ArmSc.PlayPlayerSound("buttonSnd");
// Skipping the 5 letters of "Icon_" gives the plain key, so Icon_Rope gives Rope.
string b2 = CurrentObject.name;string b = string.Empty;for(int j = 5;j<b2.Length;j++){b+= string.Empty+b2[j];}
if(PlayerObjects.ContainsKey(b))
{
PlayerObjects.Remove(b);
}
if(CurrentObject.GetComponent<EquipmentScript>()!=null)
{
string YName = "Icon_"+CurrentObject.GetComponent<EquipmentScript>().EName;
if(EquipmentForSave.ContainsKey(YName))
{
EquipmentForSave[YName]-=1;
if(EquipmentForSave[YName]<=0)
{
EquipmentForSave.Remove(YName);
}
}
}
CurrentObject.transform.SetParent(InventoryIcon.transform);
// The selection frame is moved out before Destroy, so it is not destroyed with the icon.
for(int i = 0;i<ClothesTags.Length;i++)
{
if(CurrentObject.tag == ClothesTags[i])
{
Equipment.Remove(CurrentObject);
string Key = string.Empty;
for(int j = 5;j<CurrentObject.name.Length;j++)
{
Key+=CurrentObject.name[j];
}
EquipmentForSave.Remove(Key);
Frame.transform.SetParent(ObjectPanel.transform);
Destroy(CurrentObject);
string Key2 = CurrentObject.GetComponent<EquipmentScript>().EName;
if(PlayerObjects.ContainsKey(Key2))
{
if(PlayerObjects[Key2]>0)
{
PlayerObjects[Key2]-=1;
}
else
{
PlayerObjects.Remove(Key2);
}
}
}
}
CurrentObject = null;
DeleteWindow.SetActive(false);
Frame.SetActive(false);
Destroy(CloneDelet);
InfoText.text = string.Empty;
InfoName.text = string.Empty;
OpenInventory();
}
/// <summary>
/// Cancels the delete and discards only the preview copy; the selected item is kept.
/// </summary>
public void DeleteNo()
{
ArmSc.PlayPlayerSound("buttonSnd");
DeleteWindow.SetActive(false);
Destroy(CloneDelet);
}
public void CloseInventoryBtn()
{
ArmSc.PlayPlayerSound("buttonSnd");
CloseInventory();
FPS.DontRotate = false;}
	/// <summary>
	/// Empties the inventory and player-window slots by parking their icons under InventoryIcon,
	/// which holds unplaced icons between layouts. It then rebuilds the quick bar.
	/// </summary>
	public void CloseInventory()
	{
		PlayerInter.Back.SetActive(false);
		Inventory.SetActive(false);
		Remove.SetActive(false);
		InfoText.text = string.Empty;
		InfoName.text = string.Empty;
		Frame.SetActive(false);
		Frame.transform.SetParent(ObjectPanel.transform);
		// Only the first child of each slot is parked, since a slot holds one icon.
		for (int i = 0; i < ObjectPanel.transform.childCount; i++)
		{
			Transform Slot = ObjectPanel.transform.GetChild(i);
			if (Slot.childCount > 0)
			{
				Slot.GetChild(0).transform.SetParent(InventoryIcon.transform);
			}
		}
		for (int i = 0; i < PlayerWindow.transform.childCount;i++)
		{
			Transform Slot = PlayerWindow.transform.GetChild(i);
			if (Slot.name == "Remove")
			{
				Slot.transform.SetParent(InventoryIcon.transform);
			}
			else if (Slot.childCount > 0 && Slot.name != "Decoration")
			{
				Slot.GetChild(0).transform.SetParent(InventoryIcon.transform);
			}
		}
		OpenInventoryInGame();
	}
	public void OpenInventoryBtn()
	{
		ArmSc.PlayPlayerSound("buttonSnd");
		OpenInventory();
	}
	/// <summary>
	/// Rebuilds the inventory from the data. Each owned resource goes through FindPlace, and arrows
	/// or bolts go to the Quiver slot when worn. Each Equipment icon then goes to its player slot
	/// when worn, or to the first empty UISlot. Slots fill in child order.
	/// </summary>
	public void OpenInventory()
	{
		ArmSc.PlayPlayerSound("buttonSnd");
		FPS.DontRotate = true;
		PlayerInter.Back.SetActive(true);
		InventoryInGame.SetActive(false);
		Frame.SetActive(false);
		Inventory.SetActive(true);
		if (CurrentObject != null && Frame.activeSelf)
		{
			InfoName.text = string.Empty + CurrentObject.transform.FindChild("Info").GetComponent<Text>().text;
		}
		int v = 0;
		if (PlayerObjects.ContainsKey("Boutle"))
		{
			ViewBoutle(Icons[v]);
		}
		for (int i = 0; i < ResoursesKeys.Length; i++)
		{
			if (PlayerObjects.ContainsKey(ResoursesKeys[i]))
			{
				// v ends at the last icon with this name; arrows and bolts need that index to read
				// OnPlayer.
				for(int j = 0;j<Icons.Length;j++)
				{
					if(Icons[j].name == "Icon_"+ResoursesKeys[i])
					{
						v = j;
					}
				}
				if (ResoursesKeys[i] == "Arrow"||ResoursesKeys[i] == "Bolt")
				{
					if (Icons[v].GetComponent<EquipmentScript>().OnPlayer)
					{
						Transform Place = PlayerWindow.transform.Find("Quiver");
						Icons[v].transform.SetParent(Place);
						Icons[v].transform.position = Place.position;
						Frame.SetActive(false);
						Icons[v].transform.FindChild("Text").GetComponent<Text>().text = string.Empty + PlayerObjects[ResoursesKeys[i]];
					}
					else
					{
						FindPlace(ResoursesKeys[i], ObjectPanel);
					}
				}
				else
				{
					FindPlace(ResoursesKeys[i], ObjectPanel);
				}
			}
		}
		int Index = 0;
		// Index follows the foreach position, so Equipment[Index] is the current item.
		foreach(GameObject i in Equipment)
		{
			for (int j = 0; j < ObjectPanel.transform.childCount; j++)
			{
				Transform Slot = ObjectPanel.transform.GetChild(j);
				if (Slot.tag == "UISlot")
				{
					if (Slot.childCount == 0 || Slot.GetChild(0) == Equipment [Index])
					{
						if (Equipment [Index].GetComponent<EquipmentScript> ().OnPlayer) {
							// A two-handed item clears OnPlayer on all hand items, sits in
							// RightArm, and gets a visual copy named SecondIcon in LeftArm. The
							// previous copy is destroyed so only one exists, and the item becomes
							// WeaponOnHand.
							if (Equipment [Index].GetComponent<EquipmentScript> ().ESlot == "BothArms") {
								for (int n = 0; n < Equipment.Count; n++) {
									if (Equipment [n].tag == "LeftArm" || Equipment [n].tag == "RightArm" || Equipment [n].tag == "BothArms") {
										Equipment [n].GetComponent<EquipmentScript> ().OnPlayer = false;
									}
								}
								Equipment [Index].GetComponent<EquipmentScript> ().OnPlayer = true;
								Destroy (SecondIcon);
								Transform Place = PlayerWindow.transform.Find ("RightArm");
								Equipment [Index].transform.SetParent (Place);
								Equipment [Index].transform.position = Place.position;
								Place = PlayerWindow.transform.Find ("LeftArm");
								SecondIcon = Instantiate (Equipment [Index]);
								SecondIcon.transform.SetParent (Place);
								SecondIcon.transform.position = Place.position;
								SecondIcon.transform.localScale = Slot.localScale;
								SecondIcon.name = "SecondIcon";
								Frame.SetActive (false);
								WeaponOnHand = Equipment [Index];
							} else {
								Transform Place = PlayerWindow.transform.Find (Equipment [Index].GetComponent<EquipmentScript> ().ESlot);
								Equipment [Index].transform.SetParent (Place);
								Equipment [Index].transform.position = Place.position;
								Equipment [Index].transform.localScale = Slot.localScale;
								Frame.SetActive (false);
								// Hand items become WeaponOnHand; armour just sits in its slot.
								if (Equipment [Index].GetComponent<EquipmentScript> ().ESlot == "LeftArm" || Equipment [Index].GetComponent<EquipmentScript> ().ESlot == "RightArm") {
									WeaponOnHand = Equipment [Index];
								}
							}
						}
						else
						{
							// Unworn equipment takes the first empty UISlot, or the one it already
							// holds.
							Equipment [Index].transform.SetParent(Slot);
							Equipment [Index].transform.position = Slot.position;
							Equipment [Index].SetActive(true);
							Equipment [Index].transform.localScale = Slot.localScale;
						}
						break;
					}
				}
			}
			Index++;
		}
	}
	/// <summary>
	/// Lays out counts from any item dictionary D into panel, reusing the inventory's icon objects.
	/// Each key's icon gets its count and moves into the first empty UISlot, or the one already
	/// holding it.
	/// </summary>
	public void ShowResourse(Dictionary<string,int> D, GameObject panel)
	{
		for (int i = 0; i < ResoursesKeys.Length; i++)
		{
			if (D.ContainsKey(ResoursesKeys[i]))
			{
				for (int j = 0; j < Icons.Length; j++)
				{
					if (Icons[j].name == "Icon_" + ResoursesKeys[i] && ResoursesKeys[i]!="Icon_Boutle")
					{
						Icons[j].transform.FindChild("Text").GetComponent<Text>().text = string.Empty + D[ResoursesKeys[i]];
						for (int k = 0; k < panel.transform.childCount; k++)
						{
							Transform Slot = panel.transform.GetChild(k);
							if (Slot.childCount == 0 || Slot.GetChild(0).name == Icons [j].name)
							{

								if (Slot.tag == "UISlot")
								{
									Icons[j].transform.SetParent(Slot);
									Icons[j].transform.position = Slot.position;
									Icons[j].transform.localScale = Slot.localScale;
									Icons[j].SetActive(true);
									break;
								}
							}
						}
						break;
					}
				}
			}
		}
	}
	/// <summary>
	/// Places each icon of D into the first empty child of panel, or the child it already occupies;
	/// the bottle is skipped and slot tags are not checked.
	/// </summary>
	public void ShowEquipment(List<GameObject> D, GameObject panel)
	{
		int Index = 0;
		foreach (GameObject i in D)
		{
			for (int k = 0; k < panel.transform.childCount; k++)
			{
				Transform Slot = panel.transform.GetChild(k);
				if (Slot.childCount == 0 || Slot.GetChild(0) == D [Index])
				{
					if (D[Index].name != "Icon_Boutle")
					{
						D[Index].transform.SetParent(Slot);
						D[Index].transform.position = Slot.position;
						D[Index].SetActive(true);
						D[Index].transform.localScale = Slot.localScale;
						break;
					}
				}
			}
			Index++;
		}
	}
	/// <summary>
	/// Same placement as ShowEquipment, but worn equipment stays on the player; icons without an
	/// EquipmentScript are placed as well.
	/// </summary>
	public void ShowEquipmentForChest(List<GameObject> D, GameObject panel)
	{
		int Index = 0;
		foreach (GameObject i in D)
		{
			if (D[Index].GetComponent<EquipmentScript>() == false || D[Index].GetComponent<EquipmentScript>().OnPlayer == false)
			{
				for (int k = 0; k < panel.transform.childCount; k++)
				{
					Transform Slot = panel.transform.GetChild(k);
					if (Slot.childCount == 0 || Slot.GetChild(0) == D[Index])
					{
						if (D[Index].name != "Icon_Boutle")
						{
							D[Index].transform.SetParent(Slot);
							D[Index].transform.position = Slot.position;
							D[Index].SetActive(true);
							D[Index].transform.localScale = Slot.localScale;
							break;
						}
					}
				}
			}
			Index++;
		}
	}
/// <summary>
/// Places the icon or icons for one key into Panel. For instruments, every Equipment icon is placed
/// first. Then copies of the template icon fill the remaining empty slots up to the owned count,
/// with their count text hidden. For other keys, the single icon shows the count and goes into the
/// first free UISlot, or the one already holding it.
/// </summary>
public void FindPlace(string Name,GameObject Panel)
{
// When no icon matches the name, IconIndex keeps its starting value of 1.
int IconIndex = 1;
for(int j = 0;j<Icons.Length;j++)
{
if(Icons[j].name == "Icon_"+Name)
{
IconIndex = j;
break;
}
}
bool HaveInThisArray = false;
for(int i = 0;i<InstrumentKeys.Length;i++)
{
if(Name == InstrumentKeys[i])
{
HaveInThisArray = true;
break;
}
}
if(HaveInThisArray)
{
int Index = 0;
foreach(GameObject i in Equipment)
{
for(int j = 0;j<Panel.transform.childCount;j++)
{
Transform Slot = Panel.transform.GetChild(j);
if(Slot.childCount == 0||Slot.GetChild(0) == Equipment[Index])
{
if(Slot.tag == "UISlot")
{
Equipment[Index].transform.SetParent(Slot);
Equipment[Index].transform.position = Slot.position;
Equipment[Index].SetActive(true);
Equipment[Index].transform.localScale = Slot.localScale;
break;
}
}
}
Index++;
}
int Count = 0;
if(PlayerObjects.ContainsKey(Name))
{
Count = PlayerObjects[Name];
}
// Example: a count of 2 fills the next two empty slots with one copy each.
for(int j = 0;j<Panel.transform.childCount;j++)
{
Transform Slot = Panel.transform.GetChild(j);
if(Slot.childCount == 0||Slot.GetChild(0).name == Icons[IconIndex].name)
{
if(Count>0)
{
GameObject Clone = Instantiate(Icons[IconIndex],Slot.position,Icons[IconIndex].transform.rotation)as GameObject;
Clone.transform.SetParent(Slot);
Clone.SetActive(true);
Clone.transform.localScale = Slot.localScale;
Clone.transform.FindChild("Text").gameObject.SetActive(false);
Count--;
}
}
}
}
else if(PlayerObjects.ContainsKey(Name))
{
Icons[IconIndex].transform.FindChild("Text").GetComponent<Text>().text = string.Empty + PlayerObjects[Name];
for(int j = 0;j<Panel.transform.childCount;j++)
{
Transform Slot = Panel.transform.GetChild(j);
if(Slot.childCount == 0||Slot.GetChild(0).name == Icons[IconIndex].name)
{
if(Slot.tag == "UISlot")
{
Icons[IconIndex].transform.SetParent(Slot);
Icons[IconIndex].transform.position = Slot.position;
Icons[IconIndex].transform.localScale = Slot.localScale;
Icons[IconIndex].SetActive(true);
break;
}
}
}
}
}
/// <summary>
/// Fills the info panel. For equipment other than the bottle and arrows, the second line is rebuilt
/// into Info3: damage for weapons, protection percent for armour, otherwise just durability.
/// Remaining durability is round(EDurability × fill), so EDurability 40 at fill 0.5 shows 20/40.
/// </summary>
public void PrintInfo(GameObject S)
{
string I = S.transform.FindChild("Info").GetComponent<Text>().text;
string I2 = S.transform.FindChild("Info2").GetComponent<Text>().text;
if(S.GetComponent<EquipmentScript>()!=null && S.name != "Icon_Boutle"&&S.name != "Icon_Arrow")
{
EquipmentScript ES = S.GetComponent<EquipmentScript>();
int Durability = Mathf.RoundToInt(ES.EDurability*S.transform.FindChild("Durability").gameObject.GetComponent<Image>().fillAmount);
if(ES.EAttack>0)
{
S.transform.FindChild("Info3").GetComponent<Text>().text = Lang.SDamage+ES.EAttack+"\n"+Lang.SDurability+Durability+"/"+ES.EDurability+"\n"+I2;
}
else
{
if(ES.EProtection>0)
{
S.transform.FindChild("Info3").GetComponent<Text>().text = Lang.SProtection+ES.EProtection+" %\n"+Lang.SDurability+Durability+"/"+ES.EDurability+"\n"+I2;
}else
{
S.transform.FindChild("Info3").GetComponent<Text>().text = Lang.SDurability+Durability+"/"+ES.EDurability+"\n"+I2;
}
}
I2 = S.transform.FindChild("Info3").GetComponent<Text>().text;
}
InfoName.text = I;
InfoText.text = I2;
}
/// <summary>
/// Rebuilds the quick bar. Game slots are emptied into InventoryIcon, then the parked icons that
/// match a quick-bar key and have an InGameIcon target are collected. Consumables get their count
/// text, and each icon places itself through SetInGameIcon.
/// </summary>
public void OpenInventoryInGame()
{
FPS.DontRotate = false;
InventoryInGame.SetActive(true);
CraftContr.CraftWindow.SetActive(false);
ChooseEquipment.SetActive(false);
ChooseIcon.SetActive(false);
Frame.SetActive(false);
ViewBoutle(Icons[0]);
for(int j = 0;j<InventoryInGame.transform.childCount;j++)
{
Transform QSlot = InventoryInGame.transform.GetChild(j);
if (QSlot.childCount > 0 && QSlot.name == "GameSlot") {
QSlot.GetChild(0).transform.SetParent(InventoryIcon.transform);
}
}
List<GameObject> InInventoryOBjs = new List<GameObject>();
// Names match either a cloned tool icon (cloneIcon_ prefix) or a single consumable icon (Icon_
// prefix).
for(int v = 0;v<InGameIcon.Length;v++)
{
for(int j = 0;j<InventoryIcon.transform.childCount;j++)
{
string Name = InventoryIcon.transform.GetChild(j).name;
if(Name.Contains("cloneIcon_"+InGameIcon[v])||Name == "Icon_"+InGameIcon[v])
{
Transform I = InventoryIcon.transform.GetChild(j);
if(I.GetComponent<IconScript>().InGameIcon!=null)
{
InInventoryOBjs.Add(I.gameObject);
}
}
}
}
// Only non-equipment icons are named "Icon_" plus the key, so skipping 5 letters yields the
// PlayerObjects key for the count.
for(int i = 0;i<InInventoryOBjs.Count;i++)
{
if(InInventoryOBjs[i].GetComponent<EquipmentScript>()==null)
{
string Key = string.Empty;
for(int j = 5;j<InInventoryOBjs[i].name.Length;j++)
{
Key+=InInventoryOBjs[i].name[j];
}
InInventoryOBjs[i].transform.FindChild("Text").GetComponent<Text>().text = string.Empty+ PlayerObjects[Key];
}
InInventoryOBjs[i].GetComponent<IconScript>().SetInGameIcon();
}
}
/// <summary>
/// Fills the chooser with owned quick-bar items that are not yet pinned. Tools (indices under 15)
/// are matched as cloneIcon_ copies with no InGameIcon and placed directly. Consumables (15 and up)
/// are listed by key when their icon's grandparent is not InventoryONGame, then placed with
/// FindPlace.
/// </summary>
public void OpenChooseEquipment()
{
ChooseEquipment.SetActive(true);
Transform Place = ChooseEquipment.transform.FindChild("Slots/Scroll/");
List<GameObject>N = new List<GameObject>();
List<string>Strs = new List<string>();
for(int v = 0;v<InGameIcon.Length;v++)
{
if(PlayerObjects.ContainsKey(InGameIcon[v]))
{
if(v<15)
{
for(int j = 0;j<InventoryIcon.transform.childCount;j++)
{
string Name = InventoryIcon.transform.GetChild(j).name;
if(Name.Contains("cloneIcon_"+InGameIcon[v]))
{
Transform I = InventoryIcon.transform.GetChild(j);
if(I.GetComponent<IconScript>().InGameIcon == null)
{
N.Add(I.gameObject);
}
}
}
}
if(v>14)
{
for(int j = 0;j<Icons.Length;j++)
{
if(Icons[j].name == "Icon_"+InGameIcon[v])
{
if(Icons[j].transform.parent.parent.name!="InventoryONGame")
{
Strs.Add(InGameIcon[v]);
}
}
}
}
}
}
for(int i = 0;i<N.Count;i++)
{
for(int j = 0;j<Place.childCount;j++)
{
Transform Slot = Place.GetChild(j);
if(Slot.childCount == 0||Slot.GetChild(0) == N[i])
{
if(Slot.tag == "UISlot")
{
N[i].transform.SetParent(Slot);
N[i].transform.position = Slot.position;
N[i].SetActive(true);
N[i].transform.localScale = Slot.localScale;
break;
}
}
}
}
for(int i = 0;i<Strs.Count;i++)
{
FindPlace(Strs[i],Place.gameObject);
}
}
/// <summary>
/// Parks the chooser's icons back under InventoryIcon, rebuilds the quick bar and unlocks camera
/// rotation.
/// </summary>
public void CloseChooseEquipment()
{
ChooseEquipment.SetActive(false);
ChooseIcon.SetActive(false);
Transform Place = ChooseEquipment.transform.FindChild("Slots/Scroll");
for(int j = 0;j<Place.childCount;j++)
{
Transform Slot = Place.transform.GetChild(j);
if(Slot.childCount>0&&Slot.tag == "UISlot")
{
Slot.GetChild(0).transform.SetParent(InventoryIcon.transform);
}
}
OpenInventoryInGame();
FPS.DontRotate = false;
}
/// <summary>
/// Pops up the icon of a newly gained item. The previous popup sprite (OldItem) moves to NewItem2,
/// so the two latest items show together. The quick bar is refreshed while visible, so counts
/// update. A key without a matching icon shows nothing.
/// </summary>
public void ShowNewItem(string Item)
{
Item = "Icon_"+Item;
for(int i = 0;i<Icons.Length;i++)
{
if(Icons[i].name == Item)
{
if(OldItem!=null)
{
NewItem2.SetActive(false);
NewItem2.SetActive(true);
NewItem2.GetComponent<Image>().sprite = OldItem;
}
// The 5-second hide restarts on each new item; stopping by name works because KDofNewItem is also
// started by name.
StopCoroutine("KDofNewItem");
NewItem.SetActive(false);
if(Item == "Icon_Boutle")
{
OldItem = Icons[i].transform.FindChild("Boutle").GetComponent<Image>().sprite;
}
else
{
OldItem = Icons[i].GetComponent<Image>().sprite;
}
NewItem.GetComponent<Image>().sprite = OldItem;
NewItem.SetActive(true);
StartCoroutine("KDofNewItem");
if(InventoryInGame.activeSelf)
{
OpenInventoryInGame();
}
break;
}
}
}
/// <summary>
/// Shows several items 1 second apart, so the two-slot popup shows the latest pair.
/// </summary>
public IEnumerator ShowManyItems(string[]ItemsForShow)
{
for(int i =0;i<ItemsForShow.Length;i++)
{
ShowNewItem(ItemsForShow[i]);
yield return new WaitForSeconds(1);
}
}
/// <summary>
/// Clears both popups and OldItem after 5 seconds, so the next item starts without a previous
/// sprite.
/// </summary>
private IEnumerator KDofNewItem()
{
yield return new WaitForSeconds(5);
NewItem.GetComponent<Image>().sprite = null;
NewItem.SetActive(false);
NewItem2.GetComponent<Image>().sprite = null;
NewItem2.SetActive(false);
OldItem = null;
}
public void ShowVideo()
{
MyAppodeal.showRewardedVideo();
}

/// <summary>
/// Opens the death window and disables the revive button when no rewarded video is ready. The
/// player's tag is removed, its CharacterController is switched off, and the camera's first child
/// is hidden.
/// </summary>
public void PlayerDie()
{
if(MyAppodeal.statusRewardedVideo()==false)
{
ResBtn.GetComponent<Button>().interactable = false;
}
DieWindow.SetActive(true);
tag = "Untagged";
GetComponent<CharacterController>().enabled = false;
Camera.main.transform.GetChild(0).gameObject.SetActive(false);
}
/// <summary>
/// Both branches save with SaveIsland(true), set the RESME flag that Start consumes, and reload
/// through the launch scene; they differ only in whether the video is shown first.
/// </summary>
public void Ressuraction()
{
if(MyAppodeal.statusRewardedVideo())
{
MyAppodeal.showRewardedVideo();
SaveInUser.SaveIsland(true);
PlayerPrefs.SetString("IslandIsRessuraction","RESME");
PlayerPrefs.SetString("IslandLevel","Island");
SceneManager.LoadScene("LanchScreenInGame");
}
else
{
SaveInUser.SaveIsland(true);
PlayerPrefs.SetString("IslandIsRessuraction","RESME");
PlayerPrefs.SetString("IslandLevel","Island");
SceneManager.LoadScene("LanchScreenInGame");
}
}
}
