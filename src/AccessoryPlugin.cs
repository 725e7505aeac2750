/// <summary>
/// A component that registers itself on its accessory when plugged, before any component is
/// initialized.
/// </summary>
public abstract class AccessoryPlugin : AccessoryComponent {
  private Accessory m_rAccessory;

  public Accessory Accessory { get { return m_rAccessory; } }

  public void Plug(Accessory a_rAccessory) {
    m_rAccessory = a_rAccessory;
    OnPlug();
  }

  protected virtual void OnPlug() {
  }
}
