using System.Collections.Generic;

/// <summary>
/// Runs ICommand steps on a value and keeps them for undo.
/// </summary>
public class UndoRedoStack<T>
{
    private readonly Stack<ICommand<T>> undo = new Stack<ICommand<T>>();

    public T Do(ICommand<T> cmd, T input)
    {
        T output = cmd.Do(input);
        undo.Push(cmd);
        return output;
    }

    /// <summary>Undoes the last step; with nothing to undo the input comes back unchanged.</summary>
    public T Undo(T input)
    {
        if (undo.Count == 0)
        {
            return input;
        }
        ICommand<T> cmd = undo.Pop();
        return cmd.Undo(input);
    }
}
