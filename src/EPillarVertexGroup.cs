/// <summary>
/// Vertex groups of an arc pillar mesh. Bottom and Top name the two ends of the part, Left and Right
/// its two sides along the depth, Extern and Intern the outer and inner halves of each end.
/// </summary>
public enum EPillarVertexGroup
{
    BottomLeftExtern = 0,
    BottomLeftIntern,
    BottomRightExtern,
    BottomRightIntern,
    TopLeftExtern,
    TopLeftIntern,
    TopRightExtern,
    TopRightIntern,

    Count
}
