/*
 * Drives a single Kvaser CAN channel through CANlib: it finds a supported device, opens it at the
 * configured bit rate, writes 8-byte frames with extended IDs, and reads replies. OpenCanChannel
 * calls GetDeviceChannel, stores canHandle and sets CanBusOn. WriteData and ReadData use canHandle
 * directly, so OpenCanChannel must succeed before them. CloseCanChannel and UpdateCanBitRate act
 * only while CanBusOn is true. The public three-argument ReadData waits for frames with
 * CAN_RECEIVE_ID and reads again with a longer timeout while the reply matches one fixed byte
 * pattern.
 */
using System;
using System.Collections.Generic;
using Kvaser.CanLib;

namespace TorsaRo
{
    public class UDSonCan
    {
        ///
        /// CANデバイス名
        ///
        public static List<string> CAN_DEVICE_NAME = new List<string>() { "Kvaser Leaf Light v2", "Kvaser Leaf Light v3", "Kvaser Leaf v3" };

        private int canHandle;
        private int deviceChannel;
        private const int DATA_SIZE = 8;
        private const int TIME_OUT = 50;
        private const int MAX_TIME_OUT = 5000;
        private const int MAX_RETRY_COUNT = 4;
        /// <summary>
        /// The three-argument ReadData overloads skip frames with any other ID. The overload with
        /// an error counter accepts any ID.
        /// </summary>
        private const int CAN_RECEIVE_ID = 0x18DAF110;

        public bool CanBusOn { get; set; }

        public bool CanDeviceConnect { get; private set; }
        public UDSonCan()
        {
            CanBusOn = false;
        }

        /// 
        /// Kbaser CANデバイスから適切なチャンネルを取得
        /// 
        /// False: デバイスの接続失敗 / True:　成功
        public bool GetDeviceChannel()
        {
            Canlib.canStatus retStatus = Canlib.canStatus.canOK;
            int channelCount;
            object deviceName;
            object serial;

            Canlib.canUnloadLibrary();
            Canlib.canInitializeLibrary();

            retStatus = Canlib.canGetNumberOfChannels(out channelCount);
            if (CheckForError("canGetNumberOfChannels", retStatus))
            {
                CanDeviceConnect = false;
                return false;
            }

            // The first channel whose description is in CAN_DEVICE_NAME is chosen. Any failed API
            // call ends the search with false and marks the device as not connected.
            for (int index = 0; index < channelCount; index++)
            {
                retStatus = Canlib.canGetChannelData(index, Canlib.canCHANNELDATA_DEVDESCR_ASCII, out deviceName);
                if (CheckForError("canGetChannelData", retStatus))
                {
                    CanDeviceConnect = false;
                    return false;
                }

                retStatus = Canlib.canGetChannelData(index, Canlib.canCHANNELDATA_CHAN_NO_ON_CARD, out serial);
                if (CheckForError("canGetChannelData", retStatus))
                {
                    CanDeviceConnect = false;
                    return false;
                }

                if (CAN_DEVICE_NAME.Contains((string)deviceName))
                {
                    // canOpenChannel takes the global channel index, not the number on the card.
                    deviceChannel = index;
                    CanDeviceConnect = true;
                    return true;
                }
            }
            CanDeviceConnect = false;
            return false;
        }

        /// 
        /// エラーのチェック
        /// 
        /// API名　
        /// stat　やったAPIの戻り値
        /// False: エラーなし / True: エラーあり
        public bool CheckForError(string cmd, Canlib.canStatus stat)
        {
            // Returns true for any status other than canOK, so callers read true as failure.
            if (stat != Canlib.canStatus.canOK)
            {
                return true;
            }
            return false;
        }
        public enum CAN_ERROR
        {
            CAN_NO_ERROR = 0x00,
            CAN_NOT_FIND_CHANNEL = 0x01,
            CAN_NOT_OPEN_CHANNEL = 0x02,
            CAN_NOT_SET_CANBUS = 0x03,
        }

        /// 
        /// CANチャンネルを開く
        /// 
        /// CAN_ERROR
        public CAN_ERROR OpenCanChannel()
        {
            Canlib.canStatus stat = Canlib.canStatus.canERR_NOMSG;

            // If the bus is already on, the call does nothing and reports success without
            // reopening.
            if (!CanBusOn)
            {
                if (!GetDeviceChannel())
                {
                    return CAN_ERROR.CAN_NOT_FIND_CHANNEL;
                }

                // A negative handle means the open failed. canOPEN_ACCEPT_VIRTUAL also allows
                // virtual channels to be opened.
                canHandle = Canlib.canOpenChannel(deviceChannel, Canlib.canOPEN_ACCEPT_VIRTUAL);
                if (canHandle < 0)
                {
                    return CAN_ERROR.CAN_NOT_OPEN_CHANNEL;
                }

                stat = Canlib.canSetBusParams(canHandle, CommonFunc.canBitRate, 0, 0, 0, 0);
                if (CheckForError("canSetBusParams", stat))
                {
                    // A handle that opened but could not be configured or put on the bus is closed
                    // again, so CanBusOn stays false.
                    Canlib.canClose(canHandle);
                    return CAN_ERROR.CAN_NOT_SET_CANBUS;
                }

                stat = Canlib.canBusOn(canHandle);
                if (CheckForError("canBusOn", stat))
                {
                    Canlib.canClose(canHandle);
                    return CAN_ERROR.CAN_NOT_SET_CANBUS;
                }
                CanBusOn = true;
            }
            return CAN_ERROR.CAN_NO_ERROR;
        }

        /// 
        /// CANチャンネルを閉じる
        /// 
        public bool CloseCanChannel()
        {
            if (CanBusOn)
            {
                // The bus is taken off before the handle is closed. With the bus already off, the
                // call still returns true.
                Canlib.canBusOff(canHandle);
                Canlib.canClose(canHandle);
                CanBusOn = false;
            }
            return true;
        }

        public bool UpdateCanBitRate(int canBitRate)
        {
            if (CanBusOn)
            {
                // Cleared before any step that can fail, so every failure path leaves the handle
                // closed and CanBusOn false, and the next OpenCanChannel starts from the
                // beginning. With the bus off, the new rate is not applied here at all.
                CanBusOn = false;
                Canlib.canStatus stat = Canlib.canStatus.canERR_NOMSG;
                stat = Canlib.canBusOff(canHandle);
                if (CheckForError("canBusOff", stat))
                {
                    Canlib.canClose(canHandle);
                    return false;
                }

                stat = Canlib.canSetBusParams(canHandle, canBitRate, 0, 0, 0, 0);
                if (CheckForError("canSetBusParams", stat))
                {
                    Canlib.canClose(canHandle);
                    return false;
                }

                stat = Canlib.canBusOn(canHandle);
                if (CheckForError("canBusOn", stat))
                {
                    Canlib.canClose(canHandle);
                    return false;
                }
                CanBusOn = true;
            }
            return true;
        }

        /// 
        /// 指定したCAN-IDに指定したデータを書き込む
        /// 
        /// Can_ID
        /// writedata
        /// True: 成功 / False: 失敗
        public bool WriteData(int canId, byte[] data)
        {
            // Only the first DATA_SIZE bytes are sent, so longer arrays are truncated and shorter
            // ones are refused.
            if(data == null || data.Length < DATA_SIZE)
            {
                return false;
            }

            Canlib.canStatus stat = Canlib.canStatus.canERR_NOMSG;

            // canMSG_EXT sends canId as an extended 29-bit identifier.
            stat = Canlib.canWrite(canHandle, canId, data, DATA_SIZE, Canlib.canMSG_EXT);
            if (CheckForError("canWrite", stat))
            {
                return false;
            }
            
            return true;
        }
        public bool ReadData(ref int recCanId, ref byte[] data, ref Canlib.canStatus status)
        {
            try
            {
                long timeout = TIME_OUT;

                if (!ReadData(ref recCanId, ref data, ref status, timeout))
                {
                    return false;
                }

                // The first read waits TIME_OUT. While the reply has 0x7F at index 1 and 0x78 at
                // index 3, it reads again with MAX_TIME_OUT, up to MAX_RETRY_COUNT times. If the
                // last read still matches, that frame is returned with true.
                for (int errCnt = 0; errCnt < MAX_RETRY_COUNT; errCnt++)
                {
                    // SECURITY_ACCESS_ERROR_CODE ("7F 27 78")以外の場合抜ける
                    if (data[1] != 0x7F || data[3] != 0x78)
                    {
                        break;
                    }

                    timeout = MAX_TIME_OUT;

                    if (!ReadData(ref recCanId, ref data, ref status, timeout))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                // An array shorter than four bytes makes the index checks above throw, which is
                // caught here and reported as a failed read.
                return false;

            }
        }

        /// 
        /// CANデバイスからデータを受ける
        /// 
        /// CAN_ID
        /// CAN_data
        /// CttStatus
        /// timeout
        /// True: 成功 / False: 失敗
        private bool ReadData(ref int recCanId, ref byte[] data, ref Canlib.canStatus status, long timeout)
        {
            try
            {
                int dlc = 0;
                int flags = 0;
                long time = 0;
                DateTime canSendReadstrt;
                canSendReadstrt = System.DateTime.Now;
                do
                {
                    // read until TIME_OUT (timeout) for every 50 ms
                    status = Canlib.canReadWait(canHandle, out recCanId, data, out dlc, out flags, out time, timeout);
                    if (CheckForError("canReadWait", status))
                    {
                        return false;
                    }
                    if (recCanId == CAN_RECEIVE_ID)
                        break;
                    TimeSpan timeSpan = System.DateTime.Now - canSendReadstrt;
                    if (timeSpan.TotalMilliseconds >= timeout)
                        return false;
                }
                while (true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Reads one frame of any ID. errCount counts consecutive failures and is reset to zero by
        /// each successful read.
        /// </summary>
        public bool ReadData(ref int recCanId, ref byte[] data, ref int errCount, long timeout)
        {
            try
            {
                int dlc = 0;
                int flags = 0;
                long time = 0;
                Canlib.canStatus status = Canlib.canStatus.canOK;
                // read until TIME_OUT (timeout) for every 50 ms
                status = Canlib.canReadWait(canHandle, out recCanId, data, out dlc, out flags, out time, timeout);
                if (CheckForError("canReadWait", status))
                {
                    errCount++;
                    return false;
                }
                errCount = 0;
                return true;
            }
            catch (Exception)
            {
                errCount++;
                return false;
            }
        }
    }
}
