/*
 * Holds byte constants for UDS service identifiers carried over CAN. It also defines a name for
 * the offset at which response data starts, and an enum whose members name response data lengths.
 */
namespace TorsaRo
{
    /// <summary>
    /// UDSのデータ読み書きサービスID
    /// </summary>
    public static class Constant
    {
        public const byte UDS_SI_RDBI = 0x22;       // ReadDataByIdentifier
        public const byte UDS_SI_WDBI = 0x2E;       // WriteDataByIdentifier
    }

    /// <summary>
    /// UDSのユニットセッション用サービスID(肯定応答はサービスID + 0x40)
    /// </summary>
    public static class CommunicationUDSonCan
    {
        public const byte UDS_SI_DSC = 0x10;        // DiagnosticSessionControl
        public const byte UDS_SI_SA = 0x27;         // SecurityAccess
        public const byte UDS_SI_CC = 0x28;         // CommunicationControl
        public const byte UDS_SI_TP = 0x3E;         // TesterPresent
        /// <summary>
        /// A request's service ID plus this value gives its positive response ID. For example,
        /// ReadDataByIdentifier 0x22 + 0x40 = 0x62.
        /// </summary>
        public const byte UDS_POSITIVE_RESPONSE = 0x40;
    }

    /// <summary>
    /// Gives RECV_OFFSET a second name, so that code using this class and code using
    /// CommunicationUDSonCanFunc read the same data start position.
    /// </summary>
    public static class UDSonCanComm
    {
        /// <summary>
        /// 応答の機能データ中、データが始まる位置(前の5バイトはヘッダ、4バイト目がデータ長)
        /// </summary>
        public const int UDSONCAN_RESPONSE_DATA_POS = CommunicationUDSonCanFunc.RECV_OFFSET;
    }

    /// <summary>
    /// タブオーダー・タブ挿入の応答のデータ長で表される拡張の種類
    /// </summary>
    public enum ExtendTypeFlash
    {
        /// <summary>
        /// Each value comes from a CommonFunc count. A received length converts to a named member
        /// only when it equals one of these three counts exactly.
        /// </summary>
        extendTypeAll = CommonFunc.ALL_COUNT_59,
        extendTypeB = CommonFunc.ALL_COUNT_99,
        extendTypeC = CommonFunc.ALL_COUNT_149,
    }
}
