using UnityEngine;

/// <summary>
/// Torches: where aimed.
/// </summary>
public class BuildBlockTorch : BuildBlock
{
	public Vector3 GetCellPos(Vector3 hitPoint)
	{
		canBuild = !isInvalidPos;
		return hitPoint;
	}
}
