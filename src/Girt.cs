using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

/// <summary>
/// A horizontal girt across one bay. Its Anchor spans the girt's thickness in bay coordinates,
/// with its top (Max) at the standard height. It keeps which accessories hang on it and how.
/// </summary>
public class Girt {
  private SnapAnchor m_oAnchor;

  private List<Accessory> m_oAttachedAccessories = new List<Accessory>();
  private List<EGirtAttachment> m_oAttachments = new List<EGirtAttachment>();

  public Girt(SnapAnchor a_oAnchor) {
    m_oAnchor = a_oAnchor;
  }

  public SnapAnchor Anchor { get { return m_oAnchor; } }

  /// <summary>
  /// The accessories attached, in the order they were attached.
  /// </summary>
  public ReadOnlyCollection<Accessory> AttachedAccessories { get { return m_oAttachedAccessories.AsReadOnly(); } }

  /// <summary>
  /// Attaching an accessory already attached only changes its attachment.
  /// </summary>
  public void Attach(Accessory a_rAccessory, EGirtAttachment a_eGirtAttachment) {
    int iIndex = IndexOf(a_rAccessory);
    if (iIndex >= 0) {
      m_oAttachments[iIndex] = a_eGirtAttachment;
      return;
    }

    m_oAttachedAccessories.Add(a_rAccessory);
    m_oAttachments.Add(a_eGirtAttachment);
  }

  /// <summary>
  /// Detaching an accessory that is not attached does nothing.
  /// </summary>
  public void Detach(Accessory a_rAccessory) {
    int iIndex = IndexOf(a_rAccessory);
    if (iIndex >= 0) {
      m_oAttachedAccessories.RemoveAt(iIndex);
      m_oAttachments.RemoveAt(iIndex);
    }
  }

  /// <summary>
  /// False, with Forward, when the accessory is not attached.
  /// </summary>
  public bool TryGetAttachment(Accessory a_rAccessory, out EGirtAttachment a_eGirtAttachment) {
    int iIndex = IndexOf(a_rAccessory);
    if (iIndex >= 0) {
      a_eGirtAttachment = m_oAttachments[iIndex];
      return true;
    }

    a_eGirtAttachment = EGirtAttachment.Forward;
    return false;
  }

  private int IndexOf(Accessory a_rAccessory) {
    for (int iIndex = 0; iIndex < m_oAttachedAccessories.Count; ++iIndex) {
      if (ReferenceEquals(m_oAttachedAccessories[iIndex], a_rAccessory)) {
        return iIndex;
      }
    }
    return -1;
  }
}
