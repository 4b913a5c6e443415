/*
 * Runs a numbered, step-by-step in-game tutorial, with steps 1 to 41. Update polls player state
 * each frame while the "Tutorial" PlayerPrefs flag is 0 and TutorialStart is set, and calls
 * ShowTutorialStep once the current step's condition holds. ShowTutorialStep stores the step,
 * clears Next, places the highlight (TutorialBack) and the text window over a target UI transform,
 * and records item-count baselines in ResCount for later comparison. Button listeners wired in
 * Initialize report clicks through ChangeNext, which sets Next only for the matching step.
 * ButtonSkipTutorial performs a step's action for the player and advances. ButtonCloseTutorial
 * skips, finishes (writing the flag and destroying the tutorial objects), or hides the window
 * behind BirdButton.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Window positions depend on ScreenX, ScreenY, Otstup and TutScale, so Initialize must have run
/// before any step is shown.
/// </summary>
public class Tutorial : MonoBehaviour {

	/// <summary>
	/// Source of every polled condition: item dictionaries, the interaction object, rope and
	/// build-panel flags, and the craft controller.
	/// </summary>
	public PlayerController Player;
	/// <summary>
	/// Shown when the window is dismissed through the default branch of ButtonCloseTutorial, hidden
	/// again by ShowTutorialWindow, and destroyed when the tutorial finishes.
	/// </summary>
	public GameObject BirdButton;

	/// <summary>
	/// Update only evaluates step conditions while this is true. Finishing the tutorial sets it
	/// back to false.
	/// </summary>
	public bool TutorialStart = false;
	public GameObject TutorialWindow;
	/// <summary>
	/// Highlight moved onto the control each step points at. Steps without an on-screen target
	/// deactivate it.
	/// </summary>
	public GameObject TutorialBack;
	/// <summary>
	/// Toggled per step in ShowTutorialStep.
	/// </summary>
	public GameObject TutorialSkip;
	public Text TutorialText;

	/// <summary>
	/// Current step. 0 means no step has been shown yet. Update has no case for 4, 5, 6, 29 or 41,
	/// so those steps only move on through the skip or close buttons.
	/// </summary>
	public int TutorialStep = 0;
	/// <summary>
	/// Set by ChangeNext when the clicked control belongs to the current step, and reset in
	/// ShowTutorialStep so one click cannot satisfy two steps.
	/// </summary>
	bool Next = false;

	/// <summary>
	/// Half the window width in screen pixels, used as the unit for window offsets. Example:
	/// TutScale.x 300 on a 1600-pixel-wide screen gives ScreenX 0.5 and Otstup 300/2/0.5 = 300.
	/// </summary>
	float Otstup;

	/// <summary>
	/// Ratio of the 800x600 reference size to the actual screen size. Dividing a reference-unit
	/// size by these converts it to pixels.
	/// </summary>
	float ScreenX, ScreenY;

	/// <summary>
	/// Active state of TutorialBack saved when the window is dismissed, and restored by
	/// ShowTutorialWindow.
	/// </summary>
	bool BackState;

	/// <summary>
	/// Prefabs spawned in front of the player at steps 7 and 8.
	/// </summary>
	public GameObject palka,kamen;

	bool DopBool = false;

	/// <summary>
	/// Anchor transforms that the highlight and window are moved to. Many of them also get click
	/// listeners in Initialize.
	/// </summary>
	[Header("Объекты для позиции на экране:")]
	public Transform StickBase;

	public Transform Run,Jump;

	public Transform Energy,HP,Food,Kanat;

	public Transform Inventory;

	public Transform Craft,Stone,CraftButton,InstrumentButton,Axe;

	public Transform FirstPanel,Icon_meat,Use,WaterPanel,Water;

	public Transform BuildButton,Foundation,Accept,Rot,Back,Delete,CloseBuildButton;

	public Transform Collect,Cut;

	/// <summary>
	/// Size of the window's "TutorialWindow" child in reference units, read once in Initialize.
	/// </summary>
	public Vector2 TutScale;

    /// <summary>
    /// Baseline item count captured when a collecting or using step is shown. Update advances when
    /// the live count rises above it, or falls below it for the meat and Boutle steps.
    /// </summary>
    int ResCount = 0;
    /// <summary>
    /// Object spawned at steps 7 and 8 and destroyed when its item is collected or the step is
    /// skipped. Steps 18 and 19 also read its position, Button and IconScript.
    /// </summary>
    public GameObject CreateInTutorial;

	/// <summary>
	/// Wires each target control's click to ChangeNext with the step that click completes. A click
	/// made during any other step is ignored, because ChangeNext compares the number with
	/// TutorialStep.
	/// </summary>
	public void Initialize(){
		Run.GetComponent<Button> ().onClick.AddListener (() => {
			ChangeNext(2);
		});

		Jump.GetComponent<Button> ().onClick.AddListener (() => {
			ChangeNext(3);
		});

		Kanat.GetComponent<Button> ().onClick.AddListener (() => {
			ChangeNext(9);
		});

		Inventory.GetComponent<Button> ().onClick.AddListener (() => {
			ChangeNext(10);
		});

		Stone.GetComponent<Button> ().onClick.AddListener (() => {
			ChangeNext(12);
		});

		CraftButton.GetComponent<Button> ().onClick.AddListener (() => {
			ChangeNext(13);
		});

		InstrumentButton.GetComponent<Button> ().onClick.AddListener (() => {
			ChangeNext(14);
		});

		Axe.GetComponent<Button> ().onClick.AddListener (() => {
			ChangeNext(15);
		});

		FirstPanel.GetComponent<Button> ().onClick.AddListener (() => {
			ChangeNext(17);
		});

		Icon_meat.GetComponent<Button> ().onClick.AddListener (() => {
			ChangeNext(26);
		});

		Use.GetComponent<Button> ().onClick.AddListener (() => {
			ChangeNext(27);
		});

		BuildButton.GetComponent<Button> ().onClick.AddListener (() => {
			ChangeNext(34);
		});

		Foundation.GetComponent<Button> ().onClick.AddListener (() => {
			ChangeNext(35);
		});

		Accept.GetComponent<Button> ().onClick.AddListener (() => {
			ChangeNext(36);
		});

		Rot.GetComponent<Button> ().onClick.AddListener (() => {
			ChangeNext(37);
		});

		Back.GetComponent<Button> ().onClick.AddListener (() => {
			ChangeNext(38);
		});

		Delete.GetComponent<Button> ().onClick.AddListener (() => {
			ChangeNext(39);
		});


		// Reads the size from a child named "TutorialWindow" under the window object, not from the
		// window object itself.
		TutScale = TutorialWindow.transform.FindChild ("TutorialWindow").GetComponent<RectTransform> ().sizeDelta;

		Player.PlayerInter.MenuRope ();

		// 800x600 is the reference resolution. Example: on a 1600x1200 screen, ScreenX and ScreenY
		// are both 0.5.
		float ScreenTempX = 800, ScreenTempY = 600;

		ScreenX = ScreenTempX / Screen.width;
		ScreenY = ScreenTempY / Screen.height;

		Otstup = TutScale.x / 2 / ScreenX;
	}

	/// <summary>
	/// Sets Next only when x equals the current step. Update consumes it on a later frame. For
	/// steps 9 and 13, the correct click also hides the window at once, while the result of the
	/// click plays out.
	/// </summary>
	public void ChangeNext(int x){
		print (TutorialStep + " " + x);
		if (TutorialStep == x) {
			Next = true;
			if (TutorialStep == 9 || TutorialStep == 13) {
				TutorialBack.SetActive (false);
				TutorialWindow.SetActive (false);
			}

		}
		// Outside the match test: at step 16, a click on any wired control hides the window,
		// whatever x is.
		if (TutorialStep == 16) {
			TutorialBack.SetActive (false);
			TutorialWindow.SetActive (false);
		}
	}

	/// <summary>
	/// Reopens a window dismissed by ButtonCloseTutorial and restores the highlight to the state it
	/// had at that moment.
	/// </summary>
	public void ShowTutorialWindow(){
		BirdButton.SetActive (false);
		TutorialWindow.SetActive (true);
		TutorialBack.SetActive (BackState);
	}

	// Update is called once per frame
	public void Update () {
		// Flag 0 runs the step machine and flag 1 tears everything down. Any other stored value
		// makes Update do nothing.
		if (PlayerPrefs.GetInt ("Tutorial", 0) == 0) {

			if (TutorialStart) {
				switch (TutorialStep) {
				// Step 1 advances as soon as the player starts moving, with no click needed.
				case 1:
					if (Player.FPS.InMotion) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;	
				case 2:
					if (Next) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 3:
					if (Next) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				// Advances when the Stick count passes the baseline taken at step 7. Example:
				// baseline 2 and count 3 destroys the spawned pickup if it still exists, then
				// shows step 8.
				case 7:
					if (Player.PlayerObjects.ContainsKey ("Stick") && ResCount < Player.PlayerObjects ["Stick"]) {
						if (CreateInTutorial != null) {
							Destroy (CreateInTutorial);
						}
						ShowTutorialStep (TutorialStep + 1);
					}
					break;	

				case 8:
					if (Player.PlayerObjects.ContainsKey ("Stone") && ResCount < Player.PlayerObjects ["Stone"]) {
						if (CreateInTutorial != null) {
							Destroy (CreateInTutorial);
						}
						ShowTutorialStep (TutorialStep + 1);
					}
					break;	

				case 9:
					// Needs the step-9 click, and also needs the rope back at StartY and not in
					// its start position, so the step cannot advance mid-movement.
					if (Next && !Player.PlayerInter.StartPositionRope && Player.PlayerInter.RopeY == Player.PlayerInter.StartY) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 10:
					if (Next) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 11:
					// Advances once the craft panel is open, by any means.
					if (Player.CraftContr.IsCraftOpen) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 12:
					if (Next) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 13:
					// Needs both the step-13 click and a Rock count above the baseline recorded
					// when step 13 was shown.
					if (Player.PlayerObjects.ContainsKey ("Rock") && Next && Player.PlayerObjects.ContainsKey ("Rock") && ResCount < Player.PlayerObjects ["Rock"]) {
						if (CreateInTutorial != null) {
							Destroy (CreateInTutorial);
						}
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 14:
					if (Next) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 15:
					if (Next) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 16:
					// Needs the stone axe count above its baseline and the in-game inventory
					// visible.
					if (Player.EquipmentForSave.ContainsKey ("Icon_StoneAxe") && ResCount < Player.EquipmentForSave ["Icon_StoneAxe"] && Player.InventoryInGame.activeSelf) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 17:
					if (Next) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 18:
					if (Next) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 19:
					if (Next) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 20:
					// Advances when the player's interaction target is tagged "Bush".
					if (Player.InteractionObject != null && Player.InteractionObject.tag == "Bush") {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;
				case 21:
					// Res is declared here but is scoped to the whole switch block. Cases 24 and
					// 27 assign it before reading it, so no value carries over between cases.
					int Res = 0;
					if (Player.PlayerObjects.ContainsKey ("Berries")) {
						Res = Player.PlayerObjects ["Berries"];
					}
					if (ResCount < Res && Next) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 22:
					if (Player.InteractionObject != null && Player.InteractionObject.tag == "Trees") {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 23:
					// Advances 0.1 s before the collection timer reaches SborTime, so the next
					// hint appears as the collection finishes.
					if (Player.IsCollectTree2 && Player.Timer >= Player.SborTime - 0.1f) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 24:
					Res = 0;
					if (Player.PlayerObjects.ContainsKey ("Wood")) {
						Res = Player.PlayerObjects ["Wood"];
					}
					if (ResCount < Res) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 25:
					if (Next) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 26:
					if (Next) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 27:
					Res = 0;
					if (Player.PlayerObjects.ContainsKey ("Meat")) {
						Res = Player.PlayerObjects ["Meat"];
					}
					// Comparison is inverted: this step completes when the meat count drops below
					// the baseline set at step 25, meaning meat was used, and the step-27 click
					// happened.
					if (ResCount > Res && Next) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 28:
					if (Player.InventoryInGame.activeSelf) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 30:
					if (Player.WeaponOnHand != null && Player.WeaponOnHand.name == "Icon_Boutle") {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 31:
					// Advances when the Boutle count drops below the baseline from step 31.
					// Indexes the dictionary directly, so the "Boutle" key must exist.
					if (ResCount > Player.PlayerObjects ["Boutle"]) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 32:
					// Advances when the Boutle count rises above the baseline taken at step 32.
					if (ResCount < Player.PlayerObjects ["Boutle"]) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 33:
					// Opening the build panel jumps straight to step 41. Steps 34 to 40 are
					// reached only through the default branch of ButtonSkipTutorial at step 33.
					if (Player.PlayerInter.BuildPanel.activeSelf) {
						ShowTutorialStep (41);
					}
					break;


				case 34:
					if (Next) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 35:
					if (Next) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 36:
					if (Next) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 37:
					if (Next) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 38:
					if (Next) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 39:
					if (Next) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				case 40:
					// Closing the build panel ends the build walkthrough and shows step 41.
					if (!Player.PlayerInter.BuildPanel.activeSelf) {
						ShowTutorialStep (TutorialStep + 1);
					}
					break;

				}
			}
		} else if (PlayerPrefs.GetInt ("Tutorial", 0) == 1) {
			TutorialStart = false;
			TutorialBack.SetActive (false);
			TutorialWindow.SetActive (false);
			Destroy (BirdButton);
			Destroy (TutorialBack);
			Destroy (TutorialWindow);
			Destroy (this);
		}
	}

	/// <summary>
	/// Plays a cue, stores the step, shows both objects and clears Next, then applies the step's
	/// layout. Steps with no UI target hide the highlight again straight after. Each window
	/// placement is an Otstup multiple away from the anchor, then clamped by CheckWindowPosition.
	/// </summary>
	public void ShowTutorialStep(int Step){
		Player.ArmSc.PlayPlayerSound ("Bird");
		TutorialStep = Step;
		TutorialBack.SetActive (true);
		TutorialWindow.SetActive (true);

		Next = false;

		switch (TutorialStep) {
		case 1:
			TutorialSkip.SetActive (false);
			TutorialBack.transform.position = StickBase.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep1");
			// Centers the window horizontally over the anchor, one Otstup above it.
			TutorialWindow.transform.position = StickBase.transform.position + new Vector3 (0, Otstup, 0);		
			CheckWindowPosition ();
			break;

		case 2:
			TutorialSkip.SetActive (false);
			TutorialBack.transform.position = Run.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep2");
			TutorialWindow.transform.position = Run.transform.position + new Vector3 (0, Otstup, 0);
			CheckWindowPosition ();
			break;

		case 3:
			TutorialSkip.SetActive (false);
			TutorialBack.transform.position = Jump.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep3");
			TutorialWindow.transform.position = Jump.transform.position + new Vector3 (0, Otstup, 0);
			CheckWindowPosition ();
			break;

		case 4:
			TutorialSkip.SetActive (true);
			TutorialBack.transform.position = Energy.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep4");
			TutorialWindow.transform.position = Energy.transform.position + new Vector3 (0, Otstup, 0);
			CheckWindowPosition ();
			break;

		case 5:
			TutorialSkip.SetActive (true);
			TutorialBack.transform.position = Food.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep5");
			TutorialWindow.transform.position = Food.transform.position + new Vector3 (0, Otstup, 0);
			CheckWindowPosition ();
			break;

		case 6:
			TutorialSkip.SetActive (true);
			TutorialBack.transform.position = HP.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep6");
			TutorialWindow.transform.position = HP.transform.position + new Vector3 (0, Otstup, 0);
			CheckWindowPosition ();
			break;

		case 7:
			TutorialSkip.SetActive (false);
			TutorialBack.SetActive (false);

			// Spawns at the player's position, then moves the object 10 units along the player's
			// forward direction.
			CreateInTutorial = Instantiate (palka, Player.transform.position, palka.transform.rotation) as GameObject;
                CreateInTutorial.transform.position = Player.transform.position + Player.transform.forward * 10;
                CreateInTutorial.name = "cloneStick";
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep7");
			// No UI target for this step, so the window goes to the screen center.
			TutorialWindow.transform.position = new Vector3 (Screen.width / 2, Screen.height / 2, 0);		
			CheckWindowPosition ();
			// Baseline for the Stick check in Update. A missing key counts as 0.
			if (Player.PlayerObjects.ContainsKey ("Stick")) {
				ResCount = Player.PlayerObjects ["Stick"];
			} else {
				ResCount = 0;
			}

			break;	

		case 8:
			TutorialSkip.SetActive (false);
			TutorialBack.SetActive (false);

			CreateInTutorial = Instantiate (kamen, Player.transform.position, kamen.transform.rotation) as GameObject;
                CreateInTutorial.transform.position = Player.transform.position + Player.transform.forward * 10;
			CreateInTutorial.transform.localScale = new Vector3 (0.09f, 0.09f, 0.09f);
			CreateInTutorial.name = "cloneStone";
			CreateInTutorial.SetActive (true);

			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep8");
			TutorialWindow.transform.position = new Vector3 (Screen.width / 2, Screen.height / 2, 0);		
			CheckWindowPosition ();
			if (Player.PlayerObjects.ContainsKey ("Stone")) {
				ResCount = Player.PlayerObjects ["Stone"];
			} else {
				ResCount = 0;
			}

			break;	

		case 9:
			TutorialSkip.SetActive (true);
			TutorialBack.transform.position = Kanat.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep9");
			// Anchor is near the right edge, so the window is shifted left by two Otstup and up by
			// one.
			TutorialWindow.transform.position = Kanat.transform.position + new Vector3 (-Otstup * 2, Otstup, 0);
			CheckWindowPosition ();
			break;

		case 10:
			TutorialSkip.SetActive (false);
			TutorialBack.transform.position = Inventory.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep10");
			TutorialWindow.transform.position = Inventory.transform.position + new Vector3 (-Otstup * 2, Otstup, 0);
			CheckWindowPosition ();
			break;

		case 11:
			TutorialSkip.SetActive (false);
			TutorialBack.transform.position = Craft.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep11");
			TutorialWindow.transform.position = Craft.transform.position + new Vector3 (0, Otstup, 0);
			CheckWindowPosition ();
			break;

		case 12:
			TutorialSkip.SetActive (false);
			TutorialBack.transform.position = Stone.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep12");
			// Window goes below the anchor, by 1.25 Otstup.
			TutorialWindow.transform.position = Stone.transform.position + new Vector3 (0, -(Otstup + Otstup/4), 0);
			CheckWindowPosition ();
			break;

		case 13:
			TutorialSkip.SetActive (false);
			TutorialBack.transform.position = CraftButton.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep13");
			TutorialWindow.transform.position = CraftButton.transform.position + new Vector3 (-(Otstup + Otstup/2), 0, 0);
			CheckWindowPosition ();

			// Rock baseline used by Update case 13.
			if (Player.PlayerObjects.ContainsKey ("Rock")) {
				ResCount = Player.PlayerObjects ["Rock"];
			} else {
				ResCount = 0;
			}

			break;

		case 14:
			TutorialSkip.SetActive (false);
			TutorialBack.transform.position = InstrumentButton.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep14");
			TutorialWindow.transform.position = InstrumentButton.transform.position + new Vector3 (0, -(Otstup + Otstup/2), 0);
			CheckWindowPosition ();
			break;

		case 15:
			TutorialSkip.SetActive (false);
			TutorialBack.transform.position = Axe.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep15");
			TutorialWindow.transform.position = Axe.transform.position + new Vector3 (0, -(Otstup + Otstup/2), 0);
			CheckWindowPosition ();
			break;

		// Only moves the highlight. The text and window position stay as step 15 left them.
		case 16:
			TutorialSkip.SetActive (false);
			TutorialBack.transform.position = CraftButton.transform.position;
			CheckWindowPosition ();
			if (Player.EquipmentForSave.ContainsKey ("Icon_StoneAxe")) {
				ResCount = Player.EquipmentForSave ["Icon_StoneAxe"];
			} else {
				ResCount = 0;
			}
			break;

		case 17:
			TutorialSkip.SetActive (false);
			// If FirstPanel already holds an item, steps 17 to 19 are skipped by showing step 20
			// recursively.
			if (FirstPanel.transform.childCount == 0) {
				TutorialBack.transform.position = FirstPanel.transform.position;
				TutorialText.text = Localization.instance.getTextByKey("#TutorialStep17");
				TutorialWindow.transform.position = FirstPanel.transform.position + new Vector3 (0, Otstup, 0);
				CheckWindowPosition ();
			} else {
				TutorialStep = 20;
				ShowTutorialStep (TutorialStep);
			}
			break;

		case 18:
			TutorialSkip.SetActive (false);
			TutorialBack.transform.position = CreateInTutorial.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep18");
			TutorialWindow.transform.position = CreateInTutorial.transform.position + new Vector3 (0, Otstup/2 + Otstup/4, 0);
			// Adds a listener to the spawned object's Button so that clicking it completes step
			// 18.
			CreateInTutorial.GetComponent<Button> ().onClick.AddListener (() => {
				ChangeNext(18);
			});
			CheckWindowPosition ();
			break;

		case 19:
			TutorialSkip.SetActive (false);
			TutorialBack.transform.position = CreateInTutorial.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep19");
			TutorialWindow.transform.position = CreateInTutorial.transform.position + new Vector3 (0, Otstup, 0);
			// Clears the step-18 listener before adding the step-19 one, so only ChangeNext(19)
			// remains.
			CreateInTutorial.GetComponent<Button> ().onClick.RemoveAllListeners ();
			CreateInTutorial.GetComponent<Button> ().onClick.AddListener (() => {
				ChangeNext(19);
			});
			CheckWindowPosition ();
			break;

		case 20:
			TutorialBack.SetActive (false);
			TutorialSkip.SetActive (false);
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep20");
			TutorialWindow.transform.position = new Vector3 (Screen.width / 2, Screen.height / 2, 0);
			CheckWindowPosition ();
			break;

		case 21:
			TutorialSkip.SetActive (false);
			TutorialBack.transform.position = Collect.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep21");
			TutorialWindow.transform.position = Collect.transform.position + new Vector3 (-(Otstup + Otstup/2), 0, 0);
			CheckWindowPosition ();
			if (Player.PlayerObjects.ContainsKey ("Berries")) {
				ResCount = Player.PlayerObjects ["Berries"];
			} else {
				ResCount = 0;
			}
			break;

		case 22:
			TutorialBack.SetActive (false);
			TutorialSkip.SetActive (false);
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep22");
			TutorialWindow.transform.position = new Vector3 (Screen.width / 2, Screen.height / 2, 0);
			CheckWindowPosition ();
			break;

		case 23:
			TutorialSkip.SetActive (false);
			TutorialBack.transform.position = Cut.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep23");
			TutorialWindow.transform.position = Cut.transform.position + new Vector3 (-(Otstup + Otstup/2), 0, 0);
			CheckWindowPosition ();
			break;

		case 24:
			TutorialSkip.SetActive (false);
			TutorialBack.SetActive (false);
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep24");
			TutorialWindow.transform.position = new Vector3 (Screen.width / 2, Screen.height / 2, 0);
			CheckWindowPosition ();
			if (Player.PlayerObjects.ContainsKey ("Wood")) {
				ResCount = Player.PlayerObjects ["Wood"];
			} else {
				ResCount = 0;
			}
			break;

		case 25:
			TutorialSkip.SetActive (false);
			// If the rope is up, MenuRope is called and WaitRope(25) fills in the text after 2
			// seconds. Otherwise the step is laid out at once.
			if (!Player.PlayerInter.RopeUp) {
				TutorialBack.transform.position = Inventory.transform.position;
				TutorialText.text = Localization.instance.getTextByKey("#TutorialStep25");
				TutorialWindow.transform.position = Inventory.transform.position + new Vector3 (-Otstup * 2, Otstup, 0);
				CheckWindowPosition ();
			} else {
				Player.PlayerInter.MenuRope ();
				StartCoroutine (WaitRope(25));
			}

			// Replaces the Initialize listener, which reported step 10, so that the Inventory
			// button now reports step 25.
			Inventory.GetComponent<Button> ().onClick.RemoveAllListeners ();
			Inventory.GetComponent<Button> ().onClick.AddListener (() => {
				ChangeNext(25);
			});

			// Guarantees one Meat to eat. Example: with no meat, 1 is added and the baseline
			// becomes 1, and using it drops the count to 0, which satisfies Update case 27.
			if (!Player.PlayerObjects.ContainsKey ("Meat")) {
				Player.PlayerObjects.Add ("Meat", 1);
			}
			ResCount = Player.PlayerObjects ["Meat"];
			break;

		case 26:
			TutorialSkip.SetActive (false);
			TutorialBack.transform.position = Icon_meat.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep26");
			TutorialWindow.transform.position = Icon_meat.transform.position + new Vector3 (0, -Otstup, 0);
			CheckWindowPosition ();
			break;

		case 27:
			TutorialSkip.SetActive (false);
			TutorialBack.transform.position = Use.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep27");
			TutorialWindow.transform.position = Use.transform.position + new Vector3 (-Otstup * 2, 0, 0);
			CheckWindowPosition ();
			break;

		case 28:
			TutorialSkip.SetActive (true);
			TutorialBack.transform.position = Food.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep28");
			// Window is placed two Otstup below the food indicator.
			TutorialWindow.transform.position = Food.transform.position + new Vector3 (0, -Otstup*2, 0);
			CheckWindowPosition ();
			break;

		case 29:
			TutorialSkip.SetActive (true);
			TutorialBack.transform.position = WaterPanel.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep29");
			TutorialWindow.transform.position = WaterPanel.transform.position + new Vector3 (0, -Otstup*2, 0);
			CheckWindowPosition ();
			break;

		case 30:
			TutorialSkip.SetActive (false);
			TutorialBack.transform.position = Water.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep30");
			TutorialWindow.transform.position = Water.transform.position + new Vector3 (0, Otstup+Otstup/2, 0);
			CheckWindowPosition ();
			break;

		case 31:
			TutorialSkip.SetActive (false);
			TutorialBack.transform.position = Water.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep31");
			TutorialWindow.transform.position = Water.transform.position + new Vector3 (0, Otstup+Otstup/2, 0);
			CheckWindowPosition ();
			// Reads "Boutle" without a ContainsKey check, so the key must exist when step 31 is
			// shown. The same applies at step 32.
			ResCount = Player.PlayerObjects ["Boutle"];
			break;

		case 32:
			TutorialSkip.SetActive (false);
			TutorialBack.SetActive (false);
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep32");
			TutorialWindow.transform.position = new Vector3 (Screen.width / 2, Screen.height / 2, 0);
			CheckWindowPosition ();
			ResCount = Player.PlayerObjects ["Boutle"];
			break;

		case 33:
			TutorialSkip.SetActive (false);
			TutorialBack.SetActive (false);
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep33");
			TutorialWindow.transform.position = new Vector3 (Screen.width / 2, Screen.height / 2, 0);
			CheckWindowPosition ();
			break;

		case 34:
			TutorialSkip.SetActive (false);
			// Same rope handling as step 25, but both objects are hidden while waiting.
			// TutorialStep stays 34, and WaitRope(35) reshows the step-34 text.
			if (!Player.PlayerInter.RopeUp) {
				TutorialBack.transform.position = BuildButton.transform.position;
				TutorialText.text = Localization.instance.getTextByKey("#TutorialStep34");
				TutorialWindow.transform.position = BuildButton.transform.position + new Vector3 (-(Otstup+Otstup/2), 0, 0);
				CheckWindowPosition ();
			} else {
				TutorialBack.SetActive (false);
				TutorialWindow.SetActive (false);
				Player.PlayerInter.MenuRope ();
				StartCoroutine (WaitRope(35));
			}	
			break;

		case 35:
			TutorialBack.transform.position = Foundation.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep35");
			// Window is placed above the foundation button, by Otstup plus a third.
			TutorialWindow.transform.position = Foundation.transform.position + new Vector3 (0, (Otstup+Otstup/3), 0);
			CheckWindowPosition ();
			break;

		case 36:
			TutorialBack.transform.position = Accept.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep36");
			TutorialWindow.transform.position = Accept.transform.position + new Vector3 (-(Otstup+Otstup/2), 0, 0);
			CheckWindowPosition ();
			break;

		case 37:
			TutorialBack.transform.position = Rot.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep37");
			TutorialWindow.transform.position = Rot.transform.position + new Vector3 (-(Otstup+Otstup/2), 0, 0);
			CheckWindowPosition ();
			break;

		case 38:
			TutorialBack.transform.position = Back.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep38");
			TutorialWindow.transform.position = Back.transform.position + new Vector3 (-(Otstup+Otstup/2), 0, 0);
			CheckWindowPosition ();
			break;

		case 39:
			TutorialBack.transform.position = Delete.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep39");
			TutorialWindow.transform.position = Delete.transform.position + new Vector3 (-(Otstup+Otstup/2), 0, 0);
			CheckWindowPosition ();
			break;

		case 40:
			TutorialBack.transform.position = CloseBuildButton.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep40");
			TutorialWindow.transform.position = CloseBuildButton.transform.position + new Vector3 (-(Otstup+Otstup/2), 0, 0);
			CheckWindowPosition ();
			break;

		case 41:
			TutorialSkip.SetActive (false);
			TutorialBack.SetActive (false);
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep41");
			TutorialWindow.transform.position = new Vector3 (Screen.width / 2, Screen.height / 2, 0);		
			CheckWindowPosition ();
			break;
		}
	}

	/// <summary>
	/// After 2 seconds, reapplies the layout that ShowTutorialStep postponed while the rope moved.
	/// y picks the layout: 25 for the inventory hint, 35 for the build-button hint.
	/// </summary>
	IEnumerator WaitRope(int y){
		yield return new WaitForSeconds (2);
		if (y == 25) {
			TutorialBack.transform.position = Inventory.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep25");
			// Shifts left by one Otstup, whereas the immediate step-25 layout shifts left by two.
			TutorialWindow.transform.position = Inventory.transform.position + new Vector3 (-Otstup, Otstup, 0);
			CheckWindowPosition ();
		}
		if (y == 35) {
			// The step-34 branch hid both objects before waiting, so they are reactivated here.
			TutorialBack.SetActive (true);
			TutorialWindow.SetActive (true);
			TutorialBack.transform.position = BuildButton.transform.position;
			TutorialText.text = Localization.instance.getTextByKey("#TutorialStep34");
			TutorialWindow.transform.position = BuildButton.transform.position + new Vector3 (-(Otstup+Otstup/2), 0, 0);
			CheckWindowPosition ();
		}

	}

	/// <summary>
	/// Keeps the window center inside the screen by applying four checks in order, re-reading the
	/// position after each. Example: with ScreenX 0.5, TutScale.x 300 and a 1600-pixel screen, the
	/// left limit is 600. Any x from 1300 upward is pulled back to 1600 - (300 + 150) = 1150.
	/// </summary>
	void CheckWindowPosition(){
		Vector3 temp = TutorialWindow.transform.position;
		// The left bound uses the full window width in pixels, not half.
		if (temp.x <= TutScale.x/ScreenX) {
			TutorialWindow.transform.position = new Vector3 (TutScale.x/ScreenX, temp.y, temp.z);
		}

		temp = TutorialWindow.transform.position;
		if(temp.x >= Screen.width - TutScale.x/2/ScreenX){
			TutorialWindow.transform.position = new Vector3(Screen.width - (TutScale.x/2/ScreenX + Otstup/2) , temp.y, temp.z);
		}

		temp = TutorialWindow.transform.position;
		if(temp.y <= TutScale.y/2/ScreenY){
			TutorialWindow.transform.position = new Vector3 (temp.x, TutScale.y/2/ScreenY, temp.z);
		}

		temp = TutorialWindow.transform.position;
		// Near the top, the window is pushed down by an extra Otstup beyond its half height.
		if(temp.y >= Screen.height - TutScale.y/2/ScreenY){
			TutorialWindow.transform.position = new Vector3(temp.x ,Screen.height - (TutScale.y/2/ScreenY + Otstup) , temp.z);
		}
	}

	/// <summary>
	/// Does the step's expected action for the player, then advances. FromBtn is false when called
	/// from ButtonCloseTutorial, which has already played the click sound.
	/// </summary>
	public void ButtonSkipTutorial(bool FromBtn){
		if (FromBtn) {
			Player.ArmSc.PlayPlayerSound ("buttonSnd");
		}
		switch (TutorialStep) {
		// Removes the spawned pickup and grants the item directly: one is added to an existing
		// count, or the key is created with 1.
		case 7:
			Destroy (CreateInTutorial);
			if (Player.PlayerObjects.ContainsKey ("Stick")) {
				Player.PlayerObjects ["Stick"] = Player.PlayerObjects ["Stick"] + 1;
			} else {
				Player.PlayerObjects ["Stick"] = 1;
			}
			Player.ShowNewItem ("Stick");
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;
		case 8:
			Destroy (CreateInTutorial);
			if (Player.PlayerObjects.ContainsKey ("Stone")) {
				Player.PlayerObjects ["Stone"] = Player.PlayerObjects ["Stone"] + 1;
			} else {
				Player.PlayerObjects ["Stone"] = 1;
			}
			Player.ShowNewItem ("Stone");
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;
		case 9:
			// If the rope is up, MenuRope is called, the window is hidden and the step advances
			// after 2 seconds. Otherwise the step advances at once.
			if (Player.PlayerInter.RopeUp) {
				Player.PlayerInter.MenuRope ();
				TutorialBack.SetActive (false);
				TutorialWindow.SetActive (false);
				StartCoroutine (WaitNextStep (2));
			} else {
				TutorialStep++;
				ShowTutorialStep (TutorialStep);
			}
			break;

		case 10:
			Player.OpenInventory ();
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;

		case 11:
			Player.CraftContr.OpenCraft ();
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;

		case 12:
			Player.CraftContr.ViewCraft (Stone.GetComponent<CraftScript> ());
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;

		case 13:
			// Starts the craft, hides the window and advances after 5 seconds.
			Player.CraftContr.StartCraft ();
			TutorialBack.SetActive (false);
			TutorialWindow.SetActive (false);
			StartCoroutine (WaitNextStep (5));
			break;

		case 14:
			Player.CraftContr.OpenCraftTab ("Instr");
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;

		case 15:
			Player.CraftContr.ViewCraft (Axe.GetComponent<CraftScript> ());
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;

		case 16:
			// Starts the axe craft and hides the window without advancing. Update case 16 advances
			// once the axe count rises and the inventory is visible.
			Player.CraftContr.StartCraft ();
			TutorialBack.SetActive (false);
			TutorialWindow.SetActive (false);
			break;

		case 17:
			// Selects the first equipment slot and opens the equipment chooser on the player's
			// behalf.
			FirstPanel.GetComponent<IconOnGameScript> ().ImOn ();
			Player.OpenChooseEquipment ();
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;

		case 18:
			CreateInTutorial.GetComponent<IconScript> ().ImOn ();
			TutorialStep++;
			ShowTutorialStep (TutorialStep);

			break;

		case 19:
			CreateInTutorial.GetComponent<IconScript> ().ImOn ();
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;

		case 25:
			Player.OpenInventory ();
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;

		case 26:
			Icon_meat.GetComponent<IconScript> ().ImOn ();
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;

		case 27:
			Icon_meat.GetComponent<IconScript> ().ImOn ();
			Player.UseObject ();
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;

		case 28:
			// Only hides the window. Update case 28 still advances once the inventory is shown.
			TutorialBack.SetActive (false);
			TutorialWindow.SetActive (false);

			break;

		case 29:			
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;

		case 30:
			Water.GetComponent<IconScript> ().ImOn ();
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;

		case 31:
			Water.GetComponent<IconScript> ().ImOn ();
			Player.UseObject ();
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;

		case 32:
			// Moves from step 32 to step 33, the closing message of the main path.
			TutorialStep = 33;
			ShowTutorialStep (TutorialStep);
			break;

		case 34:
			Player.PlayerInter.OpenBildingInterface ();
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;

		case 35:		
			// Skipping at step 35 jumps to step 40, leaving out the build-control hints for steps
			// 36 to 39.
			TutorialStep = 40;
			ShowTutorialStep (TutorialStep);
			break;

		case 36:			
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;

		case 37:
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;

		case 38:
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;

		case 39:
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;

		case 40:
			// Closes the build interface for the player, then shows step 41.
			Player.PlayerInter.CloseBuildingInterface ();
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;

		default:
			// Covers every step without its own case, including the informational steps 1 to 6 and
			// step 33, which then starts the build walkthrough at 34.
			TutorialStep++;
			ShowTutorialStep (TutorialStep);
			break;
		}
	}

	/// <summary>
	/// Increments whatever TutorialStep is when the wait ends, not the step that was current when
	/// the wait started.
	/// </summary>
	IEnumerator WaitNextStep(int x){
		yield return new WaitForSeconds (x);
		TutorialStep++;
		ShowTutorialStep (TutorialStep);
	}



	/// <summary>
	/// Informational steps and build steps 35 to 39 treat close as skip. Steps 33 and 41 finish the
	/// tutorial. Every other step only hides the window behind BirdButton.
	/// </summary>
	public void ButtonCloseTutorial(){
		Player.ArmSc.PlayPlayerSound ("buttonSnd");
		switch (TutorialStep) {
		case 4:
			ButtonSkipTutorial (false);
			break;

		case 5:
			ButtonSkipTutorial (false);
			break;

		case 6:
			ButtonSkipTutorial (false);
			break;

		case 29:
			ButtonSkipTutorial (false);
			break;

		case 33:
			// Persists the finished flag, so Update tears the tutorial down on every later run.
			// The objects and this component are then destroyed.
			PlayerPrefs.SetInt ("Tutorial",1);

			TutorialStart = false;
			TutorialBack.SetActive (false);
			TutorialWindow.SetActive (false);
			Destroy (BirdButton);
			Destroy (TutorialBack);
			Destroy (TutorialWindow);
			Destroy (this);
			break;

		case 35:
			// Delegates to skip, which jumps from step 35 to step 40.
			ButtonSkipTutorial (false);
			break;

		case 36:
			ButtonSkipTutorial (false);
			break;

		case 37:
			ButtonSkipTutorial (false);
			break;

		case 38:
			ButtonSkipTutorial (false);
			break;

		case 39:
			ButtonSkipTutorial (false);
			break;

		case 41:
			// Same finishing sequence as step 33, run from the final step.
			PlayerPrefs.SetInt ("Tutorial",1);
			TutorialStart = false;
			TutorialBack.SetActive (false);
			TutorialWindow.SetActive (false);
			Destroy (BirdButton);
			Destroy (TutorialBack);
			Destroy (TutorialWindow);
			Destroy (this);
			break;

		default:
			// Saves the highlight state so that ShowTutorialWindow can restore it when BirdButton
			// is used to reopen the window.
			BackState = TutorialBack.activeSelf;
			TutorialBack.SetActive (false);
			TutorialWindow.SetActive (false);
			BirdButton.SetActive (true);
			break;
		}
	}
}
