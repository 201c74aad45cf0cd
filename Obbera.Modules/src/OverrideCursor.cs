/*
 * Changes the mouse override cursor while an instance is alive and is meant for a using block.
 * Nested instances share one static stack, so disposing one restores the next-outer cursor, or
 * clears the override when none remain.
 */
using System;
using System.Windows.Input;
using System.Collections.Generic;

namespace Obbera.Modules
{
    public class OverrideCursor : IDisposable
    {
        static Stack<Cursor> sCursors = new Stack<Cursor>();

        public OverrideCursor(Cursor changeToCursor)
        {
            sCursors.Push( changeToCursor );
            if (Mouse.OverrideCursor != changeToCursor)
            {
                Mouse.OverrideCursor = changeToCursor;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Pops the top entry whichever instance is disposed, so instances must be disposed in
            // reverse order of creation.
            sCursors.Pop();
            Cursor cursor = sCursors.Count > 0 ? sCursors.Peek() : null;
            if (cursor != Mouse.OverrideCursor)
            {
                Mouse.OverrideCursor = cursor;
            }
        }

        #endregion
    }
}
