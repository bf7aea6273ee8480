namespace TreeView
{
    /// <summary>Asset sub-category carried as the context object of a scenery tree node.</summary>
    public enum TreeViewItemType
    {
        FloorWork,
        Desk,
        Chair,
        Sofa,
        Rug,
        Kitchenware,
        ElectricalApplianced,
        SanitaryCleaning,
        Building,
        Plant,
        Indicator,
        LimitedFacilities,
        Other,
        Automobile
    }
}
