/*
 * Holds the settings of a window row: the number of windows, whether spacing between them is on,
 * and how wide that spacing is. The count is clamped between a global minimum and the number of
 * minimum-width windows that fit the accessory width. The spacing is clamped between a global
 * minimum and the gap left when that many windows take their minimum width. Every change raises
 * onWindowRowChange, and changes of count or width re-clamp the spacing. The component registers
 * itself on the accessory when plugged and resets to three windows for a first-order duplicate or
 * when sent back to its icon.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Building/Accessories/WindowRowParameters")]
public class WindowRowParameters : AccessoryPlugin
{
    private const int mc_iWindowCountDefault = 3;

    public System.Action<bool> onIsWindowSpacingPossibleChange;
    public System.Action onWindowRowChange;

    public string simpleWindowAccessoryID;

    [HideInInspector]
    [SerializeField]
    private int m_iWindowCount;
    [HideInInspector]
    [SerializeField]
    public bool m_bEnableWindowSpacing;
    [SerializeField]
    [HideInInspector]
    public float m_fWindowSpacing;

    public int WindowCount
    {
        get
        {
            return m_iWindowCount;
        }
        set
        {
            // Example: a width of 2.5 with a minimum window width of 0.6 allows at most 4 windows,
            // so a request for 10 becomes 4.
            int iWindowCount = Mathf.Clamp(value, GetMinWindowCount(), GetMaxWindowCount());
            // A clamped count equal to the stored one raises no event.
            if (m_iWindowCount != iWindowCount)
            {
               SetWindowCount(iWindowCount);
            }
        }
    }

    public bool EnableWindowSpacing
    {
        get
        {
            return m_bEnableWindowSpacing;
        }
        set
        {
            if (m_bEnableWindowSpacing != value)
            {
                SetEnableWindowSpacing(value);
            }
        }
    }

    public float WindowSpacing
    {
        get
        {           
            // Reads as 0 while spacing is off or impossible; the stored value is kept.
            if (IsWindowSpacingAllowed())
            {
                return m_fWindowSpacing;
            }
            return 0f;
        }
        set
        {
            // Ignored while spacing is not allowed.
            if (IsWindowSpacingAllowed())
            {
                float fWindowSpacing = Mathf.Clamp(value, GetMinWindowSpacing(), ComputeMaxWindowSpacing());
                if (m_fWindowSpacing != fWindowSpacing)
                {
                    SetWindowSpacing(fWindowSpacing);
                }                
            }           
        }
    }

    public int GetMaxWindowCount()
    {   
        return Mathf.FloorToInt(Accessory.size.Width / GetMinWindowWidth());
    }

    public int GetMinWindowCount()
    {
        return Parameters_WindowRow.Instance.minimumWindowCount;
    }

    public float GetMaxWindowSpacing()
    {
        if (IsWindowSpacingAllowed())
        {
            return ComputeMaxWindowSpacing();
        }
        return 0f;
    }

    public bool IsWindowSpacingAllowed()
    {
        return m_bEnableWindowSpacing && IsWindowSpacingPossible();
    }

    public bool IsWindowSpacingPossible()
    {
        return ComputeMaxWindowSpacing() >= GetMinWindowSpacing();
    }

    protected override void OnPlug()
    {
        Accessory.windowRowParameters = this;
    }

    protected override void OnInitializeAccessoryComponent()
    {
        Accessory.draggableObject.onReturnToIconTransform += OnReturnToIconTransform;
        Accessory.size.onWidthChange += OnWidthChange;

        // SetWindowCount stores the count without clamping it, re-clamps the spacing and raises
        // onWindowRowChange.
        if (Accessory.duplicatedAccessoryState.FirstOrderDuplicate)
        {
            SetWindowCount(mc_iWindowCountDefault);
        }
        else
        {
            SetWindowCount(m_iWindowCount);
        }
    }

    private void OnDestroy()
    {
        Accessory.draggableObject.onReturnToIconTransform -= OnReturnToIconTransform;
        Accessory.size.onWidthChange -= OnWidthChange;
    }

    private void SetWindowCount(int a_iWindowCount)
    {
        m_iWindowCount = a_iWindowCount;        
        OnWindowCountChange();
        OnWindowRowChange();
    }

    private void SetEnableWindowSpacing(bool a_bEnableWindowSpacing)
    {
        m_bEnableWindowSpacing = a_bEnableWindowSpacing;
        OnWindowRowChange();
    }

    private void SetWindowSpacing(float a_fWindowSpacing)
    {
        m_fWindowSpacing = a_fWindowSpacing;
        OnWindowRowChange();
    }

    private float ComputeMaxWindowSpacing()
    {        
        // The count is read through the parameters registered on the accessory in OnPlug.
        WindowRowParameters rWindowRowParameters = Accessory.windowRowParameters;

        int iWindowCount = rWindowRowParameters.WindowCount;
        float fAccessoryWidth = Accessory.size.Width;

        float fTotalWindowsWidth = iWindowCount * GetMinWindowWidth();
        // Example: width 2.5 with three windows of minimum width 0.6 leaves 0.7 over two gaps,
        // giving 0.35; spacing is possible only if the global minimum is at most that.
        float fMaxWindowSpacing = (fAccessoryWidth - fTotalWindowsWidth) / (iWindowCount - 1);

        return fMaxWindowSpacing;
    }

    private float GetMinWindowSpacing()
    {        
        return Parameters_WindowRow.Instance.minimumWindowSpacing;
    }

    private float GetMinWindowWidth()
    {
        return Parameters_Accessories.Instance.GetAccessoryParameters(simpleWindowAccessoryID).width.rangeMin;
    }

    private void OnWindowCountChange()
    {
        // Goes through both properties so the value is clamped against the new count; while
        // spacing is not allowed the setter ignores it.
        WindowSpacing = WindowSpacing; // To Clamp window spacing   
    }

    private void OnWidthChange()
    {
        // If the clamped count differs, SetWindowCount also re-clamps the spacing; else it is
        // re-clamped here, the width having changed its maximum.
        WindowCount = WindowCount; // To Clamp window count
        WindowSpacing = WindowSpacing; // To Clamp window spacing
    }

    private void OnReturnToIconTransform()
    {
        // Resets to the default count without clamping it to the current width.
        SetWindowCount(mc_iWindowCountDefault);
    }

    private void OnWindowRowChange()
    {
        if (onWindowRowChange != null)
        {
            onWindowRowChange();
        }
    }
}
