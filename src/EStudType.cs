/// <summary>
/// The kind of a stud. The studs that accessories put up in an inter-girts area are Standard.
/// </summary>
public enum EStudType {
  Standard
}
