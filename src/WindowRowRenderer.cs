/*
 * Draws a window row as separate child elements laid side by side across the accessory width. Once
 * the accessory has row parameters, any size change or row change destroys all existing elements
 * and creates a fresh one for each window from the prefab. Each element gets an equal share of the
 * width left after the spacing. The elements are kept in a serialized list so that the next
 * rebuild can find and destroy them.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("PrivozaSmallBuildings/Building/Accessories/Renderer/WindowRowRenderer")]
public class WindowRowRenderer : AccessoryComponent
{
    [SerializeField]
    [HideInInspector]
    List<WindowRowRendererElement> m_oWindowRowElements = new List<WindowRowRendererElement>();

    public AccessoryRenderer accessoryRenderer;
    public WindowRowRendererElement windowRowRendererElementPrefab;

    private WindowRowParameters m_rWindowRowParameters = null;

    protected override void OnInitializeAccessoryComponent()
    {
        Accessory rAccessory = accessoryRenderer.Accessory;

        m_rWindowRowParameters = rAccessory.windowRowParameters;

        // Without row parameters there is no row to rebuild.
        if (m_rWindowRowParameters != null)
        {
            rAccessory.size.onSizeChange += OnWindowRowChange;
            m_rWindowRowParameters.onWindowRowChange += OnWindowRowChange;
        }
    }

    private void OnDestroy()
    {
        Accessory rAccessory = accessoryRenderer.Accessory;
        // Removing a handler that was never added leaves a C# delegate unchanged.
        rAccessory.size.onSizeChange -= OnWindowRowChange;

        if (m_rWindowRowParameters != null)
        {
            m_rWindowRowParameters.onWindowRowChange -= OnWindowRowChange;
        }
    }

    private void OnWindowRowChange()
    {
        UpdateWindowRowRenderer();       
    }

    private void UpdateWindowRowRenderer()
    {
        foreach (WindowRowRendererElement rWindowRowElement in m_oWindowRowElements)
        {
            // Unity's Destroy takes effect at the end of the frame; the list is cleared right away
            // so only the new set is tracked.
            Destroy(rWindowRowElement.gameObject);
        }
        m_oWindowRowElements.Clear();

        int iWindowCount = m_rWindowRowParameters.WindowCount;
        float fAccessoryWidth = accessoryRenderer.Accessory.size.Width;
        // Example: width 3, three windows and spacing 0.3 make each window (3 - 0.6) / 3 = 0.8
        // wide.
        float fWindowsWidth = (fAccessoryWidth - (iWindowCount - 1) * m_rWindowRowParameters.WindowSpacing) / iWindowCount;
        // The first center sits half a window in from the left edge, 0.4 - 1.5 = -1.1 in the
        // example.
        float fOffset = (fWindowsWidth * 0.5f) - (fAccessoryWidth * 0.5f);
        // A center-to-center step of 1.1 in the example, giving centers at -1.1, 0 and 1.1.
        float fSpace = fWindowsWidth + m_rWindowRowParameters.WindowSpacing;
        Vector2 f2WindowsSize = new Vector2(fWindowsWidth, accessoryRenderer.Accessory.size.Height);
        for (int i = 0; i < iWindowCount; ++i)
        {
            WindowRowRendererElement rWindowRowRendererElement = CreateWindowRowRendererElement(i, fOffset, fSpace, f2WindowsSize);
            m_oWindowRowElements.Add(rWindowRowRendererElement);
        }
    }
	
    private WindowRowRendererElement CreateWindowRowRendererElement(int a_iIndex, float a_fStartOffset, float a_fSpaceBetweenElement, Vector2 a_f2ElementSize)
    {
        // Each element is a copy of the prefab, parented with identity rotation and unit scale, so
        // only its x position differs.
        WindowRowRendererElement rWindowRowRendererElement = Instantiate(windowRowRendererElementPrefab) as WindowRowRendererElement;
        Transform rWindowTransform = rWindowRowRendererElement.transform;
        rWindowTransform.parent = transform;
        rWindowTransform.localPosition = Vector3.right * (a_fStartOffset + a_fSpaceBetweenElement * a_iIndex);
        rWindowTransform.localRotation = Quaternion.identity;
        rWindowTransform.localScale = Vector3.one;

        // The element's size replaces its own AccessorySize; its height is the full accessory
        // height.
        rWindowRowRendererElement.Initialize(a_f2ElementSize, accessoryRenderer.Accessory);
        return rWindowRowRendererElement;
    }
}
