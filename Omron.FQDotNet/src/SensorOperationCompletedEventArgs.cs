/*
 * Event arguments for finished asynchronous sensor operations: a base class carrying an integer
 * result, a subclass adding a sensor list and a four-byte address, and a matching handler
 * delegate. Every result getter first calls RaiseExceptionIfNecessary, so reading a result
 * rethrows the stored error, or throws if the operation was cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Omron.Evtarel.Modules.SmartMotion.Communicate;

namespace Omron.FQDotNet
{
    public class SensorOperationCompletedEventArgs : AsyncCompletedEventArgs
    {
        private int returnValue;
        public int ReturnValue
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return this.returnValue;
            }
        }

        public SensorOperationCompletedEventArgs(int returnValue, Exception e, bool canceled, object state)
            : base(e, canceled, state)
        {
            this.returnValue = returnValue;
        }
    }

    public class SearchSensorCompletedEventArgs : SensorOperationCompletedEventArgs
    {
        public List<SensorInfo> SensorsInfo
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return this.sensorsInfo;
            }
        }

        public byte[] MyIp
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return this.myIp;
            }
        }

        private List<SensorInfo> sensorsInfo;
        private byte[] myIp = new byte[4];

        public SearchSensorCompletedEventArgs(List<SensorInfo> sensorsInfo, byte[] myIp, int returnValue, Exception e, bool canceled, object state)
            : base(returnValue, e, canceled, state)
        {
            // The list is kept by reference, unlike the address bytes below.
            this.sensorsInfo = sensorsInfo;
            // Copies into this instance's own four-byte array, so later changes to the caller's
            // array don't show here; a source longer than four bytes makes Array.Copy throw.
            System.Array.Copy(myIp, this.myIp, myIp.Length);
        }
    }
}

namespace Omron.FQDotNet
{
    public delegate void SensorOperationCompletedEventHandler(object sender, SensorOperationCompletedEventArgs e);
}
