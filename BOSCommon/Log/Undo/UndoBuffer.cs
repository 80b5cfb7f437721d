namespace BOSCommon.Log.Undo;

/// <summary>A recorded step (a change, a move in the tree) that the undo buffer hands back on undo and redo.</summary>
public interface IAction
{
}

/// <summary>
/// The steps done so far and the steps undone since: Undo hands back the last done step, Redo the last undone one;
/// doing a new step drops the undone ones.
/// </summary>
public class UndoBuffer
{
    readonly Stack<IAction> mDone = new();
    readonly Stack<IAction> mUndone = new();

    public bool CanUndo => mDone.Count > 0;

    public bool CanRedo => mUndone.Count > 0;

    public void Do(IAction action)
    {
        mDone.Push(action);
        mUndone.Clear();
    }

    public IAction Undo()
    {
        if (!CanUndo)
            return null;
        var action = mDone.Pop();
        mUndone.Push(action);
        return action;
    }

    public IAction Redo()
    {
        if (!CanRedo)
            return null;
        var action = mUndone.Pop();
        mDone.Push(action);
        return action;
    }
}
