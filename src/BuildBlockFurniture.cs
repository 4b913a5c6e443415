using UnityEngine;

/// <summary>
/// Furniture: where aimed.
/// </summary>
public class BuildBlockFurniture : BuildBlock
{
	public Vector3 GetCellPos(Vector3 hitPoint)
	{
		canBuild = !isInvalidPos;
		return hitPoint;
	}
}
