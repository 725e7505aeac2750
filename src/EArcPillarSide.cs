/// <summary>
/// Side wall an arc pillar stands on. The right pillar mirrors the left one across the building.
/// </summary>
public enum EArcPillarSide
{
    Left,
    Right
}
