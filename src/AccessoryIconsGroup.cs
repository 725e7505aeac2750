using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One group of the toolbar: an icon for each accessory type of the group that fits the edited
/// surface, laid left to right along local x from 0. A ridge accessory fits only a surface with a
/// ridge pole. An icon is a slot scaled so that the type's accessory fits in iconSize; the
/// accessory is made on it by the factory and waits there to be dragged. The accessory keeps an
/// identity pose in its slot, so the icon pose it saves in its Awake is right whenever Awake runs.
/// </summary>
public class AccessoryIconsGroup : MonoBehaviour {
  public float iconSize = 0.1f;
  public float spaceBetweenIcons = 0.01f;

  private List<Transform> m_oIcons = new List<Transform>();

  public bool IsEmpty { get { return m_oIcons.Count == 0; } }

  /// <summary>
  /// The icons' width with the gaps between them: 3 icons of 0.1 with 0.01 gaps give 0.32.
  /// </summary>
  public float GroupSize {
    get { return IsEmpty ? 0.0f : m_oIcons.Count * iconSize + (m_oIcons.Count - 1) * spaceBetweenIcons; }
  }

  public void Initialize(AccessoryGroup a_rAccessoryGroup) {
    name = a_rAccessoryGroup.groupName;
    BuildingSurface rSurface = ModeManager.Instance.EditedSurface;
    foreach (Accessory rAccessoryPrefab in a_rAccessoryGroup.accessoryPrefabs) {
      if (rAccessoryPrefab.IsARidgePoleAccessory && rSurface.RidgePole == null) {
        continue;
      }
      CreateIcon(rAccessoryPrefab);
    }
  }

  /// <summary>
  /// The icons go with the accessories still on them; an accessory dragged onto a surface has left
  /// its icon and stays.
  /// </summary>
  public void Clear() {
    foreach (Transform rIcon in m_oIcons) {
      Destroy(rIcon.gameObject);
    }
    m_oIcons.Clear();
  }

  private void CreateIcon(Accessory a_rAccessoryPrefab) {
    Transform oIcon = new GameObject("Icon").transform;
    oIcon.parent = transform;
    oIcon.localPosition = new Vector3(m_oIcons.Count * (iconSize + spaceBetweenIcons) + iconSize * 0.5f, 0.0f, 0.0f);
    oIcon.localRotation = Quaternion.identity;
    oIcon.localScale = Vector3.one * (iconSize / Mathf.Max(a_rAccessoryPrefab.size.Width, a_rAccessoryPrefab.size.Height));
    AccessoryFactory.Instance.CreateAccessory(a_rAccessoryPrefab, oIcon);
    m_oIcons.Add(oIcon);
  }
}
