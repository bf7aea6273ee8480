using System;
using System.Collections.Generic;

/// <summary>
/// Scene undo/redo store: each step is a scene JSON snapshot (SaveManager.SaveSceneData).
/// Undo and Redo clear the scene with the given action, then load the snapshot. The count is of
/// the steps since the scene was last saved as a quick picture.
/// </summary>
public static class RecordStepManager
{
    private static readonly Stack<string> undoStack = new Stack<string>();
    private static readonly Stack<string> redoStack = new Stack<string>();
    private static int count;

    public static void AddLastStack(string sceneJson)
    {
        undoStack.Push(sceneJson);
        redoStack.Clear();
        count++;
    }

    public static void Undo(Action clear)
    {
        Step(undoStack, redoStack, clear);
    }

    public static void Redo(Action clear)
    {
        Step(redoStack, undoStack, clear);
    }

    private static void Step(Stack<string> from, Stack<string> to, Action clear)
    {
        if (from.Count == 0)
        {
            return;
        }
        string sceneJson = from.Pop();
        to.Push(sceneJson);
        clear();
        SaveManager.LoadSceneData(sceneJson);
    }

    public static void ClearCatch()
    {
        undoStack.Clear();
        redoStack.Clear();
        count = 0;
    }

    public static void ClearCount()
    {
        count = 0;
    }

    public static bool IsEmpty()
    {
        return count == 0;
    }
}
