/*
 * Base for disposable objects: Dispose runs the overridable Dispose(bool) at most once, guarded by
 * an atomic flag, and suppresses finalization when it returns true; otherwise the finalizer later
 * calls Dispose(false).
 */
using System;
using System.Threading;

namespace SELBERO.Language.Classes.General
{
    public abstract class clsBaseClass:IDisposable
    {

        private int m_Disposed = 0;

        #region Constructor
        public clsBaseClass()
        {

        }
        #endregion

        ~clsBaseClass()
        {
            DoDispose(false);
        }

        #region IDisposable

        public void Dispose()
        {
            // Exchange sets the flag and returns its old value, so repeated or concurrent calls
            // dispose only once.
            if (Interlocked.Exchange(ref m_Disposed, 1) == 0)
            {
                if (DoDispose(true))
                {
                    GC.SuppressFinalize(this);
                }
            }
        }

        protected virtual bool Dispose(bool disposing)
        {
            return true;
        }

        #endregion

        internal bool IsDisposed
        {
            get { return m_Disposed != 0; }
        }

        private bool DoDispose(bool disposing)
        {
            return Dispose(disposing);
        }
    }
}
