/*
 * Handles building-mode placement, deletion, undo and the saving and loading of placed building
 * pieces. Update runs every frame. While a piece is being placed, it moves the preview in
 * moveObjects to the cell under the screen centre. In delete mode it selects the "House" block
 * that is clicked. SetBuildType starts a mode and creates a preview. AcceptMoveObject places the
 * preview, takes one item from the player's inventory and pushes the piece onto listObjects, which
 * RemoveMoveObject uses as an undo stack. SaveBuildings and LoadBuildings write and read parallel
 * PlayerPrefsX arrays whose entries share one index per piece.
 */
using UnityEngine;
using System.Collections.Generic;


public class BuildScript : MonoBehaviour {

	public PlayerController P;
	/// <summary>
	/// Every placed or loaded piece is made a child of this object, so LoadBuildings can clear the
	/// scene by destroying its children.
	/// </summary>
	public GameObject parentObjects;
	public GameObject[] buildObjects;
	/// <summary>
	/// Undo stack of placed pieces, most recent last, which RemoveMoveObject pops.
	/// </summary>
	public List<GameObject> listObjects = new List<GameObject>(); 

	/// <summary>
	/// The preview piece that follows the screen centre until it is accepted or cancelled.
	/// </summary>
	public BuildBlock moveObjects;
	/// <summary>
	/// The block hit by the placement ray or selected in delete mode; for type 2 pieces and torches
	/// it becomes the parent of the placed piece.
	/// </summary>
	public BuildBlock clickObject;

	/// <summary>
	/// -1 is delete mode, -2 is move/idle, and 0 to 4 are the placement categories from
	/// FindBuildType.
	/// </summary>
	public int BuildType = 1;
	public int selectItem = 1;
	private bool isBuilding;

	private Vector3 staticBlockSize = new Vector3(35,20,35);
	private float rayDist = 100;

	private Vector3 ScreenCenter ;
	private int ChestNumber;

	public List<GameObject> Candles = new List<GameObject>();
	public List<GameObject> Torches = new List<GameObject>();

	/// <summary>
	/// Writes one entry per "House"-tagged object into parallel arrays keyed by SaveNumber. Chest
	/// contents go under separate keys numbered by the order in which chests are found; for
	/// example, the third chest with SaveNumber "2" uses "namesOfObjectInChest32".
	/// </summary>
	public void SaveBuildings(string SaveNumber)
	{
		GameObject[] AllBuildObjects = GameObject.FindGameObjectsWithTag("House");
		
		int countSaveObjects = AllBuildObjects.Length;
		ChestNumber = 0;
		
		string[] saveObjectName = new string[countSaveObjects];
		Vector3[] saveObjectPos = new Vector3[countSaveObjects];
		Quaternion[] saveObjectRotat = new Quaternion[countSaveObjects];
		
		
		bool[]  saveBuildBlockStructIsInit = new bool[countSaveObjects]; 
		string[]  saveBuildBlockStructName = new string[countSaveObjects]; 
		int[] saveBuildBlockStructBuildType = new int[countSaveObjects]; 
		Vector3[]  saveBuildBlockStructPositionReal = new Vector3[countSaveObjects]; 
		Vector3[] saveBuildBlockStructPosition = new Vector3[countSaveObjects]; 
		Vector3[] saveBuildBlockStructBlockSize = new Vector3[countSaveObjects]; 
		Quaternion[] saveBuildBlockStructRotation = new Quaternion[countSaveObjects]; 
		
		
		for (int i = 0; i < countSaveObjects; i++) {
			
			BuildBlock SaveBuild=AllBuildObjects[i].GetComponent<BuildBlock>();
			
			saveObjectName[i]= SaveBuild.name;
			saveObjectPos[i]= SaveBuild.GetRealPosition();
			saveObjectRotat[i]= SaveBuild.GetRotation();


			// A chest's dictionary is split into two arrays of the same order, so that name index
			// k matches count index k.
			if(SaveBuild.name=="Chest")
			{

				ChestNumber++;

				ChestScript CHS=SaveBuild.GetComponent<ChestScript>();

				string[] names=new string[CHS.ChestObjects.Count];
				int[] count=new int[CHS.ChestObjects.Count];
				int itn=0;
				foreach(KeyValuePair<string, int> elem in CHS.ChestObjects)
				{
					names[itn]=elem.Key;
					count[itn]=elem.Value;
					itn++;
				}

				PlayerPrefsX.SetStringArray("namesOfObjectInChest"+ChestNumber+SaveNumber,names);
				PlayerPrefsX.SetIntArray("numberOfObjectInChest"+ChestNumber+SaveNumber,count);


			}

			saveBuildBlockStructIsInit[i] = SaveBuild.clickObjectStruct.isinit;
			// Blocks with no recorded struct still get zero entries, so every array keeps the same
			// length and index as saveObjectName.
			if(saveBuildBlockStructIsInit[i])
			{
				saveBuildBlockStructName[i] = SaveBuild.clickObjectStruct.name;
				saveBuildBlockStructBuildType[i]=SaveBuild.clickObjectStruct.buildType;
				saveBuildBlockStructPositionReal[i]=SaveBuild.clickObjectStruct.positionReal;
				saveBuildBlockStructPosition[i]=SaveBuild.clickObjectStruct.position;
				saveBuildBlockStructBlockSize[i]=SaveBuild.clickObjectStruct.blockSize;
				saveBuildBlockStructRotation[i]=SaveBuild.clickObjectStruct.rotation;
			}
			else
			{
				saveBuildBlockStructName[i] = string.Empty;
				saveBuildBlockStructBuildType[i]=0;
				saveBuildBlockStructPositionReal[i]=Vector3.zero;
				saveBuildBlockStructPosition[i]=Vector3.zero;
				saveBuildBlockStructBlockSize[i]=Vector3.zero;
				saveBuildBlockStructRotation[i]=Quaternion.Euler(0,0,0);
			}
			
			
		}
		
		PlayerPrefsX.SetStringArray("saveObjectName"+SaveNumber, saveObjectName);
		PlayerPrefsX.SetVector3Array("saveObjectPos"+SaveNumber, saveObjectPos);
		PlayerPrefsX.SetQuaternionArray("saveObjectRotat"+SaveNumber, saveObjectRotat);
		
		PlayerPrefsX.SetBoolArray("saveBuildBlockStructIsInit"+SaveNumber,saveBuildBlockStructIsInit);
		PlayerPrefsX.SetStringArray("saveBuildBlockStructName"+SaveNumber,saveBuildBlockStructName);
		PlayerPrefsX.SetIntArray("saveBuildBlockStructBuildType"+SaveNumber,saveBuildBlockStructBuildType);
		PlayerPrefsX.SetVector3Array("saveBuildBlockStructPositionReal"+SaveNumber,saveBuildBlockStructPositionReal);
		PlayerPrefsX.SetVector3Array("saveBuildBlockStructPosition"+SaveNumber,saveBuildBlockStructPosition);
		PlayerPrefsX.SetVector3Array("saveBuildBlockStructBlockSize"+SaveNumber,saveBuildBlockStructBlockSize);
		PlayerPrefsX.SetQuaternionArray("saveBuildBlockStructRotation"+SaveNumber,saveBuildBlockStructRotation);
		
		
		
	}

	/// <summary>
	/// Rebuilds the scene from the arrays SaveBuildings wrote. Entry i in each array describes the
	/// same piece, and chests are numbered again in load order to find their contents.
	/// </summary>
	public void LoadBuildings(string SaveNumber)
	{
		// Unity's Destroy takes effect at the end of the frame, so the old children are removed
		// even though new ones are added to the same parent.
		DestroyObjectChild(parentObjects);
		// The candles and torches being destroyed no longer count as near the loaded ones.
		Candles.Clear();
		Torches.Clear();
		ChestNumber = 0;


		string[] loadObjectName = PlayerPrefsX.GetStringArray("saveObjectName"+SaveNumber);
		Vector3[] loadObjectPos = PlayerPrefsX.GetVector3Array("saveObjectPos"+SaveNumber);
		Quaternion[] loadObjectRotat = PlayerPrefsX.GetQuaternionArray("saveObjectRotat"+SaveNumber);
		
		bool[] loadBuildBlockStructIsInit= PlayerPrefsX.GetBoolArray("saveBuildBlockStructIsInit"+SaveNumber);
		string[] loadBuildBlockStructName = PlayerPrefsX.GetStringArray("saveBuildBlockStructName"+SaveNumber);
		int[] loadBuildBlockStructBuildType= PlayerPrefsX.GetIntArray("saveBuildBlockStructBuildType"+SaveNumber);
		Vector3[] loadBuildBlockStructPositionReal= PlayerPrefsX.GetVector3Array("saveBuildBlockStructPositionReal"+SaveNumber);
		Vector3[] loadBuildBlockStructPosition= PlayerPrefsX.GetVector3Array("saveBuildBlockStructPosition"+SaveNumber);
		Vector3[] loadBuildBlockStructBlockSize= PlayerPrefsX.GetVector3Array("saveBuildBlockStructBlockSize"+SaveNumber);
		Quaternion[] loadBuildBlockStructRotation= PlayerPrefsX.GetQuaternionArray("saveBuildBlockStructRotation"+SaveNumber);
		
		
		int countLoadObjects = loadObjectName.Length;
		for (int i = 0; i < countLoadObjects; i++) {
			
			// The prefab is found by name, and its placement category comes from the same name.
			int findIdObj=FindObjectOnName(loadObjectName[i]);
			int findbuildType = FindBuildType(loadObjectName[i]);
			
			
			GameObject obj = Instantiate(buildObjects[findIdObj]);
			obj.transform.parent = parentObjects.transform;
			obj.transform.position = loadObjectPos[i];
			obj.transform.rotation = loadObjectRotat[i];
			
			
			BuildBlock loadBuild = obj.GetComponent<BuildBlock>();
			loadBuild.LoadObject(findbuildType, loadObjectName[i]);

			if(obj.name=="Chest")
			{
				
				ChestNumber++;
				
				ChestScript CHS=obj.GetComponent<ChestScript>();
				
				print ("namesOfObjectInChest"+ChestNumber+SaveNumber);
					
				string[] names=PlayerPrefsX.GetStringArray("namesOfObjectInChest"+ChestNumber+SaveNumber);

				int[] count=PlayerPrefsX.GetIntArray("numberOfObjectInChest"+ChestNumber+SaveNumber);

					

				// Rebuilds the dictionary pair by pair from the two parallel arrays.
				for(int ctn=0;ctn<names.Length;ctn++)
				{
					
				CHS.ChestObjects.Add(names[ctn], count[ctn]);

				}
				
				
			}
			
			
			if(obj.name=="Candle")
			{
				CandleSetting(obj);
			}	

			// Loaded torches go through TorchSetting, as placed ones do in AcceptMoveObject, and
			// also get their box collider enabled.
			if(obj.name=="HouseTorch")
			{
				TorchSetting(obj);
				obj.GetComponent<BoxCollider>().enabled=true;
			}	


			loadBuild.clickObjectStruct.isinit = loadBuildBlockStructIsInit[i];
			
			loadBuild.clickObjectStruct.name = loadBuildBlockStructName[i];
			loadBuild.clickObjectStruct.buildType = loadBuildBlockStructBuildType[i];
			loadBuild.clickObjectStruct.positionReal = loadBuildBlockStructPositionReal[i];
			loadBuild.clickObjectStruct.position = loadBuildBlockStructPosition[i];
			loadBuild.clickObjectStruct.blockSize = loadBuildBlockStructBlockSize[i];
			loadBuild.clickObjectStruct.rotation = loadBuildBlockStructRotation[i];

			
		}
		
	}


	/// <summary>
	/// Walks from the last child to the first.
	/// </summary>
	private  void DestroyObjectChild(GameObject Obj)
	{
		for (int i = Obj.transform.childCount - 1; i >= 0; i--) {
			
			Destroy(Obj.transform.GetChild(i).gameObject);
		}
	}
	
	void Start()
	{
		// Integer division; a 1920x1080 screen gives (960, 540), which is the point every
		// placement ray aims through.
		ScreenCenter.x = Screen.width / 2; 
		ScreenCenter.y = Screen.height / 2;
		
	}
	
	void Update()
	{

		// The categories 0 to 4 move the preview and -1 handles clicks; -2 does nothing.
		if(BuildType >=0)
		{
			Building();
		}
		else if(BuildType == -1)
		{
			Destoyer();
		}
	}
	
	void Building()	
	{
		if (moveObjects) 
		{

			moveObjects.transform.position = FindSetPos();
		
		}
	}

	void Destoyer()
	{
		if(Input.GetMouseButtonDown(0))
			FindDestroyObj(Input.mousePosition);
	}


	/// <summary>
	/// Clearing the flag while placing ends the current placement through TouchEnd.
	/// </summary>
	public void SetIsBuilding(bool flag)
	{
		isBuilding = flag;
		
		if(!isBuilding && BuildType >=0)
			TouchEnd();
		
	}
	
	/// <summary>
	/// Returns the index of the first prefab with that exact name, or -1 when none matches.
	/// </summary>
	int FindObjectOnName(string str)
	{
		
		for (int i = 0; i < buildObjects.Length; i++) {
			
			if(buildObjects[i].name == str) return i;
		}
		return -1;
	}
	
	/// <summary>
	/// Cancels any preview, because "move" maps to -2 and creates no new preview.
	/// </summary>
	void OnDisable()
	{
		SetBuildType ("move");
	}
	
	/// <summary>
	/// Maps a piece name to its placement category: 0 for foundations, stairs and furniture, 1 for
	/// walls and fences, 2 for doors and windows, 3 for floors, 4 for roofs. For example,
	/// "WoodWallDoor" gives 1 and "Door" gives 2. Any name not listed gives -1, the same as
	/// "delete".
	/// </summary>
	int FindBuildType(string str)
	{
		switch(str)
		{
		case "Foundation":
			return 0;
			
		case "StoneFoundation":
			return 0;
			
		case"WoodStairs": 
			return 0;
		
		case"StoneStairs": 
			return 0;
			
			
		case "WoodWall":
			return 1;
		
		case "StoneWall":
			return 1;
			
		case "WoodWallDoor":
			return 1;

		case "StoneWallDoor":
			return 1;
			
		case "WoodWallWindow":
			return 1;
		
		case "StoneWallWindow":
			return 1;
		
		case "Fence":
			return 1;
		
		case "StoneFence":
			return 1;
			
		case "HalfWoodWall":
			return 1;
		
		case "HalfStoneWall":
			return 1;
			
			
		case "Window":
			return 2;
			
		case "Door":
			return 2;
			
			
		case "WoodFloor":
			return 3;
			
		case "StoneFloor":
			return 3;
			


		case "Roof":
			return 4;
			
		case "StoneRoof":
			return 4;
			
			
		case "Firecamp":
			return 0;

			
		case "Bed":
			return 0;

		case "Table":
			return 0;

		case "Chair":
			return 0;

			case "Wardrobe":
			return 0;
			
		case "Case":
			return 0;

			case "Chest":
			return 0;

		case "Candle":
			return 0;

		case "HouseTorch":
			return 0;

		case "delete":
			return -1;
			
			
		case "move":
			return -2;
			
		default: return -1;
		}
	}

	/// <summary>
	/// Only names the player owns, plus "delete" and "move", are accepted. Otherwise the call
	/// changes nothing.
	/// </summary>
	public void SetBuildType(string str)
	{

		if(P.PlayerObjects.ContainsKey(str)||str=="delete" || str=="move")
		{
			// Destroys the old preview first, so that switching items never leaves two previews.
			CencleMoveObject();
			
			selectItem = FindObjectOnName(str);
			BuildType = FindBuildType(str);
			if(clickObject)
			{
				clickObject.Select(false);
				clickObject = null;
			}
			if(moveObjects)
				moveObjects.Select(false);
			// Only placement categories get a preview; delete and move leave moveObjects empty.
			if(BuildType >= 0)
				InstantiateObject();
		}
	}
	
	
	/// <summary>
	/// Creates a new preview from the selected prefab and starts it out flagged as an invalid
	/// position, until FindPointOnMap finds a surface.
	/// </summary>
	void InstantiateObject()
	{

		if(moveObjects)
			moveObjects.Select(false);
		GameObject obj = Instantiate(buildObjects[selectItem]);
		obj.transform.parent = parentObjects.transform;
		moveObjects = obj.GetComponent<BuildBlock>();
		moveObjects.MyInit(BuildType, buildObjects[selectItem].name);
		moveObjects.transform.position = FindPointOnMap(ScreenCenter);
		moveObjects.isInvalidPos = true;
	}
	
	/// <summary>
	/// Finalises the preview's parenting and clears clickObject. Torches and type 2 pieces are
	/// attached to the block they were placed against.
	/// </summary>
	void TouchEnd()
	{
		isBuilding = false;

		if(moveObjects)
		{
			if(moveObjects.name=="HouseTorch" && clickObject)
				moveObjects.transform.SetParent(clickObject.transform);


			if(BuildType == 2 && clickObject)
				moveObjects.transform.parent = clickObject.transform;

			clickObject = null;

			moveObjects.DestroyObject();	
		
			if(moveObjects && moveObjects.name!="Firecamp")
				listObjects.Add(moveObjects.gameObject);
		}


	}
	/// <summary>
	/// Runs only when the preview reports canBuild. It uses up one inventory item; for example, a
	/// count of 3 becomes 2, and a count of 1 removes the key.
	/// </summary>
	public void AcceptMoveObject()
	{
		if(moveObjects)
		{
			if(moveObjects.GetComponent<BuildBlock>().canBuild)
			{
				TouchEnd();
				if(moveObjects)
				{


					if(P.PlayerObjects.ContainsKey(moveObjects.name))
					{
						
						int count=P.PlayerObjects[moveObjects.name];
						
						
						if(count-1>0)
						{
							P.PlayerObjects[moveObjects.name]=count-1;
						}
						else
						{
							
							P.PlayerObjects.Remove(moveObjects.name);
							
						}
						
					}
					
					P.PlayerInter.ShowBuildingCount();



					if(BuildType == 2 && clickObject)
						moveObjects.transform.parent = clickObject.transform;

					// Candles and torches register with the proximity lists, so later ones can
					// check against them. Chests and pieces with audio are added to the player's
					// collections.
					if(moveObjects.name=="Candle")
					{
					CandleSetting(moveObjects.gameObject);
					}

					if(moveObjects.name=="HouseTorch")
					{
						TorchSetting(moveObjects.gameObject);
					}

					if(moveObjects.name=="Chest")
					{
						P.FurContr.AllChest.Add(moveObjects.GetComponent<ChestScript>());
					}

					if(moveObjects && moveObjects.name!="Firecamp")
						listObjects.Add(moveObjects.gameObject);
					if(moveObjects.GetComponent<AudioSource>())
						P.PlayerInter.AllAudio.Add(moveObjects.GetComponent<AudioSource>());


					moveObjects.Select(false);
					moveObjects = null;
					// Sets BuildType to -2, so Update stops moving a preview after placement.
					BuildType =- 2;
					
					
					

				}
			}
		}
		TouchEnd();
	}
	
	/// <summary>
	/// Turns the light on only if no registered candle is near. The candle is registered either
	/// way.
	/// </summary>
	public void CandleSetting(GameObject C)
	{

		if(NoCandleNear(C))
		C.transform.FindChild("Light").gameObject.SetActive(true);

		Candles.Add(C);
	}
	/// <summary>
	/// A candle counts as near when it is closer than 20 units and its height differs by less than
	/// 10. For example, one 15 units away and 12 units higher does not count.
	/// </summary>
	bool NoCandleNear(GameObject C)
	{
		for(int i=0;i<Candles.Count;i++)
		{
			if(Vector3.Distance(C.transform.position,Candles[i].transform.position)<20)
			{

				if(Mathf.Abs(C.transform.position.y-Candles[i].transform.position.y)<10)
					return false;
			}
		}

		return true;
	
	}
	/// <summary>
	/// A torch within 20 units of any registered torch has its audio turned off. The AudioSource is
	/// added to AllAudio in either case.
	/// </summary>
	public void TorchSetting(GameObject C)
	{
		
		if(!NoTorchNear(C))
			C.GetComponent<AudioSource>().enabled=false;

		Torches.Add(C);

		P.PlayerInter.AllAudio.Add(C.GetComponent<AudioSource>());
	}
	bool NoTorchNear(GameObject C)
	{
		for(int i=0;i<Torches.Count;i++)
		{
			if(Vector3.Distance(C.transform.position,Torches[i].transform.position)<20)
			{
						return false;
			}
		}
		
		return true;
		
	}
	/// <summary>
	/// Sets BuildType to -2, the "move" value.
	/// </summary>
	public void CencleMoveObject()
	{
		if(moveObjects)
		{
			Destroy(moveObjects.gameObject);
		}
		BuildType =- 2;
	}
	
	/// <summary>
	/// Each call turns the preview 90 degrees around Y and sets autorotat to false.
	/// </summary>
	public void RotateMoveObject()
	{
		if(moveObjects)
		{
			moveObjects.autorotat = false;
			Vector3 rot = moveObjects.transform.rotation.eulerAngles;
			rot.y += 90;
			moveObjects.transform.rotation = Quaternion.Euler(rot);
			
		}
	}
	
	/// <summary>
	/// Undoes the most recent placement by returning one item to the inventory, removing the piece
	/// from the candle and torch lists and destroying it. Entries whose object is already destroyed
	/// are dropped, and the next one is tried.
	/// </summary>
	public void RemoveMoveObject()
	{




		if(
			listObjects.Count > 0)
		{
			
			int lastObj = listObjects.Count - 1;
			if(listObjects[lastObj])
			{
				if(P.PlayerObjects.ContainsKey(listObjects[lastObj].name))
					P.PlayerObjects[listObjects[lastObj].name]++;
				else
					P.PlayerObjects.Add(listObjects[lastObj].name,1);

				P.PlayerInter.ShowBuildingCount();

				Candles.Remove(listObjects[lastObj]);
				Torches.Remove(listObjects[lastObj]);
				Destroy(listObjects[lastObj]);
				listObjects.RemoveAt(lastObj);
			}
			else
			{
				listObjects.RemoveAt(lastObj);
				RemoveMoveObject();
			}
		}
	}

	/// <summary>
	/// Selects the "House" block under the click. Clicking elsewhere clears the selection, and
	/// clicking another block moves the selection to it.
	/// </summary>
	void FindDestroyObj(Vector3 ClickPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(ClickPos);
		RaycastHit rh;



		if(Physics.Raycast(ray, out rh , rayDist) && rh.collider.tag == "House")
		{
			if(clickObject == null)
			{
				clickObject = rh.collider.GetComponent<BuildBlock>();
				clickObject.Select(true);
			}
			else if(rh.collider.gameObject.Equals(clickObject.gameObject))
			{
				clickObject.Select(true);
			}
			else
			{
				clickObject.Select(false);
				clickObject = rh.collider.GetComponent<BuildBlock>();
				clickObject.Select(true);
			}
		}
		else if(clickObject)
		{
			clickObject.Select(false);
			clickObject = null;
		}
	}

	/// <summary>
	/// Snaps the aim point with the first BuildBlock type component found on the preview, in the
	/// order shown. The raw point is used when none is present.
	/// </summary>
	Vector3 FindSetPos()
	{

		Vector3 pos = FindPointOnMap(ScreenCenter);


		if(moveObjects.GetComponent<BuildBlockType0>())
		{

			return moveObjects.GetComponent<BuildBlockType0>().GetCellPos(pos);
		}
		else if(moveObjects.GetComponent<BuildBlockType1>())
		{

			return moveObjects.GetComponent<BuildBlockType1>().GetCellPos(pos);
		}
		else if(moveObjects.GetComponent<BuildBlockType2>())
		{
			
			return moveObjects.GetComponent<BuildBlockType2>().GetCellPos(pos);
		}
		else if(moveObjects.GetComponent<BuildBlockType3>())
		{

			return moveObjects.GetComponent<BuildBlockType3>().GetCellPos(pos);
		}
		else if(moveObjects.GetComponent<BuildBlockType4>())
		{

			return moveObjects.GetComponent<BuildBlockType4>().GetCellPos(pos);
		}
		else if(moveObjects.GetComponent<BuildBlockFurniture>())
		{
			
			return moveObjects.GetComponent<BuildBlockFurniture>().GetCellPos(pos);
		}
		else if(moveObjects.GetComponent<BuildBlockTorch>())
		{
			
			return moveObjects.GetComponent<BuildBlockTorch>().GetCellPos(pos);
		}
		else
			return pos;
	}
	/// <summary>
	/// Returns the nearest "House" or "Map" point hit through the given screen point and updates
	/// isInvalidPos. When nothing is hit, it returns the screen point unchanged.
	/// </summary>
	Vector3 FindPointOnMap(Vector3 ClickPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(ClickPos);
		RaycastHit[] hits;
		hits = Physics.RaycastAll(ray, rayDist);
		RaycastHit rh = GetMinHit(hits);
		if(rh.collider != null)
		{
			if(rh.collider.tag == "House")
			{
				// Floors (type 3) take a block only while none is held, so the first block hit
				// stays their reference; other types follow whatever block the ray hits.
				if(moveObjects.buildType!=3 ||(moveObjects.buildType==3 && clickObject==null))
				{

				clickObject = rh.collider.GetComponent<BuildBlock>();
				moveObjects.SetBuildBlockStruct(clickObject);
				}
			}
			moveObjects.isInvalidPos = false;
			return rh.point;
		}
		
		moveObjects.isInvalidPos = true;
		return ClickPos;
	}
	/// <summary>
	/// Ignores the preview itself and any tag other than "House" or "Map". It returns a default hit
	/// with a null collider when nothing lies within rayDist.
	/// </summary>
	RaycastHit GetMinHit(RaycastHit[] hits)
	{
		RaycastHit result = new RaycastHit();
		float dist = rayDist;
		for (int i = 0; i < hits.Length; i++) {
			
			if(hits[i].collider.tag == "House" || hits[i].collider.tag == "Map")
			{
				if(!moveObjects || (moveObjects && !hits[i].collider.gameObject.Equals(moveObjects.gameObject)))
				{
					float tempDist = Vector3.Distance(Camera.main.transform.position, hits[i].point);
					
					if(tempDist < dist)
					{
						dist = tempDist;
						result = hits[i];
					}
					
				}
				
			}
		}		
		return result;
	}
	
}
