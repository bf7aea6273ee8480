/// <summary>A placeable scene item (2D construction), as BaseItemObject implements it.</summary>
public interface IItemObject
{
    void onSelect();
    void unSelect();
    void resetData();
    void setfloor(int offset);
    void scaleUpdate(int offset);
    float getPositionZ();
}
