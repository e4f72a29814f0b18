using System.Collections.Generic;

namespace RFClassGraphExt
{
    /// <summary>
    /// Holds a call stack of function IDs for one traced thread.
    /// </summary>
    class Thread
    {
        public Thread()
        {
            functions = new List<uint>();
        }

        public void Enter(uint functionID)
        {
            functions.Add(functionID);
        }

        public void Leave(uint functionID)
        {
            // Pops the top entry whatever ID is passed, which relies on enter and leave events
            // arriving in nested order. A leave for a call entered before a functions reset finds
            // the stack empty and is ignored.
            if (functions.Count > 0)
            {
                functions.RemoveAt(functions.Count - 1);
            }
        }

        public uint? GetCurrentFunction()
        {
            return functions.Count > 0 ? functions[functions.Count - 1] : new uint?();
        }

        #region private

        private List<uint> functions;

        #endregion
    }
}
