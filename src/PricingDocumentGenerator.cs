/*
 * Builds a pricing XML document for the current building from the scene's singleton models and
 * returns it as a string. GeneratePricing is the only entry point. BeforeGenerate copies user
 * inputs and building dimensions into a string dictionary and resets the ID counter, GenerateXML
 * builds the tree, the document is serialized and logged, and AfterGenerate releases it. The tree
 * has one Project root holding loads, addresses, costs and one Building, which holds a Frame per
 * surface, a Sidewall or Endwall per wall surface, and then the roof system. Each object element
 * takes its ObID from one shared counter, so numbering follows creation order, and geometry is
 * written as outlines whose segments carry a start point and an optional edge condition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.IO;
using System.Globalization;

[AddComponentMenu("PrivozaSmallBuildings/PricingDocumentGenerator")]
public class PricingDocumentGenerator : MonoBehaviour
{
    //=========================================================================
    //
    //
    //	Definition region
    //
    //
    //=========================================================================
    public enum EConditionType
    {
        /// <summary>
        /// Member names reach the output verbatim through ToString in Condition type attributes, so
        /// renaming a member changes the generated XML. None is the only value for which
        /// AddCondition writes nothing.
        /// </summary>
        None, EW, RF, CC, RAKE, SW, PEAK, ACS, ACT, ACB,
        GUTTERS, NULL, GE, FL24, EAVETRIM
    }


    //=========================================================================
    //
    //
    //	Unity inspector variables region
    //
    //
    //=========================================================================
    public TextAsset dtd;

    /// <summary>
    /// Load fields are read as raw text. An empty entry falls back to a default in
    /// UpdatePricingParameters, while any other text, numeric or not, goes into the XML exactly as
    /// typed.
    /// </summary>
    public TextField snowLoad;
    public TextField altitude;
    public TextField windLoad;

    public TextField additionalLoad;

    /// <summary>
    /// Address fields have no defaults and are copied into both JobSiteAddress and DeliveryAddress.
    /// </summary>
    public TextField buildingLocationName;
    public TextField buildingLocationStreet;
    public TextField buildingLocationPostCode;
    public TextField buildingLocationCity;

    /// <summary>
    /// The selected item name is written as the country name and is also the key for looking up the
    /// two-letter ISO code.
    /// </summary>
    public DropdownList buildingLocationCountry;


    /// <summary>
    /// Snapshot of every value GenerateXML reads through Parameter. It is cleared and refilled at
    /// the start of each generation, so one document sees consistent values.
    /// </summary>
    private Dictionary<string, string> m_oPricingParameters = new Dictionary<string, string>();


    /// <summary>
    /// Exists only while GeneratePricing runs: GenerateXML creates it and AfterGenerate sets it
    /// back to null. AddElement and AddObject therefore work only inside that window.
    /// </summary>
    private XmlDocument m_oXmlDocument;

    /// <summary>
    /// Backing counter for ObID. BeforeGenerate sets it to 0 and each read of ObID increments it
    /// before formatting, so the first element gets CYP1, the second CYP2, and so on.
    /// </summary>
    private int m_iObID = 1;

    //-------------------------------------------------------------------------
    // Singleton Design Pattern
    //-------------------------------------------------------------------------
    private static PricingDocumentGenerator ms_oInstance;
    /// <summary>
    /// Assigned by the first instance's Awake and null until then, so code running before that
    /// Awake gets null.
    /// </summary>
    public static PricingDocumentGenerator Instance
    {
        get
        {
            return ms_oInstance;
        }
    }

    /// <summary>
    /// Reading this property advances the counter, so it must be read exactly once per element. Any
    /// extra read, for example from a debugger watch, skips a number.
    /// </summary>
    private string ObID
    {
        get
        {
            m_iObID++;
            return "CYP" + m_iObID;
        }
    }

    /// <summary>
    /// The three steps must run in this order: GenerateXML reads parameters filled by
    /// BeforeGenerate and writes into the document that AfterGenerate clears. If GenerateXML
    /// throws, AfterGenerate is skipped and the partial document stays referenced until the next
    /// call replaces it.
    /// </summary>
    public string GeneratePricing()
    {
        BeforeGenerate();

        GenerateXML();
        StringWriter builder = new StringWriter();
        // Serializes to an in-memory string rather than a file; the same text is both logged and
        // returned.
        m_oXmlDocument.Save(builder);
        string output = builder.ToString();
        Debug.Log(output);

        AfterGenerate();

        return output;
    }

    /// <summary>
    /// The first instance to wake claims the singleton slot. Any later instance destroys its whole
    /// GameObject, including other components on it, and returns.
    /// </summary>
    void Awake()
    {
        // If the instance variable myself is not YET set...
        if (ms_oInstance == null)
        {
            // Set the instance variable myself == Me!!!!!!
            ms_oInstance = this;
        }
        else
        {
            // Sanity check: you should not have more than one singleton object instantiated...
            Debug.LogWarning("A singleton can only be instantiated once!");
            UnityEngine.Object.Destroy(this.gameObject);

            return;
        }
    }

    /// <summary>
    /// Parameters are refreshed and the counter reset before building, so every document numbers
    /// its objects from CYP1 instead of continuing from the previous run.
    /// </summary>
    void BeforeGenerate()
    {
        UpdatePricingParameters();
        m_iObID = 0;
    }

    void AfterGenerate()
    {
        // The returned string does not depend on this document, so dropping it here lets the next
        // generation start from a fresh XmlDocument.
        m_oXmlDocument = null;
    }

    void GenerateXML()
	{
		// A new document has no root yet. Project becomes the single document element, and every
		// later element must be given a parent, because an XmlDocument accepts only one root.
		m_oXmlDocument = new XmlDocument();

        XmlElement oProjectElement = AddObject("Project");

        oProjectElement.SetAttribute("cyprionVersion", "13.0");
        oProjectElement.SetAttribute("cyprionPatchLevel", "00");
        // The same country parameters feed Project, JobSiteAddress and DeliveryAddress.
        oProjectElement.SetAttribute("pricingCountry", Parameter("BuildingLocation_Country"));
        oProjectElement.SetAttribute("pricingCountryISO", Parameter("BuildingLocation_CountryCode"));
        oProjectElement.SetAttribute("areaPerDownSpout", "90");
        oProjectElement.SetAttribute("areaPerDownSpoutDesc", "ND");
        oProjectElement.SetAttribute("name", "CYPRION");
        oProjectElement.SetAttribute("utilization", "66");
        oProjectElement.SetAttribute("type", "ECOBUILD");
        oProjectElement.SetAttribute("customOffice", string.Empty);

        // Loads holds snow, wind and seismic children. Each child gets its ID from AddObject,
        // while its outputDescription is added through AddElement, so it takes no ID and does not
        // advance the counter.
        XmlElement oLoadsElement = AddObject("loads", oProjectElement);
        XmlElement oECSnowLoadElement = AddObject("ECSnowLoad", oLoadsElement);
        oECSnowLoadElement.SetAttribute("snowLoad", Parameter("SnowLoad"));

        XmlElement oOutputDescriptionElement = AddElement("outputDescription", oECSnowLoadElement);
        oOutputDescriptionElement.InnerText = "LL=  0.30kN/m2; Alt= 200 m";

        XmlElement oECWindLoadElement = AddObject("ECWindLoad", oLoadsElement);
        oECWindLoadElement.SetAttribute("windLoad", Parameter("WindLoad"));

        oOutputDescriptionElement = AddElement("outputDescription", oECWindLoadElement);
        oOutputDescriptionElement.InnerText = "WL=  0.40kN/m2;";

		XmlElement oECSeismicLoadElement = AddObject("ECSeismicLoad", oLoadsElement);
		oECSeismicLoadElement.SetAttribute("altitude", Parameter("Altitude"));
		oECSeismicLoadElement.SetAttribute("ag", "0.000");
		oECSeismicLoadElement.SetAttribute("buildingImportance", "1");
		oECSeismicLoadElement.SetAttribute("betaFactor", "2.5");
		oECSeismicLoadElement.SetAttribute("soilCategory", "A");
		
		oOutputDescriptionElement = AddElement("outputDescription", oECSeismicLoadElement);
        oOutputDescriptionElement.InnerText = "NA: agR=0 [m/s2] ag=0 [g-unit]";

        // JobSiteAddress and DeliveryAddress are filled from identical parameters and always carry
        // the same values.
        XmlElement oJobSiteAddress = AddObject("JobSiteAddress", oProjectElement);
        oJobSiteAddress.SetAttribute("name", Parameter("BuildingLocation_Name"));
        oJobSiteAddress.SetAttribute("street", Parameter("BuildingLocation_Street"));
        oJobSiteAddress.SetAttribute("postCode", Parameter("BuildingLocation_PostCode"));
        oJobSiteAddress.SetAttribute("city", Parameter("BuildingLocation_City"));
        oJobSiteAddress.SetAttribute("country", Parameter("BuildingLocation_Country"));
        oJobSiteAddress.SetAttribute("countryISO", Parameter("BuildingLocation_CountryCode"));

        XmlElement oDeliveryAddress = AddObject("DeliveryAddress", oProjectElement);
        oDeliveryAddress.SetAttribute("name", Parameter("BuildingLocation_Name"));
        oDeliveryAddress.SetAttribute("street", Parameter("BuildingLocation_Street"));
        oDeliveryAddress.SetAttribute("postCode", Parameter("BuildingLocation_PostCode"));
        oDeliveryAddress.SetAttribute("city", Parameter("BuildingLocation_City"));
        oDeliveryAddress.SetAttribute("country", Parameter("BuildingLocation_Country"));
        oDeliveryAddress.SetAttribute("countryISO", Parameter("BuildingLocation_CountryCode"));

        XmlElement oErectionHours = AddObject("ErectionHours", oProjectElement);
        oErectionHours.SetAttribute("craneEre", "1.000");
        oErectionHours.SetAttribute("cranePre", "1.000");
        oErectionHours.SetAttribute("manPre", "1.000");
        oErectionHours.SetAttribute("primaryEre", "1.000");
        oErectionHours.SetAttribute("roofEre", "1.000");
        oErectionHours.SetAttribute("gutterEre", "1.000");
        oErectionHours.SetAttribute("insWallEre", "1.000");
        oErectionHours.SetAttribute("insRoofEre", "1.000");
        oErectionHours.SetAttribute("sideWallEre", "1.000");
        oErectionHours.SetAttribute("endWallEre", "1.000");
        oErectionHours.SetAttribute("insSheetingEre", "1.000");
        oErectionHours.SetAttribute("roofExtEre", "1.000");
        oErectionHours.SetAttribute("parapetEre", "1.000");
        oErectionHours.SetAttribute("canopyEre", "1.000");
        oErectionHours.SetAttribute("accessoriesEre", "1.000");
        oErectionHours.SetAttribute("craneBeamEre", "1.000");
        oErectionHours.SetAttribute("mezzanineEre", "1.000");
        oErectionHours.SetAttribute("jackframeEre", "1.000");
        oErectionHours.SetAttribute("menPerTeam", "1.000");
        oErectionHours.SetAttribute("hoursPerWeek", "1.000");
        
        XmlElement oErectionTransportCost = AddObject("ErectionTransportCost", oProjectElement);
        oErectionTransportCost.SetAttribute("manHourCost", "0.000");
        oErectionTransportCost.SetAttribute("craneHourCost", "0.000");
        oErectionTransportCost.SetAttribute("transpVelralinProduct", "0.000");
        oErectionTransportCost.SetAttribute("transpNonVelralinPanelWall", "0.000");
        oErectionTransportCost.SetAttribute("transpNonVelralinPanelRoof", "0.000");
        oErectionTransportCost.SetAttribute("maxWeightPerTruck", "20");
        oErectionTransportCost.SetAttribute("volEquiPerTruck", "60");

        XmlElement oPurchaseOrder = AddObject("PurchaseOrder", oProjectElement);
        oPurchaseOrder.SetAttribute("orderType", "FIRM_ORDER");
        oPurchaseOrder.SetAttribute("incoTerms", "EXW");
        
        // toBay is the bay count of the left side surface, while fromBay is fixed at 1.
        XmlElement oBuilding = AddObject("Building", oProjectElement);
        oBuilding.SetAttribute("name", "main");
        oBuilding.SetAttribute("primaryFinish", "GAL");
        oBuilding.SetAttribute("type", Parameter("Building_Type"));
        oBuilding.SetAttribute("colNegLevel", "0.000");
        oBuilding.SetAttribute("snowRetainer", "No");
        oBuilding.SetAttribute("addLoad", Parameter("AdditionalLoad"));
        oBuilding.SetAttribute("permeability", "0.000");
        oBuilding.SetAttribute("roofCladdingType", Parameter("RoofCladdingType"));
        oBuilding.SetAttribute("fromBay", "1");
        oBuilding.SetAttribute("toBay", Parameter("BayCount"));
		oBuilding.SetAttribute("gutterDesc", "NULL NULL");
		oBuilding.SetAttribute("undergroundPiping", "FL24");
		// Spans and slopes are the four-field semicolon lists built by GetSpans and GetSlopes.
		oBuilding.SetAttribute("spans", Parameter("Spans"));
		oBuilding.SetAttribute("slopes", Parameter("Slopes"));
		oBuilding.SetAttribute("symetric", "Yes");
		oBuilding.SetAttribute("eaveHeightLeft", Parameter("EaveHeightLeft"));
		oBuilding.SetAttribute("eaveHeightRight", Parameter("EaveHeightRight"));
		oBuilding.SetAttribute("clearHeightLeft", Parameter("ClearHeightLeft"));
		oBuilding.SetAttribute("clearHeightRight", Parameter("ClearHeightRight"));
        oBuilding.SetAttribute("classeTwo", "yes");
        oBuilding.SetAttribute("length", Parameter("Length"));
        oBuilding.SetAttribute("underEaveLevel", "0.000");
        oBuilding.SetAttribute("comcolWithParent", "no");

        // Every surface, roofs included, gets a Frame first, in the order BuildingSurfaces lists
        // them. The running index becomes the frame's 1-based axis number.
        int iSurfaceIndex = 0;
        foreach (BuildingSurface rSurface in BuildingSurfaces.Instance.Surfaces)
        {
            AddFrame(rSurface, iSurfaceIndex, oBuilding);
            iSurfaceIndex++;
        }

        // A second pass adds the wall elements. Surfaces of any other type, such as roofs, are
        // skipped here and handled by AddRoofSystem.
        foreach (BuildingSurface rSurface in BuildingSurfaces.Instance.Surfaces)
        {
            if (rSurface.surfaceType == ESurfaceType.SideWall)
            {
                AddSideWall(rSurface, oBuilding);
            }
            else if (rSurface.surfaceType == ESurfaceType.EndWall)
            {
                AddEndWall(rSurface, oBuilding);
            }
        }

        // The roof system is built last, so its ObIDs follow those of all frames and walls.
        AddRoofSystem(oBuilding);
    }

    /// <summary>
    /// Every key read by Parameter must be set here, or generation throws KeyNotFoundException.
    /// Floats use the invariant culture, so decimals are written with a dot whatever the machine
    /// locale.
    /// </summary>
    void UpdatePricingParameters()
    {
        ClearParameters();

        // Defaults apply only when a field is exactly empty. For example, a blank snow field
        // yields "0.300" and a blank altitude yields "0.000".
        SetParameter("SnowLoad", GetUserText(snowLoad.Text, "0.300"));
        SetParameter("Altitude", GetUserText(altitude.Text, "0.000"));
        SetParameter("WindLoad", GetUserText(windLoad.Text, "0.400"));
        SetParameter("AdditionalLoad", GetUserText(additionalLoad.Text, "0.000"));

        SetParameter("BuildingLocation_Name", buildingLocationName.Text);
        SetParameter("BuildingLocation_Street", buildingLocationStreet.Text);
        SetParameter("BuildingLocation_PostCode", buildingLocationPostCode.Text);
        SetParameter("BuildingLocation_City", buildingLocationCity.Text);
        SetParameter("BuildingLocation_Country", buildingLocationCountry.SelectedItemName);
        // The ISO code is looked up from the same selected name that is stored as the country, so
        // the two always come from one selection.
        SetParameter("BuildingLocation_CountryCode", Parameters_Countries.Instance.GetCountryIsoCode2(buildingLocationCountry.SelectedItemName));

        SetParameter("Building_Type", SizeCategory.Instance.SelectedSizeCategory.ToString());
        SetParameter("RoofCladdingType", GetRoofSheetingType());
        // The bay count is taken from the Left side surface only.
        SetParameter("BayCount", BuildingShapeAndDimensions.Instance.GetNumberOfBays(ESurface.Left).ToString());
        
        SetParameter("Spans", GetSpans());
        SetParameter("Slopes", GetSlopes());
        SetParameter("EaveHeightLeft", BuildingShapeAndDimensions.Instance.Height.ToString(CultureInfo.InvariantCulture));
        SetParameter("EaveHeightRight", BuildingShapeAndDimensions.Instance.RightHeight.ToString(CultureInfo.InvariantCulture));

        // Clear heights are set equal to the corresponding eave heights.
        SetParameter("ClearHeightLeft", BuildingShapeAndDimensions.Instance.Height.ToString(CultureInfo.InvariantCulture));
        SetParameter("ClearHeightRight", BuildingShapeAndDimensions.Instance.RightHeight.ToString(CultureInfo.InvariantCulture));
        SetParameter("Length", BuildingShapeAndDimensions.Instance.Length.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Only an exactly empty string takes the default. A null value is returned as null, and
    /// whitespace such as " " is returned unchanged.
    /// </summary>
    string GetUserText(string a_oUserText, string a_oDefaultText)
    {
        if (a_oUserText == string.Empty)
        {
            return a_oDefaultText;
        }
        return a_oUserText;
    }

    /// <summary>
    /// Builds a four-field list: single pitch puts the slope in the first field only, and any other
    /// roof type repeats it in the first and fourth fields. For example, slope 5 gives "5;0;0;0"
    /// for single pitch and "5;0;0;5" otherwise.
    /// </summary>
    string GetSlopes()
    {
        float fRoofSlope = BuildingShapeAndDimensions.Instance.RoofSlope;

        if (BuildingShapeAndDimensions.Instance.RoofType == ERoofType.SinglePitch)
        {
            return fRoofSlope.ToString(CultureInfo.InvariantCulture) + ";0;0;0";
        }

        else
        {
            return fRoofSlope.ToString(CultureInfo.InvariantCulture) + ";0;0;" + fRoofSlope.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Uses the same four-field layout as GetSlopes. For any roof type other than single pitch, the
    /// width is halved and written to the first and fourth fields. For example, width 20 gives
    /// "20;0;0;0" for single pitch and "10;0;0;10" otherwise.
    /// </summary>
    string GetSpans() 
    {
        float fWidth = BuildingShapeAndDimensions.Instance.Width;

		if (BuildingShapeAndDimensions.Instance.RoofType == ERoofType.SinglePitch)
        {
            return fWidth.ToString(CultureInfo.InvariantCulture) + ";0;0;0";
        }

        else
        {
			fWidth = fWidth * 0.5f;
			return fWidth.ToString(CultureInfo.InvariantCulture) + ";0;0;" + fWidth.ToString(CultureInfo.InvariantCulture);
        }
    }

    void ClearParameters()
    {
        m_oPricingParameters.Clear();
    }

    string Parameter(string a_oParameterName)
    {
        // The indexer throws on an unknown name rather than returning null, and names must match
        // the keys set in UpdatePricingParameters exactly, including case.
        return m_oPricingParameters[a_oParameterName];
    }

    void SetParameter(string a_oParameterName, string a_oParametersValue)
    {
        // Indexer assignment overwrites an existing key instead of throwing, so setting the same
        // name twice keeps the last value.
        m_oPricingParameters[a_oParameterName] = a_oParametersValue;
    }

    /// <summary>
    /// Adds an element with a fresh ObID. Use it for elements that need an identity; use AddElement
    /// for plain children that must not consume a number.
    /// </summary>
    XmlElement AddObject(string a_oName, XmlElement a_oParentXmlElement=null)
    {
        XmlElement oNewXmlElement = AddElement(a_oName, a_oParentXmlElement);
        oNewXmlElement.SetAttribute("ObID", ObID);

        return oNewXmlElement;
    }

    XmlElement AddElement(string a_oName, XmlElement a_oParentXmlElement = null)
    {
        XmlElement oNewXmlElement = m_oXmlDocument.CreateElement(a_oName);

        // A null parent appends to the document itself, which is valid only for the first element
        // created after GenerateXML makes a new document.
        if (a_oParentXmlElement == null)
        {
            m_oXmlDocument.AppendChild(oNewXmlElement);
        }
        else
        {
            a_oParentXmlElement.AppendChild(oNewXmlElement);
        }
        return oNewXmlElement;
    }

    /// <summary>
    /// Writes one Frame per surface and one Column for each bay except the first. For example, a
    /// surface with 4 bays gets 3 columns placed at the local x of bays 2 to 4. EWName is added
    /// only on end walls.
    /// </summary>
    void AddFrame(BuildingSurface a_rSurface, int a_iSurfaceIndex, XmlElement a_oParentXmlElement)
    {
        XmlElement oFrame = AddObject("Frame", a_oParentXmlElement);

        if (a_rSurface.surfaceType == ESurfaceType.EndWall)
        {
            oFrame.SetAttribute("EWName", GetSurfaceName(a_rSurface));
        }
		oFrame.SetAttribute("tributarySpacing", ComputeTributarySpacing(a_rSurface).ToString(CultureInfo.InvariantCulture));
		oFrame.SetAttribute("axis", (a_iSurfaceIndex + 1).ToString());
        oFrame.SetAttribute("leftHeightExstBld", "0.000");
        oFrame.SetAttribute("leftSlopeExstBld", "0.000");
        oFrame.SetAttribute("rightHeightExstBld", "0.000");
        oFrame.SetAttribute("rafterFinish", "F80");
        oFrame.SetAttribute("rafterDoubleWelds", "no");

        // Column type and height depend only on the surface, so they are computed once and shared
        // by all columns of this frame.
        string oColumnType = GetColumnType(a_rSurface);
        float fEaveHeight = GetEaveHeight(a_rSurface);

        int iBayIndex = -1;
        foreach (BuildingSurfaceBay rBay in a_rSurface.Bays.BayList)
        {
            iBayIndex++;
            if (iBayIndex == 0)
            {
                continue;
            }
            else
            {
                AddColumn(rBay, oColumnType, fEaveHeight, oFrame);
            }
        }
    }

    void AddColumn(BuildingSurfaceBay rBay, string a_oColumnType, float a_fEaveHeight, XmlElement a_oParentXmlElement)
    {
        XmlElement oColumnElement = AddObject("Column", a_oParentXmlElement);
        oColumnElement.SetAttribute("type", a_oColumnType);
        oColumnElement.SetAttribute("jackName", string.Empty);
        oColumnElement.SetAttribute("jackFrameReplaced", "no");
        // xpos is the bay's local x position, and height is the eave height chosen for the
        // surface.
        oColumnElement.SetAttribute("xpos", rBay.transform.localPosition.x.ToString(CultureInfo.InvariantCulture));
        oColumnElement.SetAttribute("height", a_fEaveHeight.ToString(CultureInfo.InvariantCulture));
        oColumnElement.SetAttribute("negativeLevel", "0.000");
        oColumnElement.SetAttribute("straight", "no");
        oColumnElement.SetAttribute("freeStanding", "no");
        oColumnElement.SetAttribute("mezzanineLoad0", "0.000");
        oColumnElement.SetAttribute("mezzanineAttachHeight0", "0.000");
        oColumnElement.SetAttribute("mezzanineLoad1", "0.000");
        oColumnElement.SetAttribute("mezzanineAttachHeight1", "0.000");
        oColumnElement.SetAttribute("primaryFinish", "F80");
        oColumnElement.SetAttribute("doubleWelds", "no");
    }

    void AddSideWall(BuildingSurface a_rSurface, XmlElement a_oParentXmlElement)
    {
        // Side walls carry no attributes of their own; all their content comes from the shared
        // wall system.
        XmlElement oSideWall = AddObject("Sidewall", a_oParentXmlElement);
        AddWallSystem(a_rSurface, oSideWall);
    }

    void AddEndWall(BuildingSurface a_rSurface, XmlElement a_oParentXmlElement)
    {
        // End walls differ from side walls only by this type attribute; the wall system beneath
        // them is built the same way.
        XmlElement oEndWall = AddObject("Endwall", a_oParentXmlElement);
        oEndWall.SetAttribute("type", "CBF");
        AddWallSystem(a_rSurface, oEndWall);
    }

    /// <summary>
    /// Child order is: the roof-system attributes, the right and then left axis lists (double pitch
    /// only), one Surface for the left roof, the slopes, and the Peak (double pitch only). Only the
    /// left roof gets a Surface element; for double pitch, AddAccessories folds the right roof's
    /// accessories into it.
    /// </summary>
    void AddRoofSystem(XmlElement a_oParentXmlElement)
    {
        XmlElement oRoofSystem = AddObject("Roof-system", a_oParentXmlElement);
        oRoofSystem.SetAttribute("ySign", "1");
        oRoofSystem.SetAttribute("meanSlope", BuildingShapeAndDimensions.Instance.RoofSlope.ToString(CultureInfo.InvariantCulture));
        oRoofSystem.SetAttribute("intSheetingType", string.Empty);
        oRoofSystem.SetAttribute("sheetingType", GetRoofSheetingType());
        oRoofSystem.SetAttribute("thickness", string.Empty);

        if (BuildingShapeAndDimensions.Instance.RoofType == ERoofType.DoublePitch)
        {
            AddSurfaceAxes("RightAxis", BuildingSurfaces.Instance.GetSurface(ESurface.RoofRight), oRoofSystem);
            AddSurfaceAxes("LeftAxis", BuildingSurfaces.Instance.GetSurface(ESurface.RoofLeft), oRoofSystem);
        }

        AddSurface(BuildingSurfaces.Instance.GetSurface(ESurface.RoofLeft), oRoofSystem);

        AddSlope(BuildingSurfaces.Instance.GetSurface(ESurface.RoofLeft), oRoofSystem);

        if (BuildingShapeAndDimensions.Instance.RoofType == ERoofType.DoublePitch)
        {
            // The right slope is added only for a double pitch, so a single-pitch roof has exactly
            // one Roof-slope.
            AddSlope(BuildingSurfaces.Instance.GetSurface(ESurface.RoofRight), oRoofSystem);
        }

        if (BuildingShapeAndDimensions.Instance.RoofType == ERoofType.DoublePitch)
        {
            XmlElement oPeakElement = AddObject("Peak", oRoofSystem);
            oPeakElement.SetAttribute("name", "Peak");
            oPeakElement.SetAttribute("slope1", BuildingShapeAndDimensions.Instance.RoofSlope.ToString(CultureInfo.InvariantCulture));
            // slope2 is the negated slope, matching the sign that AddSlope gives the right slope.
            oPeakElement.SetAttribute("slope2", (-BuildingShapeAndDimensions.Instance.RoofSlope).ToString(CultureInfo.InvariantCulture));

            BuildingSurface rBuildingSurface = BuildingSurfaces.Instance.GetSurface(ESurface.RoofLeft);
            float fRoofSurfaceHeight = BuildingShapeAndDimensions.Instance.RoofSurfaceHeight;

            // Both peak points are passed with the left roof surface, so AddSegment does not
            // mirror them. They are written straight onto Peak rather than into Segment elements,
            // so each Point and its RAKE Condition sit directly under Peak.
            AddSegment(rBuildingSurface, new Vector2(0f, fRoofSurfaceHeight), EConditionType.RAKE, oPeakElement, true);
            AddSegment(rBuildingSurface, new Vector2(BuildingShapeAndDimensions.Instance.Length, fRoofSurfaceHeight), EConditionType.RAKE, oPeakElement, true);
        }
    }

    void AddWallSystem(BuildingSurface a_rSurface, XmlElement a_oParentXmlElement)
    {
        // The order is: the Surface with its accessories and axes, then a Wall element whose
        // Component holds the matrices and zones.
        XmlElement oWallSystem = AddObject("Wall-system", a_oParentXmlElement);
        oWallSystem.SetAttribute("condition", "I");
        oWallSystem.SetAttribute("sheetingType", GetWallSheetingType());

        AddSurface(a_rSurface, oWallSystem);

        XmlElement oWall = AddObject("Wall", oWallSystem);

        AddComponent(a_rSurface, oWall);
    }

    void AddSlope(BuildingSurface a_rSurface, XmlElement a_oParentXmlElement)
    {
        XmlElement oSlope = AddObject("Roof-slope", a_oParentXmlElement);
        // The right roof slope is written negated. For example, slope 5 gives 5 for the left slope
        // and -5 for the right.
        oSlope.SetAttribute("slope", (BuildingShapeAndDimensions.Instance.RoofSlope * (a_rSurface.surface == ESurface.RoofRight ? -1.0f : 1.0f)).ToString(CultureInfo.InvariantCulture));

        XmlElement oEvacuation = AddObject("Water-evacuation", oSlope);

        if (BuildingShapeAndDimensions.Instance.RainWaterSystem)
        {
            // With the rain water system on, each slope gets exactly three downspouts. Each one is
            // as long as the eave Height and carries a GE and a FL24 condition.
            for (var i = 0; i < 3; i++)
            {
                XmlElement oDownspout = AddObject("Downspout", oEvacuation);
                oDownspout.SetAttribute("length", BuildingShapeAndDimensions.Instance.Height.ToString(CultureInfo.InvariantCulture));
                oDownspout.SetAttribute("orientation", "V");

                AddCondition(a_rSurface, EConditionType.GE, oDownspout);
                AddCondition(a_rSurface, EConditionType.FL24, oDownspout);
            }

            // The gutter spans the full building length. Its two conditions are the NULL enum
            // member, written as the text NULL, not a null reference.
            XmlElement oGutter = AddObject("Gutter", oEvacuation);
            oGutter.SetAttribute("start", "0.000");
            oGutter.SetAttribute("end", BuildingShapeAndDimensions.Instance.Length.ToString(CultureInfo.InvariantCulture));
            oGutter.SetAttribute("type", "GE");

            AddCondition(a_rSurface, EConditionType.NULL, oGutter);
            AddCondition(a_rSurface, EConditionType.NULL, oGutter);
		}

		// The component is attached whether or not the rain water system is enabled.
		AddComponent(a_rSurface, oEvacuation);
	}

    /// <summary>
    /// The order of children is: accessories, then axes, then one WBBay per braced bay.
    /// </summary>
    void AddSurface(BuildingSurface a_rSurface, XmlElement a_oParentXmlElement)
    {
        XmlElement oSurface = AddObject("Surface", a_oParentXmlElement);

        oSurface.SetAttribute("name", GetSurfaceName(a_rSurface));
        oSurface.SetAttribute("intFinish", string.Empty);

        string oColor = GetSurfaceColor(a_rSurface);

        oSurface.SetAttribute("extFinish", oColor);
        oSurface.SetAttribute("intFinishDesc", string.Empty);
        oSurface.SetAttribute("extFinishDesc", string.Empty);

        AddAccessories(a_rSurface, oSurface);

        AddSurfaceAxes("Axis", a_rSurface, oSurface);

        List<BuildingSurfaceBay> rBays = a_rSurface.Bays.BayList;
        for (int i = 0, iCount = rBays.Count; i < iCount; ++i)
        {
            BuildingSurfaceBay rBay = rBays[i];

            if (rBay.Braced)
            {
                // The index passed is the bay's position in the list, and AddWindBracedBay adds
                // one, so a braced third bay gives refBay 3.
                AddWindBracedBay(i, oSurface);
            }
        }
    }

    /// <summary>
    /// Writes one Accessory element per accessory, each with its own outline. The first loop maps
    /// each accessory to the surface it belongs to. For roof surfaces of a double-pitch roof, the
    /// right roof's accessories are merged in.
    /// </summary>
    void AddAccessories(BuildingSurface a_rSurface, XmlElement a_rParentXmlElement)
    {
        Dictionary<string, int> rAccessoryTypesOccurances = new Dictionary<string,int>();
        Dictionary<Accessory, BuildingSurface> rAccessoryToSurfaceLookup = new Dictionary<Accessory,BuildingSurface>();
        List<Accessory> rAccessories = a_rSurface.Accessories.GetAccessoryList();

        // Map the accessories to the surface nodes.
        foreach (var oAccessory in rAccessories)
        {
            // Add throws ArgumentException if the same accessory object appears twice, so the
            // surface's list must hold each accessory once.
            rAccessoryToSurfaceLookup.Add(oAccessory, a_rSurface);
        }

        // The Right roof might have accesories.
        if ((BuildingShapeAndDimensions.Instance.RoofType == ERoofType.DoublePitch) && 
            (a_rSurface.surfaceType == ESurfaceType.Roof))
        {
            // Copies the list before appending, so the right roof's accessories are not added to
            // the list the left surface returned.
            rAccessories = new List<Accessory>(rAccessories);
            BuildingSurface oRightRoofSurface = BuildingSurfaces.Instance.GetSurface(ESurface.RoofRight);
            var oRightRoofBuildingSurfaceAccessories = oRightRoofSurface.Accessories.GetAccessoryList();

            foreach (var oAccessory in oRightRoofBuildingSurfaceAccessories)
            {
                // Accessories already mapped are skipped, so an accessory present on both roof
                // surfaces is written once and keeps its first surface.
                if (!rAccessoryToSurfaceLookup.ContainsKey(oAccessory))
                {
                    rAccessories.Add(oAccessory);
                    rAccessoryToSurfaceLookup.Add(oAccessory, oRightRoofSurface);
                }
            }
        }

        // Counts instances per accessory name. For example, two Door accessories and one Window
        // give each Door element quantity 2 and the Window quantity 1, while one element is still
        // written per instance.
        foreach (Accessory rAccessory in rAccessories)
        {
            string rAccessoryType = rAccessory.accessoryParameters.AccessoryParameters.accessoryName;
            int iAccessoryTypeCount;

            if (rAccessoryTypesOccurances.TryGetValue(rAccessoryType, out iAccessoryTypeCount))
            {
                rAccessoryTypesOccurances[rAccessoryType] = iAccessoryTypeCount + 1;
            }
            else
            {
                rAccessoryTypesOccurances.Add(rAccessoryType, 1);
            }
        }

        foreach (Accessory rAccessory in rAccessories)
        {
            string oAccessoryType = rAccessory.accessoryParameters.AccessoryParameters.accessoryName;
            XmlElement oAccessoryXmlElement = AddObject("Accessory", a_rParentXmlElement);
            oAccessoryXmlElement.SetAttribute("publicationInEcho", "Y");
            oAccessoryXmlElement.SetAttribute("type", oAccessoryType);

            oAccessoryXmlElement.SetAttribute("inputHeight", rAccessory.size.Height.ToString(CultureInfo.InvariantCulture));
            oAccessoryXmlElement.SetAttribute("inputWidth", rAccessory.size.Width.ToString(CultureInfo.InvariantCulture));
            oAccessoryXmlElement.SetAttribute("quantity", rAccessoryTypesOccurances[oAccessoryType].ToString());

            // The outline uses the surface the accessory came from, so right-roof accessories are
            // mirrored by AddSegment.
            AddSubComponent(rAccessory, rAccessoryToSurfaceLookup[rAccessory], oAccessoryXmlElement);
        }
    }

    /// <summary>
    /// The order is: transformation matrices, Z-zone, Panels-zone, then the Insulation-zone only
    /// when HaveInsulation holds.
    /// </summary>
    void AddComponent(BuildingSurface a_rSurface, XmlElement a_rParentXmlElement)
    {
        XmlElement oComponent = AddObject("Component", a_rParentXmlElement);
        oComponent.SetAttribute("name", GetComponentName(a_rSurface));

        AddMatrix(a_rSurface, oComponent);

        AddZZone(a_rSurface, oComponent);

        AddPanelsZone(a_rSurface, oComponent);

        if (HaveInsulation(a_rSurface))
        {
            AddInsulationZone(a_rSurface, oComponent);
        }
    }

    bool HaveInsulation(BuildingSurface a_rSurface)
    {
        // Insulation requires a POLAR panel with a non-zero thickness for the surface's panel
        // genre; any other panel type gets none.
        return
            BuildingShapeAndDimensions.Instance.GetPanelType(a_rSurface.PanelGenre) == EPanelType.POLAR && 
            BuildingShapeAndDimensions.Instance.GetPanelThickness(a_rSurface.PanelGenre) != 0;
    }

    void AddZZone(BuildingSurface a_rSurface, XmlElement a_rParentXmlElement)
    {
        XmlElement oZZone = AddObject("Z-zone", a_rParentXmlElement);
        oZZone.SetAttribute("insideSheetingOnTop", "No");

        // The Z and Panels zones use the full surface outline with edge conditions, while the
        // insulation zone below uses the same outline with no conditions.
        AddSubComponent(a_rSurface, true, oZZone);
    }

    void AddPanelsZone(BuildingSurface a_rSurface, XmlElement a_rParentXmlElement)
    {
        XmlElement oPanelsZone = AddObject("Panels-zone", a_rParentXmlElement);

        AddSubComponent(a_rSurface, true, oPanelsZone);
    }

    void AddInsulationZone(BuildingSurface a_rSurface, XmlElement a_rParentXmlElement)
    {
        XmlElement oInsulationZone = AddObject("Insulation-zone", a_rParentXmlElement);
        oInsulationZone.SetAttribute("thickness", GetPanelThickness(a_rSurface).ToString());
        oInsulationZone.SetAttribute("density", "16");
        // "Y" when HaveIsoBlock accepts the panel thickness for this surface's genre.
        oInsulationZone.SetAttribute("isobloc", HaveIsoBlock(a_rSurface) ? "Y" : "N");
        oInsulationZone.SetAttribute("facing", "AVS");
        oInsulationZone.SetAttribute("alustrip", "1");

        AddSubComponent(a_rSurface, false, oInsulationZone);
    }

    int GetPanelThickness(BuildingSurface a_rSurface)
    {
        return BuildingShapeAndDimensions.Instance.GetPanelThickness(a_rSurface.PanelGenre);
    }

    /// <summary>
    /// For walls, only 80 and 100 qualify; any other genre also accepts 120. For example, a 120
    /// wall returns false and a 120 roof returns true.
    /// </summary>
    bool HaveIsoBlock(BuildingSurface a_rSurface)
    {
        var ePanelGenre = a_rSurface.PanelGenre;
        var iPanelThickness = BuildingShapeAndDimensions.Instance.GetPanelThickness(ePanelGenre);

        switch (ePanelGenre)
        {
            case EPanelGenre.Wall:
                return (iPanelThickness == 80) || (iPanelThickness == 100);
            case EPanelGenre.Roof:
            default:
                return (iPanelThickness == 80) || (iPanelThickness == 100) || (iPanelThickness == 120);
        }
    }

    /// <summary>
    /// Each Segment stores only its start point, so the four corners in this order trace the
    /// rectangle's edges: left side, top, right side, bottom.
    /// </summary>
    void AddSubComponent(Accessory a_rAccessory, BuildingSurface a_rSurface, XmlElement a_rParentXmlElement)
    {
        XmlElement oSubcomponent = AddObject("Subcomponent", a_rParentXmlElement);

        XmlElement oOutline = AddObject("Outline", oSubcomponent);

        List<Vector2> corner_points = new List<Vector2>();

        Vector2 origin = (Vector2)a_rAccessory.transform.localPosition;

        // Corners lie at the local position plus or minus Extent on each axis. For example,
        // position (3,2) and extent (0.5,1) give (2.5,1), (2.5,3), (3.5,3) and (3.5,1).
        Vector2 f2Extent = a_rAccessory.size.Extent;

        corner_points.Add(origin + new Vector2(-f2Extent.x, -f2Extent.y));
        corner_points.Add(origin + new Vector2(-f2Extent.x, f2Extent.y));
        corner_points.Add(origin + new Vector2(f2Extent.x, f2Extent.y));
        corner_points.Add(origin + new Vector2(f2Extent.x, -f2Extent.y));

        int iCount = corner_points.Count;
        // The four entries pair with the four corners by index, so the side, top, side and bottom
        // conditions line up with the edges traced above.
        List<EConditionType> eConditionTypes = GetConditionTypes(a_rAccessory, a_rSurface);

        for (int i = 0; i < iCount; i++)
        {
            AddSegment(a_rSurface, corner_points[i], eConditionTypes[i], oOutline);
        }
    }

    /// <summary>
    /// When a_bCondition is true, GetConditionTypes must return at least as many entries as the
    /// polygon has vertices, or indexing throws. Side walls and roofs return 4 entries, end walls
    /// 5. With false, every segment gets None and no Condition element is written.
    /// </summary>
    void AddSubComponent(BuildingSurface a_rSurface, bool a_bCondition, XmlElement a_rParentXmlElement)
    {
        XmlElement oSubcomponent = AddObject("Subcomponent", a_rParentXmlElement);

        XmlElement oOutline = AddObject("Outline", oSubcomponent);

        List<Vector2> corner_points = a_rSurface.Polygon.polygon2D.Vertices;

        int iCount = corner_points.Count;
        List<EConditionType> eConditionTypes;

        if (a_bCondition)
        {
            eConditionTypes = GetConditionTypes(a_rSurface);
        }
        else
        {
            eConditionTypes = new List<EConditionType>();
            for (int i = 0; i < iCount; i++)
            {
                eConditionTypes.Add(EConditionType.None);
            }
        }

        // Negating the surface origin's local position makes the outline relative to that origin;
        // converting to Vector2 drops z. For example, origin (2,0) and vertex (2,3) give the point
        // (0,3).
        Vector2 f2PositionOffset = -a_rSurface.Origin.transform.localPosition;

        for (int i = 0; i < iCount; i++)
        {
            AddSegment(a_rSurface, corner_points[i] + f2PositionOffset, eConditionTypes[i], oOutline);
        }
    }

    List<EConditionType> GetConditionTypes(Accessory a_rAccessory, BuildingSurface a_rSurface)
    {
        List<EConditionType> eConditionTypes = new List<EConditionType>();

        eConditionTypes.Add(EConditionType.ACS);
        eConditionTypes.Add(EConditionType.ACT);
        eConditionTypes.Add(EConditionType.ACS);
        // Sides are always ACS and the top ACT. On roofs the bottom is also ACT; on walls
        // GetBottomConditionType chooses between ACB and ACT.
        eConditionTypes.Add(a_rSurface.surfaceType == ESurfaceType.Roof ? EConditionType.ACT : GetBottomConditionType(a_rAccessory));

        return eConditionTypes;
    }

    /// <summary>
    /// ACB when the accessory's bottom edge reaches the surface base or goes below it. For example,
    /// y 1 with extent y 1 gives 0, so ACB; y 1.5 gives 0.5, so ACT.
    /// </summary>
    EConditionType GetBottomConditionType(Accessory a_rAccessory)
    {
        var f2Extent = a_rAccessory.size.Extent;

        if ((a_rAccessory.transform.localPosition.y - f2Extent.y) <= 0.0f)
        {
            return EConditionType.ACB;
        }

        return EConditionType.ACT;
    }

    /// <summary>
    /// Entries are listed in the same order as the surface polygon's vertices, one per edge start.
    /// Any surface type not handled here returns an empty list.
    /// </summary>
    List<EConditionType> GetConditionTypes(BuildingSurface a_rSurface)
    {
        List<EConditionType> eConditionTypes = new List<EConditionType>();

        switch (a_rSurface.surfaceType)
        {
            case ESurfaceType.EndWall:
                eConditionTypes.Add(EConditionType.SW);
                eConditionTypes.Add(EConditionType.RAKE);
                eConditionTypes.Add(EConditionType.RAKE);
                eConditionTypes.Add(EConditionType.SW);
                eConditionTypes.Add(EConditionType.CC);
                break;

            case ESurfaceType.SideWall:
                eConditionTypes.Add(EConditionType.EW);
                eConditionTypes.Add(EConditionType.RF);
                eConditionTypes.Add(EConditionType.EW);
                eConditionTypes.Add(EConditionType.CC);
                break;

            case ESurfaceType.Roof:
                // Single and double pitch differ only in the second edge, EAVETRIM versus PEAK.
                // The last edge depends on whether the rain water system is on.
                if (BuildingShapeAndDimensions.Instance.RoofType == ERoofType.SinglePitch)
                {
                    eConditionTypes.Add(EConditionType.RAKE);
                    eConditionTypes.Add(EConditionType.EAVETRIM);
                    eConditionTypes.Add(EConditionType.RAKE);
                    eConditionTypes.Add(GetGutterConditionType());
                }
                else // DoublePitch
                {
                    eConditionTypes.Add(EConditionType.RAKE);
                    eConditionTypes.Add(EConditionType.PEAK);
                    eConditionTypes.Add(EConditionType.RAKE);
                    eConditionTypes.Add(GetGutterConditionType());
                }
                break;
        }

        return eConditionTypes;
    }

    /// <summary>
    /// GUTTERS when the rain water system is on, otherwise the NULL enum member.
    /// </summary>
    EConditionType GetGutterConditionType()
    {
        if (BuildingShapeAndDimensions.Instance.RainWaterSystem)
        {
            return EConditionType.GUTTERS;
        }

        return EConditionType.NULL;
    }

    void AddSegment(BuildingSurface a_rSurface, Vector2 a_f2StartPosition, EConditionType a_eConditionType, XmlElement a_rParentXmlElement, bool a_bDontEncapsulateInASurfaceNode = false)
    {
		// Points on the right roof are mirrored in both axes. For example, with Length 30 and
		// RoofSurfaceHeight 5, the point (10,2) becomes (20,8). This applies to the right roof's
		// outline, its accessories and its evacuation points.
		if (a_rSurface.surface == ESurface.RoofRight)
		{
			a_f2StartPosition.x = BuildingShapeAndDimensions.Instance.Length - a_f2StartPosition.x;
			a_f2StartPosition.y = (BuildingShapeAndDimensions.Instance.RoofSurfaceHeight * 2.0f) - a_f2StartPosition.y;
		}

        XmlElement oSegment;

        if (a_bDontEncapsulateInASurfaceNode)
        {
            // With the flag set, the Point and Condition attach directly to the given parent,
            // without a Segment wrapper.
            oSegment = a_rParentXmlElement;
        }
        else
        {
            oSegment = AddObject("Segment", a_rParentXmlElement);
        }

        XmlElement oPoint = AddObject("Point", oSegment);
        oPoint.SetAttribute("x", a_f2StartPosition.x.ToString(CultureInfo.InvariantCulture));
        oPoint.SetAttribute("y", a_f2StartPosition.y.ToString(CultureInfo.InvariantCulture));

        AddCondition(a_rSurface, a_eConditionType, oSegment);
    }

    /// <summary>
    /// Writes nothing for None. RF, RAKE and GUTTERS also record the sheeting type of the other
    /// panel genre. For example, a RAKE on a roof gets a wallSheeting attribute such as "QFB80mm"
    /// for an 80 POLAR wall.
    /// </summary>
    void AddCondition(BuildingSurface a_rSurface, EConditionType a_eConditionType, XmlElement a_rParentXmlElement)
    {
        if (a_eConditionType == EConditionType.None)
        {
            return;
        }

        XmlElement oCondition = AddObject("Condition", a_rParentXmlElement);
        oCondition.SetAttribute("type", a_eConditionType.ToString());

        switch (a_eConditionType)
        {
            case EConditionType.RF:
            case EConditionType.RAKE:
            case EConditionType.GUTTERS:
                string oOppositeRoofTypeName;
                EPanelGenre ePanelGenre;

                if (a_rSurface.surfaceType == ESurfaceType.Roof)
                {
                    oOppositeRoofTypeName = "wallSheeting";
                    ePanelGenre = EPanelGenre.Wall;
                }
                else
                {
                    oOppositeRoofTypeName = "roofSheeting";
                    ePanelGenre = EPanelGenre.Roof;
                }

                oCondition.SetAttribute(oOppositeRoofTypeName, GetSheetingType(ePanelGenre));
                oCondition.SetAttribute("dsrThickness", "0");
                break;
        }
    }

    /// <summary>
    /// Any surface value not listed, not only RoofRight, falls through to "Roof-slope-right".
    /// </summary>
    string GetComponentName(BuildingSurface a_rSurface)
    {
        switch (a_rSurface.surface)
        {
            case ESurface.Front:
                return "EWFrontWall";

            case ESurface.Back:
                return "EWBackWall";

            case ESurface.Left:
                return "SWLeftWall";

            case ESurface.Right:
                return "SWRightWall";

            case ESurface.RoofLeft:
                return "Roof-slope-left";

            case ESurface.RoofRight:
            default:
                return "Roof-slope-right";
        }
    }

    /// <summary>
    /// Appends one Matrix3D element per step in the listed order, so the order here is part of the
    /// output. Angles are radians written as fixed strings: pi, pi/2 and 3pi/2. Surfaces not listed
    /// get no matrix.
    /// </summary>
    void AddMatrix(BuildingSurface a_rSurface, XmlElement a_rParentXmlElement)
    {
        string oPI = "3.141593";
        string oHalfPI = "1.570796";
        string oThreeHalfPI = "4.712389";

        switch (a_rSurface.surface)
        {
            case ESurface.Front:
                AddMatrix("scale", "z", "-1", a_rParentXmlElement);
                AddMatrix("rot", "x", oHalfPI, a_rParentXmlElement);
                AddMatrix("rot", "z", oHalfPI, a_rParentXmlElement);
                break;

            case ESurface.Back:
                AddMatrix("scale", "z", "-1", a_rParentXmlElement);
                AddMatrix("rot", "x", oHalfPI, a_rParentXmlElement);
                AddMatrix("rot", "z", oThreeHalfPI, a_rParentXmlElement);
                AddMatrix("trans", "x", BuildingShapeAndDimensions.Instance.Length.ToString(CultureInfo.InvariantCulture), a_rParentXmlElement);
                AddMatrix("trans", "y", BuildingShapeAndDimensions.Instance.Width.ToString(CultureInfo.InvariantCulture), a_rParentXmlElement);
                break;

            case ESurface.Left:
                AddMatrix("scale", "z", "-1", a_rParentXmlElement);
                AddMatrix("rot", "x", oHalfPI, a_rParentXmlElement);
                AddMatrix("rot", "z", oPI, a_rParentXmlElement);
                AddMatrix("trans", "x", BuildingShapeAndDimensions.Instance.Length.ToString(CultureInfo.InvariantCulture), a_rParentXmlElement);
                break;

            case ESurface.Right:
                AddMatrix("scale", "z", "-1", a_rParentXmlElement);
                AddMatrix("rot", "x", oHalfPI, a_rParentXmlElement);
                AddMatrix("trans", "y", BuildingShapeAndDimensions.Instance.Width.ToString(CultureInfo.InvariantCulture), a_rParentXmlElement);
                break;

            case ESurface.RoofLeft:
				// The left roof is scaled along y by the slope factor, rotated about x by the
				// negated slope angle, then raised by the eave Height.
				AddMatrix("scale", "y", ComputeSlopeMatrixScale().ToString(CultureInfo.InvariantCulture), a_rParentXmlElement);
				AddMatrix("rot", "x", ComputeSlopeMatrixRotation().ToString(CultureInfo.InvariantCulture), a_rParentXmlElement);
				AddMatrix("trans", "z", BuildingShapeAndDimensions.Instance.Height.ToString(CultureInfo.InvariantCulture), a_rParentXmlElement);
                break;

            case ESurface.RoofRight:
				// The right roof is shifted by -Width on y, scaled and rotated like the left roof,
				// shifted back by +Width, then raised by the eave Height.
				AddMatrix("trans", "y", (BuildingShapeAndDimensions.Instance.Width * -1.0f).ToString(CultureInfo.InvariantCulture), a_rParentXmlElement);
				AddMatrix("scale", "y", ComputeSlopeMatrixScale().ToString(CultureInfo.InvariantCulture), a_rParentXmlElement);
				AddMatrix("rot", "x", ComputeSlopeMatrixRotation().ToString(CultureInfo.InvariantCulture), a_rParentXmlElement);
				AddMatrix("trans", "y", BuildingShapeAndDimensions.Instance.Width.ToString(CultureInfo.InvariantCulture), a_rParentXmlElement);
				AddMatrix("trans", "z", BuildingShapeAndDimensions.Instance.Height.ToString(CultureInfo.InvariantCulture), a_rParentXmlElement);
                break;
        }
    }

	/// <summary>
	/// Returns the hypotenuse for a run of 1 and a rise of RoofSlopePercent. For example, 0.75
	/// gives sqrt(1.5625) = 1.25.
	/// </summary>
	float ComputeSlopeMatrixScale()
	{
		float fRoofSlopePercent = BuildingShapeAndDimensions.Instance.RoofSlopePercent;
		float fSlopeMatrixScale = Mathf.Sqrt((fRoofSlopePercent * fRoofSlopePercent) + 1.0f);

		return fSlopeMatrixScale;
	}

	/// <summary>
	/// Returns the negated arctangent in radians. For example, 0.75 gives atan(0.75) ≈ 0.6435, so
	/// the result is ≈ -0.6435.
	/// </summary>
	float ComputeSlopeMatrixRotation()
	{
		float fRoofSlopePercent = BuildingShapeAndDimensions.Instance.RoofSlopePercent;
		float fSlopeMatrixRotation = Mathf.Atan(fRoofSlopePercent) * -1.0f;

		return fSlopeMatrixRotation;
	}

    void AddMatrix(string a_oOperation, string a_oAxis, string a_oValue, XmlElement a_rParentXmlElement)
    {
        XmlElement oMatrix = AddObject("Matrix3D", a_rParentXmlElement);
        oMatrix.SetAttribute("op", a_oOperation);
        oMatrix.SetAttribute("axis", a_oAxis);
        oMatrix.SetAttribute("value", a_oValue);
    }

    /// <summary>
    /// Writes one axis at the start of each bay plus a closing axis at the end of the last bay. For
    /// example, bays at x 0, 6 and 12, with the last bayLength 6, give axes at 0, 6, 12 and 18 with
    /// globalRef 1 to 4. The bay list must not be empty, or reading index -1 throws.
    /// </summary>
    void AddSurfaceAxes(string a_oAxisNodeName, BuildingSurface a_rSurface, XmlElement a_rParentXmlElement)
    {
        List<BuildingSurfaceBay> rBays = a_rSurface.Bays.BayList;
        int iBayCount = rBays.Count;

        for (int iBayIndex = 0; iBayIndex < iBayCount; ++iBayIndex)
        {
            BuildingSurfaceBay rBay = rBays[iBayIndex];
            AddAxis(iBayIndex, iBayCount, rBay.transform.localPosition.x, a_rSurface, a_rParentXmlElement, a_oAxisNodeName);
        }

        BuildingSurfaceBay rLastBay = rBays[iBayCount - 1];
        AddAxis(iBayCount, iBayCount, rLastBay.transform.localPosition.x + rLastBay.bayLength, a_rSurface, a_rParentXmlElement, a_oAxisNodeName);
    }
    
    /// <summary>
    /// globalRef is the 1-based axis number. On end walls the first and closing axes are type "H"
    /// and the rest "I"; with 3 bays, axes 0 and 3 are H. Every other surface type uses "I"
    /// throughout.
    /// </summary>
    void AddAxis(int a_iBayIndex, int a_iBayCount, float a_fAxisPosition, BuildingSurface a_rSurface, XmlElement a_rParentXmlElement, string a_oAxisNodeName)
    {
        XmlElement oAxis = AddObject(a_oAxisNodeName, a_rParentXmlElement);
        oAxis.SetAttribute("globalRef", (a_iBayIndex + 1).ToString());
        oAxis.SetAttribute("xPos", a_fAxisPosition.ToString(CultureInfo.InvariantCulture));

        string oType = "I";

        if (a_rSurface.surfaceType == ESurfaceType.EndWall)
        {
            if ((a_iBayIndex == 0) || (a_iBayIndex == a_iBayCount))
            {
                oType = "H";
            }
        }

        oAxis.SetAttribute("type", oType);

        // The slope lengths are added only when the node name is exactly "Axis", so the RightAxis
        // and LeftAxis lists under the roof system never get them.
        if ((a_oAxisNodeName == "Axis") && (a_rSurface.surfaceType == ESurfaceType.Roof))
        {
            float fRoofSurfaceHeight = BuildingShapeAndDimensions.Instance.RoofSurfaceHeight;

            oAxis.SetAttribute("leftLengthRoofSlope", fRoofSurfaceHeight.ToString(CultureInfo.InvariantCulture));

            // The right slope length is 0 for a single pitch and equal to the left length
            // otherwise.
            oAxis.SetAttribute("rightLengthRoofSlope", (BuildingShapeAndDimensions.Instance.RoofType == ERoofType.SinglePitch ? 0.0f : fRoofSurfaceHeight).ToString(CultureInfo.InvariantCulture));
        }
    }

    void AddWindBracedBay(int a_iBayIndex, XmlElement a_rParentXmlElement)
    {
        // Every braced bay gets the same fixed attributes; only refBay varies.
        XmlElement oWindBracedBay = AddObject("WBBay", a_rParentXmlElement);
        oWindBracedBay.SetAttribute("type", "T");
        oWindBracedBay.SetAttribute("refBay", (a_iBayIndex + 1).ToString());
        oWindBracedBay.SetAttribute("primaryFinish", "MET");
        oWindBracedBay.SetAttribute("doubleWelds", "no");
    }
	
	/// <summary>
	/// Roof gives the roof sheeting type; Wall and any other genre give the wall sheeting type.
	/// </summary>
	string GetSheetingType(EPanelGenre a_ePanelGenre)
	{
		switch (a_ePanelGenre)
		{
			case EPanelGenre.Roof:	return GetRoofSheetingType();
			default:
			case EPanelGenre.Wall:	return GetWallSheetingType();
		}
	}

    /// <summary>
    /// LPA gives "PA" and POLAR gives "QFB" plus the wall thickness, for example "QFB80mm". Any
    /// other panel type gives an empty string.
    /// </summary>
    string GetWallSheetingType()
    {
        var rBuildingShapeAndDimensions = BuildingShapeAndDimensions.Instance;

        switch (rBuildingShapeAndDimensions.GetPanelType(EPanelGenre.Wall))
        {
            case EPanelType.LPA:
                return "PA";

            case EPanelType.POLAR:
                return "QFB" + rBuildingShapeAndDimensions.GetPanelThickness(EPanelGenre.Wall) + "mm";

            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// For POLAR, the thickness selects the prefix and is appended in millimetres. For example, 60
    /// gives "QED60mm", and an unlisted thickness such as 150 falls back to "QAL150mm". Non-POLAR,
    /// non-LPA types give an empty string.
    /// </summary>
    string GetRoofSheetingType()
    {
        var rBuildingShapeAndDimensions = BuildingShapeAndDimensions.Instance;

        switch (rBuildingShapeAndDimensions.GetPanelType(EPanelGenre.Roof))
        {
            case EPanelType.LPA:
                return "LPR";
            case EPanelType.POLAR:
                int iRoofPanelThickness = rBuildingShapeAndDimensions.GetPanelThickness(EPanelGenre.Roof);

                string oSheetingType;
                switch (iRoofPanelThickness)
                {
                    case 40:
                        oSheetingType = "QEB";
                        return oSheetingType + iRoofPanelThickness + "mm";
                    case 60:
                        oSheetingType = "QED";
                        return oSheetingType + iRoofPanelThickness + "mm";
                    case 80:
                        oSheetingType = "QEF";
                        return oSheetingType + iRoofPanelThickness + "mm";
                    case 100:
                        oSheetingType = "QAJ";
                        return oSheetingType + iRoofPanelThickness + "mm";
                    case 120:
                        oSheetingType = "QAL";
                        return oSheetingType + iRoofPanelThickness + "mm";
                    default:
                        oSheetingType = "QAL";
                        return oSheetingType + iRoofPanelThickness + "mm";
                }
            default:
                return string.Empty;
        }
    }

    string GetSurfaceColor(BuildingSurface a_rSurface)
    {
        // Outside play mode a fixed reference is returned without consulting
        // BuildingSurfaceColors.
        if (!Application.isPlaying)
        {
            return "A01";
        }

        int iColorIndex;

        // Roofs read color slot 0; walls and any other type read slot 2. A failed lookup yields an
        // empty extFinish.
        switch (a_rSurface.surfaceType)
        {
            case ESurfaceType.Roof:
                iColorIndex = 0;
                break;
            case ESurfaceType.EndWall:
            case ESurfaceType.SideWall:
            default:
                iColorIndex = 2;
                break;
        }

        string oColorReference;
        if (BuildingSurfaceColors.Instance.TryGetColorReference(iColorIndex, out oColorReference))
        {
            return oColorReference;
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Both roof slopes share the name "Roof". The result feeds Surface names and the Frame EWName
    /// of end walls.
    /// </summary>
    string GetSurfaceName(BuildingSurface a_rSurface)
    {
        switch (a_rSurface.surface)
        {
            case ESurface.Front:
                return "EWFront";

            case ESurface.Back:
                return "EWBack";

            case ESurface.Left:
                return "SWLeft";

            case ESurface.Right:
                return "SWRight";

            case ESurface.RoofLeft:
            case ESurface.RoofRight:
            default:
                return "Roof";
        }
    }

    string GetColumnType(BuildingSurface a_rSurface)
    {
        // End walls use their own column type; side walls and roofs share COLD_FORMED.
        if (a_rSurface.surfaceType == ESurfaceType.EndWall)
        {
            return "ENDWALL_C_COL";
        }

        return "COLD_FORMED";
    }

    float GetEaveHeight(BuildingSurface a_rSurface)
    {
        // Roof frames use the roof surface height for their columns, and all other surfaces use
        // the eave Height.
        if (a_rSurface.surfaceType == ESurfaceType.Roof)
        {
            return BuildingShapeAndDimensions.Instance.RoofSurfaceHeight;
        }
        return BuildingShapeAndDimensions.Instance.Height;
    }

    float ComputeTributarySpacing(BuildingSurface a_rSurface)
    {
        return 6.0f;
    }
}
