/// <summary>A reversible step on a value: Undo(Do(x)) gives x back.</summary>
public interface ICommand<T>
{
    T Do(T input);
    T Undo(T input);
}
