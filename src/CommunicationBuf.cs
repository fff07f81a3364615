using System;

namespace TorsaRo
{
    /// <summary>
    /// Frame layout is HeaderH, HeaderL, MsgLen, TempId, FuncCode, then the payload, then the
    /// checksum at MsgLen-1. MsgLen counts the whole frame including the checksum.
    /// </summary>
    public class CommunicationBuf
    {
        public class CommunicationIndex
        {
            public int HeaderH
            {
                get { return 0; }
            }
            public int HeaderL
            {
                get { return 1; }
            }
            public int ML
            {
                get { return 2; }
            }
            public int TI
            {
                get { return 3; }
            }
            public int FC
            {
                get { return 4; }
            }
            public int FD
            {
                get { return 5; }
            }
            /// <summary>
            /// CS is not fixed; AnalyzeData and CombineData reset it to MsgLen-1 for each frame.
            /// </summary>
            public int CS;
        }

        private CommunicationIndex index;

        private const int MAX_DATA_LENGTH = 256;

        public Byte[] All;
        public Byte HeaderH;
        public Byte HeaderL;
        public Byte MsgLen;
        public Byte TempId;
        public Byte FuncCode;
        public Byte[] FuncData; //최대 250바이트 [ 0 ~ 249 ]
        public Byte ChkSum;

        /// <summary>
        /// 생성자
        /// </summary>
        public CommunicationBuf() //-》构造函数
        {
            index = new CommunicationIndex();

            All = new Byte[MAX_DATA_LENGTH];
            // MsgLen is at most 255, so the payload never exceeds 249 bytes and fits in this
            // array.
            FuncData = new Byte[250];
        }

        /// <summary>
        /// MsgLen 값 체크
        /// </summary>
        /// <returns>TRUE = OK,FALSE = NG</returns>
        public bool CheckMsgLen()
        {
            if (MsgLen == 0)
            {
                return false;
            }
            return true;
        }//-》检查MsgLen是否为0

        /// <summary>
        /// Message 초기화
        /// </summary>
        public void ClearData()
        {
            Array.Clear(All, 0, All.Length); //All를 0부터 시작해서 All.Length까지 초기화(초기값 0)
        }

        /// <summary>
        /// Byte 데이터를 분해하여 변수에 할당
        /// </summary>
        /// <returns>TRUE = OK,FALSE = NG</returns>
        public bool AnalyzeData()
        {
            MsgLen = All[index.ML];
            // Six is the smallest frame: five header bytes plus the checksum, with no payload.
            if (MsgLen < 6)
            {
                return false;
            }

            HeaderH = All[index.HeaderH];
            HeaderL = All[index.HeaderL];
            if (CheckMsgLen() == false)
            {
                MsgLen = All[index.ML];
            }
            TempId = All[index.TI];
            FuncCode = All[index.FC];
            index.CS = MsgLen - 1;

            if (MsgLen > 6)
            {
                try
                {
                    // Clearing stops bytes from a longer earlier frame from staying after a
                    // shorter payload.
                    Array.Clear(FuncData, 0, 250); //FuncData를 0부터 250개 초기화
                    // Payload length is MsgLen-6, e.g. MsgLen 10 copies bytes 5 to 8.
                    Array.Copy(All, index.FD, FuncData, 0, MsgLen - 6);//All의 FD부터 MsgLen - 6개를 FuncData의 0번지부터 복사

                }
                catch (Exception)
                {
                    return false;
                }
            }

            ChkSum = All[index.CS];

            return true;
        }//》바이트 배열을 각 구성 요소로 해석(분해)하여 자료 스트림 메세지를 분석

        /// <summary>
        /// 프로퍼티 값을 All 바이트에 넣음.
        /// </summary>
        /// <returns>TRUE = OK,FALSE = NG</returns>
        public bool CombineData()
        {
            //프로퍼티  CheckSum 으로 프로그램 안에서 Checksum 계산후 값 UPDATE
            if (MsgLen < 6)
            {
                return false;
            }

            //All 초기화
            try
            {
                // Clearing leaves every byte after the checksum as zero.
                Array.Clear(All, 0, MAX_DATA_LENGTH);
            }
            catch (Exception)
            {
                return false;
            }

            //프로퍼티값을 All에 넣기
            All[index.HeaderH] = HeaderH;
            All[index.HeaderL] = HeaderL;
            if (CheckMsgLen() == false)
                MsgLen = All[index.ML];
            All[index.ML] = MsgLen;
            All[index.TI] = TempId;
            All[index.FC] = FuncCode;
            index.CS = MsgLen - 1; //MsgLen은 체크섬까지 포함한 길이. 체크섬 저장할 index는 Msglen - 1이므로 +1 하지 않음
            if (MsgLen > 6)
            {
                try
                {
                    Array.Copy(FuncData, 0, All, index.FD, MsgLen - 6);

                }
                catch (Exception)
                {
                    return false;
                }
            }
            // This must run last, because the sum reads bytes 0 to MsgLen-2, which must already be
            // written.
            All[index.CS] = CalcSum();//체크섬 계산
            return true;
        }//-》자료 스트림에 넣기 위해 속성(프로퍼티) 변수 및 값을 바이트 배열로 반환. 즉 자료 스트림 메시지를 작성.

        /// <summary>
        /// 체크섬 바이트 이전까지의 Byte 값의 합에서 하위 8비트를 취한 후 256 에서 뺀값을 Byte형으로 반환
        /// </summary>
        /// <returns>Byte</returns>
        public Byte CalcSum()
        {
            if (MsgLen == 0)
                MsgLen = All[index.ML];
            if (MsgLen < 6)
            {
                return 0;
            }
            // A uint cannot overflow here: at most 254 bytes of 255 each add up to 64770.
            uint pValue = (uint)All[0];
            for (int i = 1; i < MsgLen - 1; i++)
            {
                pValue += (uint)All[i];
            }
            pValue &= 0xFFu;
            // For example, a byte sum of 0x1234 keeps 0x34 and gives 0xCC, so all frame bytes
            // including the checksum add up to 0 mod 256. A sum whose low byte is 0 gives 0x100,
            // which the cast turns into 0.
            pValue = 0x100u - pValue;

            return (Byte)pValue;
        }//-》MsgLen - 1 바이트까지의 각 바이트를 전부 더하고 하위 8비트만 남긴 뒤 0x100u에서 뺀 값의 하위 8비트를 리턴.
    }
}
