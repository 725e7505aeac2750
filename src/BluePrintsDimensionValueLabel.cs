/*
 * Places and turns a text label that shows a length in meters, formatted by DimensionUtility to
 * decimal or centimeter precision.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/UI/BluePrints/BluePrintsDimensionValueLabel")]
public class BluePrintsDimensionValueLabel : MonoBehaviour {
	public gkTextMeshColor	valueLabelTextMesh;

	// METHODS =======================================================================
	public void Initialize(float a_fValue, Vector2 a_f2Center, E2DSpaceAxis a_eAxis, bool a_bReflect = false, bool a_bDecimalPrecision = false) {
		// Reflecting negates the center, so (2, 1) becomes (-2, -1), and GetRotation adds a
		// matching half turn.
		transform.localPosition					= a_bReflect ? -a_f2Center : a_f2Center;
		transform.localRotation					= GetRotation(a_eAxis, a_bReflect);

		string sValue;
		if (a_bDecimalPrecision) {
			sValue									= DimensionUtility.MetersToString_DecimalPrecision(a_fValue);
		}
		else {
			sValue									= DimensionUtility.MetersToString_CentimetersPrecison(a_fValue);
		}

		valueLabelTextMesh.SetText(sValue);
	}
	public Quaternion GetRotation(E2DSpaceAxis a_eAxis, bool a_bReflect) {
		Quaternion qRotation;
		switch (a_eAxis) {
		// Any axis other than X falls through to the Y case and stays unrotated, while X turns a
		// quarter turn about the z axis.
		default:
		case E2DSpaceAxis.Y:
			qRotation								= Quaternion.identity;
			break;

		case E2DSpaceAxis.X:
			qRotation								= Quaternion.Euler(-Vector3.forward * 90);
			break;
		}

		if (a_bReflect) {
			qRotation								*= Quaternion.Euler(Vector3.forward * 180);
		}

		return qRotation;
	}
}
