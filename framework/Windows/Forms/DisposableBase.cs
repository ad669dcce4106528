using System;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Base for classes that own resources: Dispose runs the managed and unmanaged clean-up once.
    /// </summary>
    [Serializable]
    public abstract class DisposableBase : IDisposable
    {
        [NonSerialized]
        private bool disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;
            disposed = true;
            if (disposing)
                DisposeManagedResources();
            DisposeUnmanagedResources();
        }

        protected abstract void DisposeManagedResources();

        protected abstract void DisposeUnmanagedResources();
    }
}
