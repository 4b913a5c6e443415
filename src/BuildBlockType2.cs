using UnityEngine;

/// <summary>
/// Window and door inserts: into the opening of the wall aimed at ("Window" into a ...WallWindow,
/// "Door" into a ...WallDoor), one per wall.
/// </summary>
public class BuildBlockType2 : BuildBlock
{
	public Vector3 GetCellPos(Vector3 hitPoint)
	{
		BuildBlockStruct s = clickObjectStruct;
		canBuild = !isInvalidPos && s.isinit && s.name.EndsWith("Wall" + name) && IsFree(s.positionReal, 0.1f);
		if (canBuild && autorotat)
			transform.rotation = s.rotation;
		return canBuild ? s.positionReal : hitPoint;
	}
}
