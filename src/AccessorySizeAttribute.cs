/// <summary>
/// A component that follows its accessory's size: OnSizeChange runs on each size change from
/// Start on.
/// </summary>
public abstract class AccessorySizeAttribute : AccessoryComponent {
  public AccessorySize accessorySize;

  protected virtual void OnSizeChange() {
  }

  protected virtual void Start() {
    if (accessorySize != null) {
      accessorySize.onSizeChange += OnSizeChange;
    }
  }

  protected virtual void OnDestroy() {
    if (accessorySize != null) {
      accessorySize.onSizeChange -= OnSizeChange;
    }
  }
}
