// Commands of the roof accessories: the position of one placed by thirds of a panel, typed.
using UnityEngine;

public partial class Commands {
  private void RegisterRoofCommands() {
    m_oCommands["thirds"] = TypeThirdsPosition;
  }

  /// <summary>
  /// thirds NAME VALUE: the accessory's side nearer the front is put VALUE metres from the front
  /// (the left roof's x runs from the back: its position dimension's localToWorld turns the value),
  /// then snapped to a third of a panel. A refused position leaves it where it stood.
  /// </summary>
  private void TypeThirdsPosition(string[] a_sArgs) {
    Accessory rAccessory = AccessoryArg(a_sArgs, 1);
    DraggingConstraint_ThirdOfAPanel rThirds = rAccessory.GetComponent<DraggingConstraint_ThirdOfAPanel>();
    if (rThirds == null || rAccessory.draggableObject.DraggableObjectState != EDraggableObjectState.OnSurface) {
      throw new CommandException(rAccessory.name + " is not placed by thirds of a panel on a roof");
    }
    AccessoryDimension oDimension = rThirds.PositionDimension;
    float fValue = Float(a_sArgs, 2);
    if (fValue < oDimension.rangeMin || fValue > oDimension.RangeMax) {
      throw new CommandException("a position lies from " + F(oDimension.rangeMin));
    }
    if (oDimension.localToWorld != null) {
      fValue = oDimension.localToWorld(fValue);
    }
    Transform rTransform = rAccessory.transform;
    Vector3 f3Previous = rTransform.localPosition;
    rTransform.localPosition = new Vector3(fValue + rAccessory.size.Width * 0.5f, f3Previous.y, f3Previous.z);
    rThirds.UpdateConstraint();
    float fShown = rTransform.localPosition.x - rAccessory.size.Width * 0.5f;
    if (oDimension.worldToLocal != null) {
      fShown = oDimension.worldToLocal(fShown);
    }
    bool bValid = rAccessory.IsPlacementValid(rAccessory.Surfaces[0]);
    if (!bValid) {
      rTransform.localPosition = f3Previous;
    }
    System.Action rOnPlacementChange = rAccessory.accessorySelectionParameters.placementReferential.onPlacementChange;
    if (rOnPlacementChange != null) {
      rOnPlacementChange();
    }
    m_oOutput.WriteLine(rAccessory.name + ": at " + F(fShown) + " along the roof, " + (bValid ? "placed" : "refused") + ", " + Describe(rAccessory));
  }
}
