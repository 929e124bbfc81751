/*
 * Implements undoable commands. A ConcreteCommand keeps a target, a command type, a new state and
 * an old state. Do and Undo both call the target's Execute with the same type, passing the new
 * state or the old state. When no old state is given, the constructor derives it: for a
 * FloorObject it reads the current Location or Size, and for a SelectedFloorObjects move given as
 * a Size offset it uses the negated offset.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SeatingArrangement
{
    public abstract class Command
    {
        public bool Done = false;
        public abstract void Do();
        public abstract void Undo();
    }
    
    public class ConcreteCommand : Command
    {
        private ICommand obj;
        private CommandType type;
        private object newState;
        private object oldState;

        public ConcreteCommand( ICommand obj, CommandType type, object newState, object oldState ) {
            this.obj = obj;
            this.type = type;
            this.newState = newState;
            this.oldState = oldState;
            // The old state must be captured here, before Do changes the target, because it is
            // read from the target's current Location or Size.
            if ( oldState == null )
                calcOldState();
        }

        public ConcreteCommand( ICommand obj, CommandType type, object newState ): this( obj, type, newState, null ) {
        }

        public CommandType Type {
            get { return type; }
        }

        public object NewValue {
            get { return newState; }
        }

        public object OldValue {
            get { return oldState; }
        }

        public override void Do() {
            obj.Execute( type, newState );
        }

        public override void Undo() {
            obj.Execute( type, oldState );
        }

        private void calcOldState() {

            // Subclasses such as SeaterFloorObject get their old state here too.
            if ( obj is FloorObject ) {
                FloorObject fo = ( FloorObject ) obj;

                // For any other command type, oldState stays null, so Undo passes null to Execute.
                switch ( type ) {
                    case CommandType.FloorObjectLocation:
                        oldState = fo.Location;
                        break;
                    case CommandType.FloorObjectSize:
                        oldState = fo.Size;
                        break;
                }
            } else if ( obj.GetType() == typeof( SelectedFloorObjects ) ) {
                switch ( type ) {
                    case CommandType.FloorObjectLocation:
                        // A group move is stored as a relative offset, so undoing it means
                        // applying the opposite offset: a newState of (5, -3) gives an oldState of
                        // (-5, 3).
                        Size diff = ( Size ) newState;
                        oldState = new Size( -diff.Width, -diff.Height );
                        break;
                }
            }
        }
    }
}
