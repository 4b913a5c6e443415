using UnityEngine;

/// <summary>
/// Roofs: on top of walls (see OnWall).
/// </summary>
public class BuildBlockType4 : BuildBlock
{
	public Vector3 GetCellPos(Vector3 hitPoint)
	{
		return OnWall(hitPoint);
	}
}
