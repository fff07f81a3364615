using System;

namespace TorsaRo
{
    /// <summary>
    /// ISO15765 통신 프레임 및 프로토콜 
    /// UDS(Unified Diagnostic Service) on CAN으로 이루어져있으며,
    /// 차량 진단 시 CAN 통신을 기반으로 데이터 전송
    /// </summary>
    public class CommunicationUDSonCanBuf
    {
        /// <summary>
        /// The enum values 0 to 3 are the PCI high nibble, so MakeByte1Data shifts the value
        /// directly and AnalyzeData's case labels line up with them.
        /// </summary>
        public enum FRAME_TYPE {SF = 0, FF, CF, FC, NONE};

        public const int CAN_DATA_LENGTH = 8;           // canData 길이
        public const int SID_ADD_DID_LENGTH = 3;        // SID 및 DID 길이
        public ushort msgLen;                           // 전송 프레임 (SF, FF, CF, FC 포함) 전체 길이
        public byte sid;                                // SID
        public ushort did;                              // DID - ex) 0xAABB
                                                        // CanDataBuffer 통신 데이터 처리
        public byte[] canData;                          // ECU와 통신하는 CAN 데이터

        public byte sn;                                 // FF -> 0, CF -> 1 ~ 15
        public byte fs;
        public byte bs;                                 // 최대 프레임 크기 (0 : 제한 없음)
        /// <summary>
        /// This default STmin of 3 stays in place until a received FC frame overwrites it in
        /// AnalyzeData.
        /// </summary>
        public byte sTmin = 0x03;                       // flow control : 수신 데이터 처리 최소 시간 (3)
        public int cfInBlock;                           // 현재 블록에서 송신한 CF 수
        // 실질 데이터 길이 (고차 데이터를 조각내어 전송)
        private const int MAX_DATA_LENGTH = 1024;       // 수신할 수 있는 최대 데이터 길이 (수정 필요X)
        public byte[] funcData;                         // 수신 데이터
        public int funcDataOffset;                      // 수신 데이터 인덱스

        public byte fc;                         // flow control
                                                // 음수 응답 메세지
        public bool bIsNResponse = false;
        public byte NRC;

        public int dataLength;                          // 추가

        public FRAME_TYPE frameType = FRAME_TYPE.NONE; // 프레임 종류

        public CommunicationUDSonCanBuf()
        {
            // The reassembly buffer is fixed at 1024 bytes. Writing past it throws, and
            // AnalyzeData's catch turns that into a false return.
            funcData = new byte[MAX_DATA_LENGTH];
            canData = new byte[CAN_DATA_LENGTH];
        }

        public bool DataInit()                          // 데이터 초기화
        {
            // bIsNResponse is only ever set to true in AnalyzeData, so it stays set across later
            // frames until this is called.
            bIsNResponse = false;
            return true;
        }

        /// <summary>
        /// 수신된 canData를 분해하여 프레임을 나누는 기능
        ///
        /// SF 단일 프레임 (최대 8바이트)
        /// 첫 바이트는 PCI(프로토콜 제어 정보)로 구성
        /// - PCI 바이트인 0x0?는 SF를 나타내고, ?는 funcData의 데이터 길이를 나타냄
        /// - 두 번째 바이트 0x62 (긍정적 응답 - 읽기 작업)
        /// - 세 번째 바이트 ~ 네 번째 바이트: DID
        ///
        /// FF (First Frame, 긴 데이터를 전송할 첫 프레임)
        /// - PCI 바이트가 0x1??? 형태 
        /// - ???는 12비트 길이 지정 (funcData 길이) - 0x0FF
        /// - 두 번째 바이트 ~ 네 번째 바이트: SID 및 DID
        /// - 이후 바이트 중 funcData만 추출
        ///
        /// CF (Consecutive Frame, FF 이후 추가 데이터를 전송하는 연속 프레임)
        /// - PCI 바이트가 0x2*로 시작 (*: 프레임 순서 - 2, 3 …)
        /// - canData의 모든 바이트를 추가로 추출
        ///
        /// FC (Flow Control, 수신 장치에서 데이터 흐름 제어를 위한 메시지)
        /// - PCI 바이트가 0x3?로 시작 (*: 흐름 제어 상태)
        /// - 흐름 제어 프레임에서는 funcData를 추출하지 않음
        /// 
        /// </summary>
        /// <returns></returns>
        public bool AnalyzeData()                       // 데이터 분석
        {
            try
            {
                if (canData == null)
                    return false;

                byte pciType = (byte)(canData[0] >> 4);  // (상위 4비트만 확인) PCI에 따라서 프레임 종류 구분하여 처리
                switch (pciType)
                {
                    // SF
                    case 0x00:
                        // buffer 초기화
                        ClearFuncData();
                        frameType = FRAME_TYPE.SF;  // 클래스에 사용하고 있는 프레임이 SF
                        // The SF length counts SID, DID and data. For example 0x05 gives msgLen 5,
                        // which is 3 header bytes plus 2 data bytes.
                        msgLen = (ushort)(canData[0] & 0x0F);   // PCI (상위 4비트 - 프레임 종류, 하위 4비트 - funcData 길이)
                        if (msgLen < 3)             // msgLen -> 최소 3바이트 이상
                            return false;
                        // A negative response is 7F, SID, NRC. It returns before any data is
                        // copied, so funcData stays cleared.
                        if (canData[1] == 0x7F)     // 음수 응답 확인
                        {
                            bIsNResponse = true;
                            sid = canData[2];
                            NRC = canData[3];
                            return true;
                        }
                        else                        // 긍정적 응답의 경우
                        {
                            sid = canData[1];
                            did = ByteToUint16(canData[2], canData[3]);
                            // This copies msgLen - 3 bytes starting at index 4. For example msgLen
                            // 7 copies canData[4..7]. A length above 7 reads past the 8-byte frame
                            // and ends in the catch.
                            for (int i = 0; i < msgLen - SID_ADD_DID_LENGTH; i++) // 나머지 부분은 funcData
                                funcData[funcDataOffset++] = canData[i + 4];
                        }
                        break;

                    // FF
                    case 0x01:
                        ClearFuncData();        // buffer 초기화
                        frameType = FRAME_TYPE.FF;
                        // The 12-bit length is the low nibble of byte 0 plus byte 1. For example
                        // 0x10 0x14 gives 20, and this also counts SID and DID.
                        msgLen = ByteToUint16((byte)(canData[0] & 0x0F), canData[1]);
                        sid = canData[2];
                        did = ByteToUint16(canData[3], canData[4]);

                        // 나머지 부분 funcData
                        for (int i = 5; i < 8; i++)
                        {
                            funcData[funcDataOffset++] = canData[i];
                        }
                        break;
                    // CF  
                    case 0x02:
                        frameType = FRAME_TYPE.CF;
                        // The sequence number is recorded but not checked. Data is appended at the
                        // offset left by the FF or by the previous CF.
                        sn = (byte)(canData[0] & 0x0F); // 식별
                                                        // 모든 CF funcData로 추출
                        for (int i = 1; i < 8; i++)
                        {
                            funcData[funcDataOffset++] = canData[i];
                        }
                        break;
                    // FC
                    case 0x03:
                        // FC frames leave funcData and its offset untouched, so reassembly can
                        // continue across them.
                        frameType = FRAME_TYPE.FC;
                        fs = (byte)(canData[0] & 0x0F);
                        bs = canData[1];
                        sTmin = canData[2];
                        break;
                    default:
                        // 에러
                        return false;
                }
            }
            catch
            {
                // An index out of range, whether from a short canData or a full funcData, is
                // reported as false rather than thrown.
                return false;
            }
            return true;

        }
        /// <summary>
        /// 2바이트를 unit16으로 변환
        /// </summary>
        /// <param name="bh"></param>
        /// <param name="bl"></param>
        /// <returns></returns>
        private ushort ByteToUint16(byte bh, byte bl)
        {
            return (ushort)(bh << 8 | bl);
        }
        /// <summary>
        /// UInt16를 2바이트로 변환
        /// ex) 0x0A0F -> 0x0A,0x0F
        /// </summary>
        /// <param name="data"></param>
        /// <param name="bh"></param>
        /// <param name="bl"></param>
        private void Uint16ToByte(ushort data, ref byte bh, ref byte bl)
        {
            bh = (byte)(data >> 8); // 상위 1바이트
            bl = (byte)(data & 0xFF); // 하위 1바이트
        }
        public void ClearCanData()
        {
            Array.Clear(canData, 0, canData.Length);
        }
        public void ClearFuncData()
        {
            funcDataOffset = 0;
            Array.Clear(funcData, 0, funcData.Length);
        }

        /// <summary>
        /// CAN을 통해 ECU로 보낼 데이터를 변환
        /// 송신할 데이터를 canData[]에 담아 전송
        /// </summary>
        /// <returns></returns>
        public bool CombineData()                       // 송신할 데이터 변환
        {
            try
            {
                Array.Clear(canData, 0, CAN_DATA_LENGTH);
                byte bh = 0x00;
                byte bl = 0x00;
                switch (frameType)
                {
                    case CommunicationUDSonCanBuf.FRAME_TYPE.SF:
                        // canData[0]의 PCI: 프레임 종류 및 길이
                        canData[0] = MakeByte1Data(frameType, msgLen);
                        // canData[1]: SID
                        canData[1] = sid;
                        // canData[2~3]: did 상위 1byte, 하위 1byte
                        Uint16ToByte(did, ref bh, ref bl);
                        canData[2] = bh;
                        canData[3] = bl;
                        // The SF built here carries only SID and DID, and bytes 4 to 7 are padded
                        // with 0x55. msgLen is still taken from the field as it stands.
                        for (int i = SID_ADD_DID_LENGTH + 1; i < CAN_DATA_LENGTH; i++)
                            canData[i] = 0x55;
                        break;
                    // 긴 메시지의 첫 번째 프레임
                    case CommunicationUDSonCanBuf.FRAME_TYPE.FF:
                        sn = 0;
                        // Only the low nibble of msgLen >> 8 is kept. For example msgLen 0x123
                        // gives bytes 0x11 and 0x23.
                        canData[0] = MakeByte1Data(frameType, msgLen >> 8);
                        canData[1] = (byte)(msgLen & 0xFF);
                        canData[2] = sid;
                        Uint16ToByte(did, ref bh, ref bl);
                        canData[3] = bh;
                        canData[4] = bl;
                        // The FF always sends funcData[0..2] and leaves the offset at 3, so the
                        // first CF continues from there with sn 1.
                        funcDataOffset = 0;
                        for (int i = 5; i < CAN_DATA_LENGTH; i++)
                            canData[i] = funcData[funcDataOffset++];
                        sn++;
                        break;
                    // 긴 메시지의 연속적 프레임
                    case CommunicationUDSonCanBuf.FRAME_TYPE.CF:
                        // When bs is nonzero, sending stops with false once the frames of the
                        // current block reach the block size; the caller starts the next block
                        // on each received FC.
                        if ((bs > 0) && (cfInBlock >= bs))
                            return false;
                        // msgLen includes SID and DID, so the payload length is msgLen - 3. A
                        // false return here means everything has been sent.
                        if (funcDataOffset >= msgLen - SID_ADD_DID_LENGTH)
                            return false;
                        // Only the low 4 bits of sn go into the PCI. The byte keeps counting, so
                        // sn 16 is sent as 0x20.
                        canData[0] = MakeByte1Data(frameType, sn);
                        for (int i = 1; i < CAN_DATA_LENGTH; i++)
                        {
                            // In the last CF, bytes after the payload are padded with 0x55.
                            if (funcDataOffset < msgLen - SID_ADD_DID_LENGTH)
                                canData[i] = funcData[funcDataOffset++];
                            else
                                canData[i] = 0x55;
                        }
                        sn++;
                        cfInBlock++;
                        break;
                    // 흐름 제어 프레임
                    case CommunicationUDSonCanBuf.FRAME_TYPE.FC:
                        canData[0] = MakeByte1Data(frameType, fs); // 흐름 제어 상태
                        canData[1] = bs; // 최대 프레임 크기
                        canData[2] = sTmin; // 연속된 프레임 flowtime 제어
                        // The FC uses bytes 0 to 2, and padding starts at index 3 because
                        // SID_ADD_DID_LENGTH happens to equal 3.
                        for (int i = SID_ADD_DID_LENGTH; i < CAN_DATA_LENGTH; i++)
                        {
                            canData[i] = 0x55;
                        }
                        break;
                    default:
                        return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 특정 프레임 타입을 기반으로 바이트 데이터를 생성하는 유틸리티 메서드
        /// </summary>
        /// <param name="type"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private byte MakeByte1Data(FRAME_TYPE type, int data)
        {
            // 상위 4비트: 프레임 종류, 하위 4비트: data
            return (byte)((byte)type << 4 | (byte)data & 0x0F);
        }
        public void MakeTransmissionData(byte sid, byte sub)
        {
            int i = 0;
            ClearCanData();
            // 0x02 is an SF PCI with a length of 2, covering the SID and sub-function bytes.
            canData[i++] = 0x02;
            canData[i++] = sid;
            canData[i++] = sub;
            for (int j = i; j < CommunicationUDSonCanBuf.CAN_DATA_LENGTH; j++)
            {
                canData[j] = 0x55;
            }
        }
        public void MakeTransmissionData(byte sid, byte sub, uint key)
        {
            int i = 0;
            ClearCanData();
            // 0x05 is an SF PCI with a length of 5: SID, sub-function and 3 key bytes.
            canData[i++] = 0x05;
            canData[i++] = sid;
            canData[i++] = sub;
            // Only the low 24 bits of key are sent, high byte first. For example 0x00ABCDEF gives
            // AB CD EF.
            canData[i++] = (byte)((key >> 16) & 0xFF);
            canData[i++] = (byte)((key >> 8) & 0xFF);
            canData[i++] = (byte)((key >> 0) & 0xFF);
            for (int j = i; j < CommunicationUDSonCanBuf.CAN_DATA_LENGTH; j++)
            {
                canData[j] = 0x55;
            }
        }
    }
}
