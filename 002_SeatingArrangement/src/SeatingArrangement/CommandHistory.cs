/*
 * Keeps the floor plan's changes reversible. A caller applies a change itself and then passes the
 * Command to Add. Undo and Redo then move it between the two stacks, calling its Undo or Do, and
 * every change to the stacks raises Changed with whether each stack is empty. CommandList groups
 * commands so that one Undo or Redo covers them all. FloorPlanObjectsCommand adds or removes floor
 * objects through FloorPlan.Execute, keeping the guests of removed tables so that they can be
 * seated again.
 */
using System;
using System.Collections.Generic;

namespace SeatingArrangement
{
    /// <summary>
    /// Undo and redo stacks of the floor plan. Add records a command that has already been
    /// applied; a new command clears the redo stack.
    /// </summary>
    public class CommandHistory
    {
        private Stack<Command> undoStack = new Stack<Command>();
        private Stack<Command> redoStack = new Stack<Command>();

        public event CommandHistoryChangedHandler Changed;

        public void Add(Command command)
        {
            undoStack.Push(command);
            // After Add, Redo does nothing until something is undone again.
            redoStack.Clear();
            OnChanged();
        }

        public void Undo()
        {
            // On an empty stack, Undo and Redo return without raising Changed.
            if (undoStack.Count == 0)
                return;
            Command command = undoStack.Pop();
            command.Undo();
            // Each call moves one entry, so a CommandList pushed as one entry is undone and redone
            // as a whole.
            redoStack.Push(command);
            OnChanged();
        }

        public void Redo()
        {
            if (redoStack.Count == 0)
                return;
            Command command = redoStack.Pop();
            command.Do();
            undoStack.Push(command);
            OnChanged();
        }

        public bool IsUndoEmpty
        {
            get { return undoStack.Count == 0; }
        }

        public bool IsRedoEmpty
        {
            get { return redoStack.Count == 0; }
        }

        /// <summary>
        /// Listeners get both flags at once; for example, after one Add and then one Undo, the undo
        /// stack is empty and the redo stack is not.
        /// </summary>
        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, new CommandHistoryChangedEventArgs(IsUndoEmpty, IsRedoEmpty));
        }
    }

    /// <summary>
    /// Several commands undone and redone as one step; Undo runs them in reverse order.
    /// </summary>
    public class CommandList : Command
    {
        private List<Command> commands = new List<Command>();

        public void Add(Command command)
        {
            commands.Add(command);
        }

        public int Count
        {
            get { return commands.Count; }
        }

        public override void Do()
        {
            foreach (Command command in commands)
                command.Do();
        }

        public override void Undo()
        {
            // For parts A, B, C this runs C, B, A, so each part is undone against the state its
            // own Do left.
            for (int i = commands.Count - 1; i >= 0; i--)
                commands[i].Undo();
        }
    }

    /// <summary>
    /// Adds floor objects to the plan or removes them; Undo does the opposite. Removing a table
    /// unseats its guests, and undoing the removal seats those still unseated there again.
    /// </summary>
    public class FloorPlanObjectsCommand : Command
    {
        private FloorPlan floorPlan;
        private bool isAdd;
        private FloorObject[] floorObjects;
        /// <summary>
        /// Guests taken off each removed table. It is filled on removal and emptied when the
        /// objects are added back.
        /// </summary>
        private Dictionary<SeaterFloorObject, List<GuestInfo>> seatedGuests = new Dictionary<SeaterFloorObject, List<GuestInfo>>();

        public FloorPlanObjectsCommand(FloorPlan floorPlan, CommandType type, FloorObject[] floorObjects)
        {
            this.floorPlan = floorPlan;
            // Any type other than FloorPlanAddObject makes this a removal command.
            this.isAdd = type == CommandType.FloorPlanAddObject;
            this.floorObjects = floorObjects;
        }

        public override void Do()
        {
            apply(isAdd);
        }

        public override void Undo()
        {
            apply(!isAdd);
        }

        private void apply(bool add)
        {
            if (add)
            {
                // The objects go back onto the plan before guests are seated at them again.
                floorPlan.Execute(CommandType.FloorPlanAddObject, floorObjects);
                foreach (KeyValuePair<SeaterFloorObject, List<GuestInfo>> pair in seatedGuests)
                {
                    foreach (GuestInfo gi in pair.Value)
                        if (gi.SeatedAtTable == 0)
                            pair.Key.SeatGuest(gi);
                }
                // Clearing keeps a later add from seating the same guests a second time.
                seatedGuests.Clear();
            }
            else
            {
                foreach (FloorObject fo in floorObjects)
                {
                    SeaterFloorObject table = fo as SeaterFloorObject;
                    // Only tables with seated guests are recorded; other floor objects are just
                    // removed.
                    if (table != null && table.NumSeated > 0)
                    {
                        // The list is copied before UnseatAllGuests, so it keeps who sat at the
                        // table before it was emptied.
                        seatedGuests[table] = new List<GuestInfo>(table.SeatedGuests);
                        table.UnseatAllGuests();
                    }
                }
                // Guests are unseated before the objects leave the plan.
                floorPlan.Execute(CommandType.FloorPlanRemoveObject, floorObjects);
            }
        }
    }
}
