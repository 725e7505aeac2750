using System.Collections.Generic;

/// <summary>
/// One dimension of an accessory type: a range or a list of values, with the step its position
/// takes, and optional conversions between the surface's values and the ones shown.
/// </summary>
[System.Serializable]
public class AccessoryDimension {
  public delegate float TransformToValueReferentialDelegate(float a_fValue);

  public EAccessoryDimensionType dimensionType = EAccessoryDimensionType.Range;
  public float rangeMin = 0f;
  public float rangeMax = float.PositiveInfinity;
  public List<float> valuesList = new List<float>();
  public EAccessoryDimensionStepType stepType = EAccessoryDimensionStepType.None;

  public TransformToValueReferentialDelegate worldToLocal;
  public TransformToValueReferentialDelegate localToWorld;

  public float RangeMax { get { return rangeMax; } set { rangeMax = value; } }
}
