using UnityEngine;

/// <summary>
/// Foundations and stairs: a grid cell on the ground (not on another part), one per cell.
/// </summary>
public class BuildBlockType0 : BuildBlock
{
	public Vector3 GetCellPos(Vector3 hitPoint)
	{
		Vector3 pos = new Vector3(Snap(hitPoint.x), hitPoint.y, Snap(hitPoint.z));
		canBuild = !isInvalidPos && !onPart && IsFree(pos, Height);
		onPart = false;
		return pos;
	}
}
