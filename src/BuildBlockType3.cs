using UnityEngine;

/// <summary>
/// Floors: on top of walls (see OnWall).
/// </summary>
public class BuildBlockType3 : BuildBlock
{
	public Vector3 GetCellPos(Vector3 hitPoint)
	{
		return OnWall(hitPoint);
	}
}
