/*
 * Fills the game's visible wording from key lookups on Localization.instance, with one method for
 * the main menu, one for the comic pages and one for the in-game interface. Each method reads a
 * fixed set of keys and writes the returned strings into Text properties or plain string fields on
 * components wired into this one, so each component a method touches must be assigned before that
 * method is called. The interface method also walks the player's item icons, picks a pair of keys
 * for each by its GameObject name, and finally calls TG.ShowDay and FindCraftName on every
 * recipe's CraftScript, after all of its new strings are in place.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has no Unity callbacks of its own, so none of this runs until other code calls one of the three
/// public methods. The methods share nothing but the reference fields below. Each can be called
/// alone and more than once, and a repeat call simply overwrites the same targets with freshly
/// looked-up strings.
/// </summary>
public class LanguageController : MonoBehaviour
{

    /// <summary>
    /// Used only by SetLanguageIntreface, which reads its Icons array and writes its TDie and
    /// TDelete labels plus the CraftString of its CraftFoodContr. It must be assigned, along with
    /// that CraftFoodContr, before the interface method runs.
    /// </summary>
    public PlayerController P;
    /// <summary>
    /// Receives the translated day word in DayString and is later told to ShowDay. Only
    /// SetLanguageIntreface uses it.
    /// </summary>
    public TimeGame TG;
    /// <summary>
    /// Owns the sleep, skip and two stand-up labels. The two stand-up labels are separate objects
    /// filled from one key.
    /// </summary>
    public FurnitureController FurContr;
    /// <summary>
    /// Gets the craft title string, the seconds word and the text on its CantCraft object. The same
    /// #GameCraft text also goes to the player's food crafting controller.
    /// </summary>
    public CraftController Craft;
    /// <summary>
    /// In-game menu and settings panel. Several of its buttons read keys that SetLanguageMenu also
    /// uses, so they show the same words as the main menu.
    /// </summary>
    public PlayerInterface PlayerInter;
    /// <summary>
    /// Main-menu component, read only by SetLanguageMenu. That method dereferences nothing else, so
    /// it works as long as this field alone is set.
    /// </summary>
    public MenuScript M;
    /// <summary>
    /// Comic component, read only by SetLanguageComic.
    /// </summary>
    public Comic C;
    /// <summary>
    /// SDamage, SDurability and SProtection are plain strings kept on this component rather than
    /// written into any widget here. Only SetLanguageIntreface assigns them, so until it runs they
    /// hold whatever value Unity serialized for these public fields.
    /// </summary>
    public string SDamage;
    public string SDurability;
    public string SProtection;
    /// <summary>
    /// Objects whose CraftScript is asked to FindCraftName at the very end of SetLanguageIntreface.
    /// Each entry needs that component, because the loop fetches it and calls it directly in one
    /// expression.
    /// </summary>
    public GameObject[] Recipe;


    /// <summary>
    /// Sets the nine main-menu labels from their #Menu keys. It reaches only through M, so none of
    /// the game-side references need to exist when this is called.
    /// </summary>
    public void SetLanguageMenu()
    {
        // Every line runs a new lookup and nothing is cached. Calling this method again therefore
        // overwrites each label with whatever getTextByKey returns for that key at the time of the
        // call.
        M.New.text = Localization.instance.getTextByKey("#MenuNew");
        M.Con.text = Localization.instance.getTextByKey("#MenuContinue");
        M.Load.text = Localization.instance.getTextByKey("#MenuLoad");
        // #MenuReview is one of five keys here that SetLanguageIntreface reads again for the
        // in-game panel. The others are #MenuLoad, #MenuMoreapps, #MenuPremium and #MenuOnline, so
        // editing the text behind any of them changes both screens.
        M.Rev.text = Localization.instance.getTextByKey("#MenuReview");
        M.More.text = Localization.instance.getTextByKey("#MenuMoreapps");
        M.Prem.text = Localization.instance.getTextByKey("#MenuPremium");
        M.Tut.text = Localization.instance.getTextByKey("#MenuTutorial");
        M.TOnline.text = Localization.instance.getTextByKey("#MenuOnline");
        M.NewSlot.text = Localization.instance.getTextByKey("#MenuNewSlot");
    }


    /// <summary>
    /// Fills the comic text boxes page by page. Each key is the field name with T replaced by
    /// #Comic, for example TPage2Slide3_1 reads #ComicPage2Slide3_1, and an _1 or _2 suffix marks
    /// an extra box on the same slide. Adding a box therefore means a new field on Comic, a new key
    /// and a new line here.
    /// </summary>
    public void SetLanguageComic()
    {
        // Page 1 sets five boxes: slides 1, 2 and 3, with one extra box each on slides 1 and 3.
        C.TPage1Slide1.text = Localization.instance.getTextByKey("#ComicPage1Slide1");
        C.TPage1Slide1_1.text = Localization.instance.getTextByKey("#ComicPage1Slide1_1");
        C.TPage1Slide2.text = Localization.instance.getTextByKey("#ComicPage1Slide2");
        C.TPage1Slide3.text = Localization.instance.getTextByKey("#ComicPage1Slide3");
        C.TPage1Slide3_1.text = Localization.instance.getTextByKey("#ComicPage1Slide3_1");

        // Page 2 sets seven boxes across slides 1, 3, 4 and 5. Slide 1 has one extra box and slide
        // 3 has two (_1 and _2).
        C.TPage2Slide1.text = Localization.instance.getTextByKey("#ComicPage2Slide1");
        C.TPage2Slide1_1.text = Localization.instance.getTextByKey("#ComicPage2Slide1_1");
        C.TPage2Slide3.text = Localization.instance.getTextByKey("#ComicPage2Slide3");
        C.TPage2Slide3_1.text = Localization.instance.getTextByKey("#ComicPage2Slide3_1");
        C.TPage2Slide3_2.text = Localization.instance.getTextByKey("#ComicPage2Slide3_2");
        C.TPage2Slide4.text = Localization.instance.getTextByKey("#ComicPage2Slide4");
        C.TPage2Slide5.text = Localization.instance.getTextByKey("#ComicPage2Slide5");

        // Page 3 sets six boxes across slides 1, 3, 4 and 5, with one extra box each on slides 4
        // and 5. That brings the method's total to eighteen assignments.
        C.TPage3Slide1.text = Localization.instance.getTextByKey("#ComicPage3Slide1");
        C.TPage3Slide3.text = Localization.instance.getTextByKey("#ComicPage3Slide3");
        C.TPage3Slide4.text = Localization.instance.getTextByKey("#ComicPage3Slide4");
        C.TPage3Slide4_1.text = Localization.instance.getTextByKey("#ComicPage3Slide4_1");
        C.TPage3Slide5.text = Localization.instance.getTextByKey("#ComicPage3Slide5");
        C.TPage3Slide5_1.text = Localization.instance.getTextByKey("#ComicPage3Slide5_1");
    }

    /// <summary>
    /// Rebuilds the in-game wording in three stages. First come fixed labels and string fields on
    /// several controllers, then a pair of description texts per item icon chosen by icon name,
    /// then the ShowDay call and the recipe refresh. The last stage comes after every string above
    /// has been replaced. An exception partway through keeps the assignments already made and skips
    /// everything after it, including the final stage.
    /// </summary>
    public void SetLanguageIntreface()
    {
        // DayString, CraftString, Sec, TextInfoSave and the three S-prefixed fields only hold text
        // for code that reads them later. The .text assignments, by contrast, change a label's
        // contents at once.
        TG.DayString = Localization.instance.getTextByKey("#GameDay");
        Craft.CraftString = Localization.instance.getTextByKey("#GameCraft");
        // Second consumer of #GameCraft, so the player's food crafting controller and Craft end up
        // with the same title word.
        P.CraftFoodContr.CraftString = Localization.instance.getTextByKey("#GameCraft");
        // CantCraft is reached through GetComponent<Text>, so the object assigned to it must carry
        // a UnityEngine.UI.Text. The other Craft targets on either side of this line are plain
        // strings.
        Craft.CantCraft.GetComponent<Text>().text = Localization.instance.getTextByKey("#GameCantCraft");
        Craft.Sec = Localization.instance.getTextByKey("#GameSec");
        // TextInfoSave is a message string, separate from the TSave button label set two lines
        // below from #GameSave.
        PlayerInter.TextInfoSave = Localization.instance.getTextByKey("#GameSaveText");
        // The in-game load button reuses the main menu's #MenuLoad key, while the save button has
        // its own game key.
        PlayerInter.TLoad.text = Localization.instance.getTextByKey("#MenuLoad");
        PlayerInter.TSave.text = Localization.instance.getTextByKey("#GameSave");
        PlayerInter.TGift.text = Localization.instance.getTextByKey("#GameGiftText");
        PlayerInter.TMore.text = Localization.instance.getTextByKey("#MenuMoreapps");
        PlayerInter.TRev.text = Localization.instance.getTextByKey("#MenuReview");
        PlayerInter.TPrem.text = Localization.instance.getTextByKey("#MenuPremium");
        PlayerInter.TOnline.text = Localization.instance.getTextByKey("#MenuOnline");
        // TName is filled from #GameSettings, the heading of the settings block that the next four
        // captions belong to.
        PlayerInter.TName.text = Localization.instance.getTextByKey("#GameSettings");
        // These four settings captions are text only. No setting values are read or changed
        // anywhere in this method.
        PlayerInter.TSensitivity.text = Localization.instance.getTextByKey("#GameSensitivity");
        PlayerInter.TCamera.text = Localization.instance.getTextByKey("#GameCameraDistance");
        PlayerInter.TMusic.text = Localization.instance.getTextByKey("#GameMusicVolume");
        PlayerInter.TSound.text = Localization.instance.getTextByKey("#GameSoundVolume");
        // TDie and TDelete are the two labels here that sit on the player component rather than on
        // the interface panel.
        P.TDie.text = Localization.instance.getTextByKey("#GameDie");
        FurContr.SleepText.text = Localization.instance.getTextByKey("#GameSleep");
        // StandText and Stand2Text are distinct labels that both get #GameStandUp, so they always
        // show the same words after this runs.
        FurContr.StandText.text = Localization.instance.getTextByKey("#GameStandUp");
        FurContr.Stand2Text.text = Localization.instance.getTextByKey("#GameStandUp");
        FurContr.SkipText.text = Localization.instance.getTextByKey("#GameSkip");
        P.TDelete.text = Localization.instance.getTextByKey("#GameDelete");
        // Filled in the order damage, protection, durability. Each is independent, so the order
        // has no effect.
        SDamage = Localization.instance.getTextByKey("#GameDamage");
        SProtection = Localization.instance.getTextByKey("#GameProtection");
        SDurability = Localization.instance.getTextByKey("#GameDurability");

        // Visits every entry of P.Icons by index. An icon whose name matches no case keeps its
        // current Info texts, so a new item icon stays untranslated until it gets a case here.
        for (int i = 0; i < P.Icons.Length; i++)
        {
            // Matching compares the exact GameObject name. An object created by Instantiate has
            // "(Clone)" appended to its name, so such a copy, or any renamed icon, falls through
            // every case.
            switch (P.Icons[i].name)
            {
                // Every case fills the same pair of direct children, Info and Info2, and each
                // needs a Text component. Transform.FindChild returns null when no direct child
                // has that name. The chained GetComponent then throws, which stops the loop and
                // skips ShowDay and the recipe refresh.
                case "Icon_Boutle":
                    // Icon_Boutle reads the #GameIconWater keys. Key names do not always repeat
                    // the icon name, so find a translation by its key, not by the icon's name.
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWaterInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWaterInfo2");
                    break;

                // Each case differs only in its icon name and key pair. Its Info2 key is always
                // its Info key with 2 appended, so a new case follows the same shape.
                case "Icon_Wood":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodInfo2");
                    break;
                case "Icon_Stone":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconRockInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconRockInfo2");
                    break;
                case "Icon_Sand":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconSandInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconSandInfo2");
                    break;
                case "Icon_Iron":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconIronInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconIronInfo2");
                    break;
                case "Icon_IronIngot":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconIronIngotInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconIronIngotInfo2");
                    break;
                case "Icon_Fastening":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconFasteningInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconFasteningInfo2");
                    break;
                case "Icon_Glass":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconGlassInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconGlassInfo2");
                    break;
                case "Icon_Leaf":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconLeafInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconLeafInfo2");
                    break;
                case "Icon_Stick":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStickInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStickInfo2");
                    break;
                // Each case ends in break and none shares a body with another, so reordering cases
                // or inserting one between existing ones changes nothing.
                case "Icon_Banana":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBananaInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBananaInfo2");
                    break;
                case "Icon_Meat":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconMeatInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconMeatInfo2");
                    break;
                case "Icon_Berries":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBerriesInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBerriesInfo2");
                    break;
                case "Icon_BerriesSouce":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBerriesSouceInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBerriesSouceInfo2");
                    break;
                case "Icon_Coconut":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconCoconutInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconCoconutInfo2");
                    break;
                case "Icon_CoconutFlakes":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconCoconutFlakesInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconCoconutFlakesInfo2");
                    break;
                case "Icon_CoconutDough":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconCoconutDoughInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconCoconutDoughInfo2");
                    break;
                case "Icon_FiredMeat":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconFiredMeatInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconFiredMeatInfo2");
                    break;
                case "Icon_MeatSouce":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconMeatSouceInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconMeatSouceInfo2");
                    break;
                case "Icon_Soup":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconSoupInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconSoupInfo2");
                    break;
                case "Icon_Bread":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBreadInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBreadInfo2");
                    break;
                case "Icon_MeatPie":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconMeatPieInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconMeatPieInfo2");
                    break;
                case "Icon_BerriePie":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBerriePieInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBerriePieInfo2");
                    break;
                case "Icon_Sobremessa":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconSobremessaInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconSobremessaInfo2");
                    break;
                case "Icon_BerrieDrink":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBerrieDrinkInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBerrieDrinkInfo2");
                    break;
                case "Icon_Smoozi":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconSmooziInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconSmooziInfo2");
                    break;

                // A single icon name maps to exactly one pair of keys. Two icons that should show
                // the same description still need two cases, each naming that pair.
                case "Icon_Fat":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconFatInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconFatInfo2");
                    break;
                case "Icon_Bone":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBoneInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBoneInfo2");
                    break;
                case "Icon_Wool":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoolInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoolInfo2");
                    break;
                case "Icon_Skin":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconSkinInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconSkinInfo2");
                    break;
                case "Icon_Plank":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconPlankInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconPlankInfo2");
                    break;
                case "Icon_Rock":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneInfo2");
                    break;
                case "Icon_Rope":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconRopeInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconRopeInfo2");
                    break;
                case "Icon_Thread":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconThreadInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconThreadInfo2");
                    break;
                case "Icon_Leather":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconLeatherInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconLeatherInfo2");
                    break;
                case "Icon_BonePlate":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBonePlateInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBonePlateInfo2");
                    break;
                // Icon_Firecamp reads the #GameIconFireplace keys, one of the spots where the key
                // does not spell out the icon name.
                case "Icon_Firecamp":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconFireplaceInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconFireplaceInfo2");
                    break;
                case "Icon_Torch":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconTorchInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconTorchInfo2");
                    break;
                case "Icon_StoneAxe":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneAxeInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneAxeInfo2");
                    break;
                case "Icon_StoneKirk":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneKirkInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneKirkInfo2");
                    break;
                case "Icon_StoneKnife":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneKnifeInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneKnifeInfo2");
                    break;
                case "Icon_StonePike":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStonePikeInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStonePikeInfo2");
                    break;
                case "Icon_BoneAxe":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBoneAxeInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBoneAxeInfo2");
                    break;
                // Icon_BoneClub reads the #GameIconBoneHammer keys rather than keys named after
                // the club.
                case "Icon_BoneClub":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBoneHammerInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBoneHammerInfo2");
                    break;
                case "Icon_BoneKnife":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBoneKnifeInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBoneKnifeInfo2");
                    break;
                case "Icon_BonePike":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBonePikeInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBonePikeInfo2");
                    break;
                case "Icon_WoodBow":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodBowInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodBowInfo2");
                    break;
                case "Icon_WoodCrossbow":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodCrossbowInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodCrossbowInfo2");
                    break;
                case "Icon_BoneBow":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBoneBowInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBoneBowInfo2");
                    break;
                case "Icon_BoneCrossbow":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBoneCrossbowInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBoneCrossbowInfo2");
                    break;
                case "Icon_Arrow":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconArrowInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconArrowInfo2");
                    break;
                case "Icon_Bolt":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBoltInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBoltInfo2");
                    break;
                case "Icon_WoodShield":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodShieldInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodShieldInfo2");
                    break;
                case "Icon_BoneShield":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBoneShieldInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBoneShieldInfo2");
                    break;
                case "Icon_LeatherHelmet":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconLeatherHelmetInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconLeatherHelmetInfo2");
                    break;
                case "Icon_BoneHelmet":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBoneHelmetInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBoneHelmetInfo2");
                    break;
                case "Icon_LeatherCoat":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconLeatherCoatInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconLeatherCoatInfo2");
                    break;
                case "Icon_LeatherPants":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconLeatherPantsInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconLeatherPantsInfo2");
                    break;
                case "Icon_LeatherShoes":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconLeatherShoesInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconLeatherShoesInfo2");
                    break;
                // Icon_Fence reads #GameIconWoodFenceInfo. Icon_Foundation and Icon_Door below
                // likewise read keys with Wood inserted, and Icon_HalfWoodWall reads
                // #GameIconWoodWallHalf, with the words in a different order.
                case "Icon_Fence":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodFenceInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodFenceInfo2");
                    break;
                case "Icon_Foundation":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodFoundationInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodFoundationInfo2");
                    break;
                case "Icon_Roof":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconRoofInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconRoofInfo2");
                    break;
                case "Icon_WoodStairs":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodStairsInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodStairsInfo2");
                    break;
                case "Icon_WoodFloor":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodFloorInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodFloorInfo2");
                    break;
                case "Icon_Window":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWindowInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWindowInfo2");
                    break;
                case "Icon_Door":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodDoorInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodDoorInfo2");
                    break;
                case "Icon_WoodWall":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodWallInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodWallInfo2");
                    break;
                case "Icon_WoodWallWindow":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodWallWindowInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodWallWindowInfo2");
                    break;
                case "Icon_WoodWallDoor":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodWallDoorInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodWallDoorInfo2");
                    break;
                case "Icon_HalfWoodWall":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodWallHalfInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWoodWallHalfInfo2");
                    break;
                // The stone building icons from here on use keys that follow their names directly,
                // for example Icon_StoneWallWindow reads #GameIconStoneWallWindowInfo.
                case "Icon_StoneWall":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneWallInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneWallInfo2");
                    break;
                case "Icon_StoneWallWindow":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneWallWindowInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneWallWindowInfo2");
                    break;
                case "Icon_StoneWallDoor":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneWallDoorInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneWallDoorInfo2");
                    break;
                case "Icon_StoneFoundation":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneFoundationInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneFoundationInfo2");
                    break;
                case "Icon_StoneStairs":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneStairsInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneStairsInfo2");
                    break;
                case "Icon_HalfStoneWall":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconHalfStoneWallInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconHalfStoneWallInfo2");
                    break;
                case "Icon_StoneFence":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneFenceInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneFenceInfo2");
                    break;
                case "Icon_StoneRoof":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneRoofInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconStoneRoofInfo2");
                    break;
                // The remaining cases follow the plain Info and Info2 pattern with keys named
                // after the icon.
                case "Icon_Bed":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBedInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconBedInfo2");
                    break;
                case "Icon_Table":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconTableInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconTableInfo2");
                    break;
                case "Icon_Chair":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconChairInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconChairInfo2");
                    break;
                case "Icon_Case":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconCaseInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconCaseInfo2");
                    break;
                case "Icon_Wardrobe":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWardrobeInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconWardrobeInfo2");
                    break;
                case "Icon_Chest":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconChestInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconChestInfo2");
                    break;
                case "Icon_Candle":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconCandleInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconCandleInfo2");
                    break;
                // Icon_HouseTorch has its own key pair, separate from the #GameIconTorch keys that
                // Icon_Torch reads earlier in the switch.
                case "Icon_HouseTorch":
                    P.Icons[i].transform.FindChild("Info").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconHouseTorchInfo");
                    P.Icons[i].transform.FindChild("Info2").GetComponent<Text>().text = Localization.instance.getTextByKey("#GameIconHouseTorchInfo2");
                    break;
            }
        }


        // Called only after every assignment above, including TG.DayString and all icon texts, so
        // any of those values ShowDay reads are already the new ones. It is never reached if the
        // icon loop throws.
        TG.ShowDay();

        // Processes recipes in array order. An empty array makes this loop do nothing, and each
        // entry is handled independently of the others.
        for (int i = 0; i < Recipe.Length; i++)
        {
            // Runs after Craft.CraftString, Craft.Sec and the damage, protection and durability
            // strings have all been reassigned. Whichever of them FindCraftName reads, it sees the
            // new language, and moving this loop above those assignments would give it the
            // previous strings.
            Recipe[i].GetComponent<CraftScript>().FindCraftName();
        }

        
    }
}
