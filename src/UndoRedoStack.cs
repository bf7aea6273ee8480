using System.Collections.Generic;

/// <summary>
/// Runs ICommand steps on a value and keeps them for undo and redo. A new Do clears the redo stack.
/// </summary>
public class UndoRedoStack<T>
{
    private readonly Stack<ICommand<T>> undo = new Stack<ICommand<T>>();
    private readonly Stack<ICommand<T>> redo = new Stack<ICommand<T>>();

    public int UndoCount { get { return undo.Count; } }
    public int RedoCount { get { return redo.Count; } }

    public T Do(ICommand<T> cmd, T input)
    {
        T output = cmd.Do(input);
        undo.Push(cmd);
        redo.Clear();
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
        redo.Push(cmd);
        return cmd.Undo(input);
    }

    /// <summary>Redoes the last undone step; with nothing to redo the input comes back unchanged.</summary>
    public T Redo(T input)
    {
        if (redo.Count == 0)
        {
            return input;
        }
        ICommand<T> cmd = redo.Pop();
        undo.Push(cmd);
        return cmd.Do(input);
    }
}
