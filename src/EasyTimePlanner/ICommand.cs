namespace EasyTimePlanner
{
    /// <summary>
    /// A change that UndoManager can do, undo and redo.
    /// </summary>
    public interface ICommand
    {
        bool Do(bool isRedo);
        void Undo();
    }

    /// <summary>
    /// Tells a command handler whether it runs a first execution, a redo or an undo.
    /// </summary>
    public enum CommandType
    {
        Do,
        DoRedo,
        Undo
    }

    public delegate bool CommandEventHandler(object sender, CommandEventArgs e);
    public delegate bool NewCommandEventHandler(object sender, NewCommandEventArgs e);
    public delegate bool EditCommandEventHandler(object sender, EditCommandEventArgs e);
    public delegate bool CompleteCommandEventHandler(object sender, CompleteCommandEventArgs e);
    public delegate bool MoveCommandEventHandler(object sender, MoveCommandEventArgs e);
}
