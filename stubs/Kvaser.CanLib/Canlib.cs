// Stand-in for the CAN adapter library Kvaser.CanLib (CANlib): only the members the tool calls.
// It presents one adapter channel; on its bus sits the stand-in ECU (Ecu.cs). Frames the tool
// writes go to the ECU and to the other channels on bus; the ECU's frames go to every channel on bus.
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Kvaser.CanLib
{
    /// <summary>
    /// Simulates one CAN channel in memory, with every call serialized on one lock.
    /// canInitializeLibrary creates the ECU, and canOpenChannel hands out list indexes as handles.
    /// canWrite queues a copy of the frame for each other on-bus handle at the same bit rate, and
    /// passes extended frames sent at the ECU's rate to the ECU. canReadWait blocks on the lock's
    /// monitor until a frame is queued or the timeout ends.
    /// </summary>
    public static class Canlib
    {
        public enum canStatus
        {
            canOK = 0,
            canERR_PARAM = -1,
            canERR_NOMSG = -2,
            canERR_NOTFOUND = -3,
            canERR_NOTINITIALIZED = -8,
            canERR_INVHANDLE = -10,
        }

        public const int canBITRATE_1M = -1;
        public const int canBITRATE_500K = -2;
        public const int canCHANNELDATA_CHAN_NO_ON_CARD = 1;
        public const int canCHANNELDATA_DEVDESCR_ASCII = 2;
        public const int canOPEN_ACCEPT_VIRTUAL = 0x20;
        public const int canMSG_EXT = 0x04;

        private const string DEVICE_NAME = "Kvaser Leaf Light v2";

        private class Handle
        {
            public bool BusOn;
            public int BitRate;
            public Queue<KeyValuePair<int, byte[]>> Rx = new Queue<KeyValuePair<int, byte[]>>();
        }

        private static readonly object s_Lock = new object();
        private static readonly List<Handle> s_Handles = new List<Handle>();
        private static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        private static bool s_Initialized;
        private static Ecu s_Ecu;

        public static void canInitializeLibrary()
        {
            lock (s_Lock)
            {
                s_Initialized = true;
                if (s_Ecu == null)
                {
                    s_Ecu = new Ecu(Deliver);
                }
            }
        }

        public static canStatus canUnloadLibrary()
        {
            lock (s_Lock)
            {
                s_Initialized = false;
            }
            return canStatus.canOK;
        }

        public static canStatus canGetNumberOfChannels(out int channelCount)
        {
            channelCount = s_Initialized ? 1 : 0;
            return s_Initialized ? canStatus.canOK : canStatus.canERR_NOTINITIALIZED;
        }

        public static canStatus canGetChannelData(int channel, int item, out object buffer)
        {
            buffer = null;
            if (!s_Initialized)
            {
                return canStatus.canERR_NOTINITIALIZED;
            }
            if (channel != 0)
            {
                return canStatus.canERR_NOTFOUND;
            }
            if (item == canCHANNELDATA_DEVDESCR_ASCII)
            {
                buffer = DEVICE_NAME;
            }
            else if (item == canCHANNELDATA_CHAN_NO_ON_CARD)
            {
                buffer = (uint)channel;
            }
            else
            {
                return canStatus.canERR_PARAM;
            }
            return canStatus.canOK;
        }

        /// <summary>
        /// Returns a handle, or a negative canStatus on error.
        /// </summary>
        public static int canOpenChannel(int channel, int flags)
        {
            // The flags argument is ignored here, unlike in CANlib, where it selects open options
            // such as exclusive access.
            lock (s_Lock)
            {
                if (!s_Initialized)
                {
                    return (int)canStatus.canERR_NOTINITIALIZED;
                }
                if (channel != 0)
                {
                    return (int)canStatus.canERR_NOTFOUND;
                }
                s_Handles.Add(new Handle());
                return s_Handles.Count - 1;
            }
        }

        /// <summary>
        /// Only the predefined bit rates are taken; the timing arguments are then ignored.
        /// </summary>
        public static canStatus canSetBusParams(int handle, int freq, int tseg1, int tseg2, int sjw, int noSamp)
        {
            lock (s_Lock)
            {
                Handle h = Get(handle);
                if (h == null)
                {
                    return canStatus.canERR_INVHANDLE;
                }
                if (freq != canBITRATE_1M && freq != canBITRATE_500K)
                {
                    return canStatus.canERR_PARAM;
                }
                h.BitRate = freq;
                return canStatus.canOK;
            }
        }

        /// <summary>
        /// Going on bus starts a job: the ECU is switched on (ignition on) if it was off.
        /// </summary>
        public static canStatus canBusOn(int handle)
        {
            lock (s_Lock)
            {
                Handle h = Get(handle);
                if (h == null || h.BitRate == 0)
                {
                    return canStatus.canERR_INVHANDLE;
                }
                h.BusOn = true;
                s_Ecu.PowerOn();
                return canStatus.canOK;
            }
        }

        public static canStatus canBusOff(int handle)
        {
            lock (s_Lock)
            {
                Handle h = Get(handle);
                if (h == null)
                {
                    return canStatus.canERR_INVHANDLE;
                }
                h.BusOn = false;
                h.Rx.Clear();
                return canStatus.canOK;
            }
        }

        public static canStatus canClose(int handle)
        {
            lock (s_Lock)
            {
                if (Get(handle) == null)
                {
                    return canStatus.canERR_INVHANDLE;
                }
                s_Handles[handle] = null;
                return canStatus.canOK;
            }
        }

        public static canStatus canWrite(int handle, int id, byte[] msg, int dlc, int flags)
        {
            lock (s_Lock)
            {
                Handle h = Get(handle);
                if (h == null || !h.BusOn)
                {
                    return canStatus.canERR_INVHANDLE;
                }
                if (msg == null || dlc < 0 || dlc > 8 || msg.Length < dlc)
                {
                    return canStatus.canERR_PARAM;
                }
                byte[] data = new byte[dlc];
                System.Array.Copy(msg, data, dlc);
                foreach (Handle other in s_Handles)
                {
                    if (other != null && other != h && other.BusOn && other.BitRate == h.BitRate)
                    {
                        other.Rx.Enqueue(new KeyValuePair<int, byte[]>(id, data));
                    }
                }
                Monitor.PulseAll(s_Lock);
                if ((flags & canMSG_EXT) != 0 && h.BitRate == Ecu.BIT_RATE)
                {
                    s_Ecu.Receive(id, data);
                }
                return canStatus.canOK;
            }
        }

        /// <summary>
        /// Waits up to timeout ms for a frame; canERR_NOMSG when none came.
        /// </summary>
        public static canStatus canReadWait(int handle, out int id, byte[] msg, out int dlc, out int flag, out long time, long timeout)
        {
            id = 0;
            dlc = 0;
            flag = 0;
            time = 0;
            lock (s_Lock)
            {
                long end = s_Clock.ElapsedMilliseconds + timeout;
                Handle h = Get(handle);
                if (h == null || !h.BusOn)
                {
                    return canStatus.canERR_INVHANDLE;
                }
                while (h.Rx.Count == 0)
                {
                    long rest = end - s_Clock.ElapsedMilliseconds;
                    if (rest <= 0 || !h.BusOn)
                    {
                        return canStatus.canERR_NOMSG;
                    }
                    Monitor.Wait(s_Lock, (int)rest);
                }
                KeyValuePair<int, byte[]> frame = h.Rx.Dequeue();
                id = frame.Key;
                dlc = frame.Value.Length;
                System.Array.Copy(frame.Value, msg, dlc);
                // Every frame reads back as canMSG_EXT here, even one written as a standard frame;
                // CANlib reports the flags the frame actually carried.
                flag = canMSG_EXT;
                time = s_Clock.ElapsedMilliseconds;
                return canStatus.canOK;
            }
        }

        /// <summary>
        /// Puts a frame from the ECU on the bus; called with s_Lock held.
        /// </summary>
        private static void Deliver(int id, byte[] data)
        {
            foreach (Handle h in s_Handles)
            {
                if (h != null && h.BusOn && h.BitRate == Ecu.BIT_RATE)
                {
                    h.Rx.Enqueue(new KeyValuePair<int, byte[]>(id, data));
                }
            }
            Monitor.PulseAll(s_Lock);
        }

        private static Handle Get(int handle)
        {
            return (handle >= 0 && handle < s_Handles.Count) ? s_Handles[handle] : null;
        }
    }
}
