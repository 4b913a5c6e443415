using UnityEngine;

/// <summary>
/// Walls and fences: the edge of the foundation (or floor) aimed at that is nearest the aim, facing
/// out; once turned by hand, the edge on the side it was turned to.
/// </summary>
public class BuildBlockType1 : BuildBlock
{
	public Vector3 GetCellPos(Vector3 hitPoint)
	{
		BuildBlockStruct s = clickObjectStruct;
		Vector3 d = hitPoint - s.positionReal;
		Vector3 a = autorotat ? d : transform.forward;
		Vector3 n = Mathf.Abs(a.x) > Mathf.Abs(a.z) ? new Vector3(d.x > 0 ? 1 : -1, 0, 0) : new Vector3(0, 0, d.z > 0 ? 1 : -1);
		Vector3 pos = s.positionReal + n * Cell / 2;
		canBuild = !isInvalidPos && s.isinit && (s.name.EndsWith("Foundation") || s.buildType == 3)
			&& Mathf.Abs(d.x) <= Cell / 2 && Mathf.Abs(d.z) <= Cell / 2 && IsFree(pos, 0.1f);
		if (canBuild && autorotat)
			transform.rotation = Quaternion.Euler(0, n.x * 90 + (n.z < 0 ? 180 : 0), 0);
		return canBuild ? pos : hitPoint;
	}
}
