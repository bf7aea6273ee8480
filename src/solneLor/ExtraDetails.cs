namespace solneLor
{
    /// <summary>
    /// Extra parts a PannelWallBuilder adds at each panel joint. None is the default, so a builder
    /// whose factory sets nothing (the plain temporary fence) adds no feet.
    /// </summary>
    public enum ExtraDetails
    {
        None,
        StoneFeet
    }
}
