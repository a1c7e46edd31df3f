using System.Collections.Generic;


namespace IxlaVel.Gaming.Engine

{
    /// <summary>
    /// Class for maintaining a list of Undo and Redo Task
    /// </summary>
	public class UndoRedo     {
        /// <summary>
         /// for checking if Undo clicked for chcek the state
        /// </summary>
        public bool IsUndo = false;

        /// <summary>
        /// Both lists keep the newest item at index 0, so each behaves as a stack.
        /// </summary>
        private List<object> undoList = new List<object>();
        private List<object> redoList = new List<object>();

        /// <summary>
        /// Add data to Undo list
        /// </summary>
        /// <param name="itemUndo">data to be saved in list</param>
        public void AddToUndo(object itemUndo)
        {
            undoList.Insert(0, itemUndo);
        }

        /// <summary>
        /// Add Data to the redo list
        /// </summary>
        /// <param name="itemRedo">data to be saved in list</param>
        private void AddToRedo(object itemRedo)
        {
            redoList.Insert(0, itemRedo);
        }


        /// <summary>
        /// Method for undoing last tasks
        /// </summary>
        /// <returns>the tast that need to undo</returns>
        public object Undo()
        {
            
            // An empty history returns null rather than throwing, so callers must check for null.
            if (undoList.Count==0)
            {
                return null;
            }

            object lastItem;
            lastItem = undoList[0];
            // The undone item moves onto the redo list so that a later Redo can return it.
            AddToRedo(lastItem);
            undoList.RemoveAt(0);
           

            return lastItem;
        }

        /// <summary>
        /// Methos for Redoing last Task
        /// </summary>
        /// <returns>the task that need to redo</returns>
        public object Redo()
        {            
            // An empty redo history also returns null.
            if (redoList.Count==0)
            {
                return null;
            }

            object lastItem;
            lastItem = redoList[0];
            // The redone item goes back onto the undo list so that it can be undone again.
            AddToUndo(lastItem);
            redoList.RemoveAt(0);

            return lastItem;
        }
	}
}
