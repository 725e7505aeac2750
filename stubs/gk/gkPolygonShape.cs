// Stand-in for the gk toolkit (not the toolkit itself): a component carrying an outline in its object's plane.
using UnityEngine;

/// <summary>
/// Holds an outline for its object. When the polygon is given no plane transform, the outline lies
/// in this object's own local XY plane, so it moves, turns and scales with it.
/// </summary>
public class gkPolygonShape : MonoBehaviour
{
	public gkPolygon2DWithTransform polygon = new gkPolygon2DWithTransform();

	private void Awake()
	{
		if (polygon == null)
		{
			polygon = new gkPolygon2DWithTransform();
		}
		if (polygon.polygonXYPlaneTransform == null)
		{
			polygon.polygonXYPlaneTransform = transform;
		}
	}
}
