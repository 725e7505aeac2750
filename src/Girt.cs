using System.Collections.Generic;

/// <summary>
/// A horizontal girt across one bay. Its Anchor spans the girt's thickness in bay coordinates,
/// with its top (Max) at the standard height. It keeps which accessories hang on it and how.
/// </summary>
public class Girt {
  private SnapAnchor m_oAnchor;
  private Dictionary<Accessory, EGirtAttachment> m_oAttachments = new Dictionary<Accessory, EGirtAttachment>();

  public Girt(SnapAnchor a_oAnchor) {
    m_oAnchor = a_oAnchor;
  }

  public SnapAnchor Anchor { get { return m_oAnchor; } }

  public ICollection<Accessory> AttachedAccessories { get { return m_oAttachments.Keys; } }

  /// <summary>
  /// Attaching an accessory already attached only changes its attachment.
  /// </summary>
  public void Attach(Accessory a_rAccessory, EGirtAttachment a_eGirtAttachment) {
    m_oAttachments[a_rAccessory] = a_eGirtAttachment;
  }

  public void Detach(Accessory a_rAccessory) {
    m_oAttachments.Remove(a_rAccessory);
  }
}
