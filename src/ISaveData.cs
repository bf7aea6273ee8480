/// <summary>Something that records an undo snapshot of its state when asked.</summary>
public interface ISaveData
{
    void SaveData();
}
