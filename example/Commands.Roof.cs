// Commands of the roof accessories: the position of one placed by thirds of a panel, typed.

public partial class Commands {
  private void RegisterRoofCommands() {
    m_oCommands["thirds"] = TypeThirdsPosition;
  }

  /// <summary>
  /// thirds NAME VALUE: the accessory's side nearer the front is typed VALUE metres from the front;
  /// the size handles put it there. Prints where it stands after, along the roof from the front.
  /// </summary>
  private void TypeThirdsPosition(string[] a_sArgs) {
    SizeHandles rSizeHandles = Select(a_sArgs);
    Accessory rAccessory = rSizeHandles.SelectedAccessory;
    DraggingConstraint_ThirdOfAPanel rThirds = rAccessory.GetComponent<DraggingConstraint_ThirdOfAPanel>();
    if (rThirds == null) {
      throw new CommandException(rAccessory.name + " is not placed by thirds of a panel on a roof");
    }
    bool bPlaced = rSizeHandles.SetThirdsPosition(Float(a_sArgs, 2));
    AccessoryDimension oDimension = rThirds.PositionDimension;
    float fShown = rAccessory.transform.localPosition.x - rAccessory.size.Width * 0.5f;
    if (oDimension.worldToLocal != null) {
      fShown = oDimension.worldToLocal(fShown);
    }
    m_oOutput.WriteLine(rAccessory.name + ": at " + F(fShown) + " along the roof, " + (bPlaced ? "placed" : "refused") + ", " + Describe(rAccessory));
  }
}
