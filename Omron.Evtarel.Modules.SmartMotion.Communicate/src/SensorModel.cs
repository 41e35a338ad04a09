/*
 * Holds the communication objects for one sensor: the constructor creates a CommId and a
 * Communication built on it, and disposal releases that Communication once.
 */
using System;
namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    internal class SensorModel : IDisposable
    {
        private const string MODEL_SM = "FQ-MS";
        private const string MODEL_FQ = "FQ-S";
        private const string MODEL_FQ2 = "FQ2-S";
        internal CommId commId;
        internal Communication comm;
        private bool disposed;
        /// <summary>
        /// The model must not be null, since StartsWith is called on it; the prefix test ignores
        /// case, so "fq2-s10" takes the first branch.
        /// </summary>
        internal SensorModel(string model)
        {
            commId = new CommId();

            // FQ2-S and subsequent products.
            if (model.StartsWith(MODEL_FQ2, StringComparison.OrdinalIgnoreCase))
            {
                comm = new Communication(commId);
            }
            
            // FQ-S and SM in the first year.
            else
            {
                comm = new Communication(commId);
            }
        }

        #region IDisposable implementation

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes any later Dispose call a no-op.
            if (!disposed)
            {
                if (disposing)
                {
                    comm.Dispose();
                }

                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~SensorModel()
        {
            // Passing false skips comm, which may already be finalized.
            Dispose(false);
        }

        #endregion
    }
}
