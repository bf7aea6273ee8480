// Enums of the right-click panel (distinct from the EnumController namespace).
namespace EnumControl
{
    /// <summary>The names are compared with GameObject tags, so they must equal the tag names.</summary>
    public enum ItemTag
    {
        Floor,
        Charactor
    }
}
