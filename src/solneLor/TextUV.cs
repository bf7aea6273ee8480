namespace solneLor
{
    /// <summary>
    /// Named cells of the building texture atlas (keys of TextureSetHolder).
    /// </summary>
    public enum TextUV
    {
        GroundFloorWall,
        SecondFloorWall,
        Door_A,
        Door_B,
        Door_C,
        GroundFloorWindow,
        SecondFloorWindow,
        WallEndSlope,
        WallEndSlopePoint,
        RoofTiles,
        RoofTilesTop,
        FlatRoofMiddle,
        RoofTilesTopPoint,
        GarageDoors,
        GarageRoof,
        WallEndSlopeMiddle
    }
}
