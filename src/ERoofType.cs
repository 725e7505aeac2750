/// <summary>
/// SinglePitch: one roof side rising from the left eave to the higher right eave. DoublePitch: two
/// roof sides meeting at a ridge over the middle of the width.
/// </summary>
public enum ERoofType {
  SinglePitch,
  DoublePitch
}
