using UnityEngine;

/// <summary>
/// The part a house part was aimed at while it was placed; saved and loaded with it.
/// </summary>
public struct BuildBlockStruct
{
	public bool isinit;
	public string name;
	public int buildType;
	public Vector3 positionReal;
	public Vector3 position;
	public Vector3 blockSize;
	public Quaternion rotation;
}

/// <summary>
/// A house part. While it is placed it is a ghost (untagged, its colliders triggers) that the
/// subclass snaps by its rule; once built it is solid and tagged "House". A second Select(true)
/// deletes it and gives the item back.
/// </summary>
public class BuildBlock : MonoBehaviour
{
	// The building grid: foundations, floors and roofs fill one Cell square, a wall runs one Cell
	// along its edge and stands Height tall. Platforms have their pivot on top, walls at their foot.
	public const float Cell = 10;
	public const float Height = 10;

	public int buildType;
	public bool canBuild;
	public bool isInvalidPos;
	public bool autorotat;
	public BuildBlockStruct clickObjectStruct;

	// This frame's aim hit a part, not the ground.
	protected bool onPart;
	private bool isSelect;

	public void MyInit(int type, string itemName)
	{
		buildType = type;
		name = itemName;
		autorotat = true;
		SetPlaced(false);
	}

	public void LoadObject(int type, string itemName)
	{
		MyInit(type, itemName);
		Place();
	}

	// A loaded insert or torch goes back into the part it was fixed to, found by the record that
	// LoadBuildings restores after LoadObject.
	void Start()
	{
		if (tag != "House" || !clickObjectStruct.isinit || (buildType != 2 && name != "HouseTorch"))
			return;
		foreach (BuildBlock b in transform.parent.GetComponentsInChildren<BuildBlock>())
		{
			if (b != this && b.name == clickObjectStruct.name && Vector3.Distance(b.GetRealPosition(), clickObjectStruct.positionReal) < 0.1f)
			{
				transform.SetParent(b.transform);
				return;
			}
		}
	}

	public void DestroyObject()
	{
		if (canBuild)
			Place();
		else
			Destroy(gameObject);
	}

	void Place()
	{
		SetPlaced(true);
		if (buildType == 1)
			UpdateBeams();
	}

	void SetPlaced(bool placed)
	{
		tag = placed ? "House" : "Untagged";
		foreach (Collider c in GetComponents<Collider>())
		{
			c.enabled = true;
			c.isTrigger = !placed;
		}
	}

	public void Select(bool on)
	{
		if (on && isSelect)
		{
			Delete();
			return;
		}
		isSelect = on;
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
			r.material.color = on ? Color.red : Color.white;
	}

	/// <summary>
	/// Gives back this part and the parts fixed to it, and drops them from BuildScript's lists.
	/// </summary>
	void Delete()
	{
		BuildScript B = FindObjectOfType<BuildScript>();
		PlayerController P = B.P;
		foreach (BuildBlock b in GetComponentsInChildren<BuildBlock>())
		{
			if (P.PlayerObjects.ContainsKey(b.name))
				P.PlayerObjects[b.name]++;
			else
				P.PlayerObjects.Add(b.name, 1);
			while (B.listObjects.Remove(b.gameObject)) {}
			B.Candles.Remove(b.gameObject);
			B.Torches.Remove(b.gameObject);
		}
		P.PlayerInter.ShowBuildingCount();
		// Inactive at once, so the beams no longer see it; OnDisable updates them.
		gameObject.SetActive(false);
		Destroy(gameObject);
	}

	void OnDisable()
	{
		if (buildType == 1)
			UpdateBeams();
	}

	static void UpdateBeams()
	{
		foreach (WallBeam w in FindObjectsOfType<WallBeam>())
			w.UpdateBeam();
	}

	public void SetBuildBlockStruct(BuildBlock b)
	{
		onPart = true;
		clickObjectStruct = b ? new BuildBlockStruct { isinit = true, name = b.name, buildType = b.buildType, positionReal = b.GetRealPosition(),
			position = b.transform.localPosition, blockSize = new Vector3(Cell, Height, Cell), rotation = b.GetRotation() } : new BuildBlockStruct();
	}

	public Vector3 GetRealPosition()
	{
		return transform.position;
	}

	public Quaternion GetRotation()
	{
		return transform.rotation;
	}

	protected static float Snap(float v)
	{
		return Mathf.RoundToInt(v / Cell) * Cell;
	}

	/// <summary>
	/// False when a built part of the same kind stands at pos (dy: how far up or down counts).
	/// </summary>
	protected bool IsFree(Vector3 pos, float dy)
	{
		foreach (BuildBlock b in transform.parent.GetComponentsInChildren<BuildBlock>())
		{
			Vector3 d = b.transform.position - pos;
			if (b != this && b.GetType() == GetType() && Mathf.Abs(d.x) + Mathf.Abs(d.z) < 0.1f && Mathf.Abs(d.y) < dy)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Floors and roofs: the grid cell under the aim, on top of the full wall aimed at, which must be
	/// on one of the cell's edges.
	/// </summary>
	protected Vector3 OnWall(Vector3 hitPoint)
	{
		BuildBlockStruct s = clickObjectStruct;
		Vector3 pos = new Vector3(Snap(hitPoint.x), s.positionReal.y + Height, Snap(hitPoint.z));
		Vector3 d = pos - s.positionReal;
		canBuild = !isInvalidPos && s.isinit && s.name.Contains("Wall") && !s.name.StartsWith("Half")
			&& Mathf.Abs(Mathf.Abs(d.x) + Mathf.Abs(d.z) - Cell / 2) < 0.1f && IsFree(pos, 0.1f);
		return canBuild ? pos : hitPoint;
	}
}
