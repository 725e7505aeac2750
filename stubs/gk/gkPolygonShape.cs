// Stand-in for the gk toolkit (not the toolkit itself): a component carrying an outline in its object's plane.
using UnityEngine;

// Without a plane transform, the outline lies in this object's own local XY plane.
public class gkPolygonShape : MonoBehaviour
{
	public gkPolygon2DWithTransform polygon = new gkPolygon2DWithTransform();

	private void Awake()
	{
		if (polygon == null)
			polygon = new gkPolygon2DWithTransform();
		if (polygon.polygonXYPlaneTransform == null)
			polygon.polygonXYPlaneTransform = transform;
	}
}
