using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The countries a building can be priced in, with their ISO 3166-1 alpha-2 codes, read from a text
/// asset (Countries.txt): one "Name;CC" per line, in the order the names are offered. Blank lines
/// and lines starting with '#' are skipped. The asset is read at the first lookup after it is set.
/// </summary>
public class Parameters_Countries : MonoBehaviour {
  private static Parameters_Countries ms_oInstance;

  public TextAsset countries;

  private TextAsset m_rReadCountries = null;
  private List<string> m_oCountryNames = new List<string>();
  private Dictionary<string, string> m_oIsoCodes2ByName = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);

  public static Parameters_Countries Instance { get { return ms_oInstance; } }

  /// <summary>
  /// The country names, in the asset's order.
  /// </summary>
  public List<string> CountryNames {
    get {
      ReadCountriesIfNeeded();
      return m_oCountryNames;
    }
  }

  /// <summary>
  /// The two-letter code of the named country ("Czech Republic" gives "CZ"), case aside. Empty for
  /// an unknown name.
  /// </summary>
  public string GetCountryIsoCode2(string a_oCountryName) {
    ReadCountriesIfNeeded();

    string oIsoCode2;
    if (a_oCountryName != null && m_oIsoCodes2ByName.TryGetValue(a_oCountryName.Trim(), out oIsoCode2)) {
      return oIsoCode2;
    }
    return string.Empty;
  }

  private void ReadCountriesIfNeeded() {
    if ((object)m_rReadCountries == (object)countries) {
      return;
    }
    m_rReadCountries = countries;

    m_oCountryNames.Clear();
    m_oIsoCodes2ByName.Clear();
    if (countries == null) {
      return;
    }

    string[] oLines = countries.text.Split('\n');
    foreach (string oRawLine in oLines) {
      string oLine = oRawLine.Trim();
      if (oLine.Length == 0 || oLine.StartsWith("#")) {
        continue;
      }

      int iSeparatorIndex = oLine.LastIndexOf(';');
      if (iSeparatorIndex <= 0) {
        Debug.LogWarning("Parameters_Countries: no ';' in the line \"" + oLine + "\".");
        continue;
      }

      string oName = oLine.Substring(0, iSeparatorIndex).Trim();
      string oIsoCode2 = oLine.Substring(iSeparatorIndex + 1).Trim().ToUpperInvariant();
      if (m_oIsoCodes2ByName.ContainsKey(oName)) {
        continue;
      }
      m_oCountryNames.Add(oName);
      m_oIsoCodes2ByName.Add(oName, oIsoCode2);
    }
  }

  private void Awake() {
    if (ms_oInstance == null) {
      ms_oInstance = this;
    } else {
      Debug.LogWarning("A singleton can only be instantiated once!");
      Destroy(gameObject);
      return;
    }
  }
}
