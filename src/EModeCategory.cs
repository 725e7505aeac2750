/// <summary>
/// In the order the screens follow: the transitions compare categories with &gt;=, so every
/// category from Dimensions onward keeps the dimensions open.
/// </summary>
public enum EModeCategory {
  Splash,
  Project,
  Localisation,
  Dimensions,
  Configuration,
  ComponentsBrowser,
  Erection,
  Pricing
}
