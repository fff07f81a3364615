-- Template database of the program: its tables, and the first rows of ToolInfo and StringTbl.
-- The build turns this script into Data/FstDb.tmp beside the exe (FstDb.targets); at the first
-- start the program copies that file to Data/FstDb.sdf. The file is an SQLite database, read
-- through the SQL Server Compact stand-in (stubs/System.Data.SqlServerCe).
-- Column types are spelled as SQL Server Compact spells them, so each value comes back in the
-- type the code reads it as (tinyint byte, smallint short, int int, float double, datetime
-- DateTime, binary/varbinary byte[], nvarchar string). The identities are "integer PRIMARY KEY
-- AUTOINCREMENT": integer is SQL Server Compact's other name for int, the rest is how SQLite says
-- IDENTITY. Tables that the program creates itself when they are missing are not here.

-- Tool settings: one row.
CREATE TABLE ToolInfo (
    Data_ID int NOT NULL,
    Language int NOT NULL,
    File_Folder nvarchar(260) NOT NULL,
    History int NOT NULL
);

-- Screen texts, Japanese and English; the columns stay in this order (InsertStringToDb).
CREATE TABLE StringTbl (
    Str_ID int NOT NULL PRIMARY KEY,
    Str_J nvarchar(1000) NOT NULL,
    Str_E nvarchar(1000) NOT NULL
);

-- Models. Each template's columns hold NULL while its Setting_Type flag is 0.
CREATE TABLE MachineInfo (
    Mac_ID integer PRIMARY KEY AUTOINCREMENT,
    Model_Code binary(4),
    Model_Year datetime,
    Mac_Category tinyint,
    Mac_Name nvarchar(50),
    Setting_Type binary(9),
    Tool_Option tinyint,
    Unit_Name nvarchar(50),
    Extra_Setting binary(6),
    Unit_Id binary(6),
    Ne_Num tinyint,
    Ne_Lower_Limit tinyint,
    Ne_Upper_Limit tinyint,
    Th_Num tinyint,
    Th_Lower_Limit tinyint,
    Th_Upper_Limit tinyint,
    TP1_Map_Num tinyint NULL,
    TP1_Lower_Limit binary(1) NULL,
    TP1_Upper_Limit binary(1) NULL,
    TP1_Warning_Chg_Ne tinyint NULL,
    TP1_Lower_Warning1 binary(1) NULL,
    TP1_Upper_Warning1 binary(1) NULL,
    TP1_Lower_Warning2 binary(1) NULL,
    TP1_Upper_Warning2 binary(1) NULL,
    TP1_Tab_Name_J nvarchar(50) NULL,
    TP1_Tab_Name_E nvarchar(50) NULL,
    TP1_Map1_Name_J nvarchar(50) NULL,
    TP1_Map1_Name_E nvarchar(50) NULL,
    TP1_Map2_Name_J nvarchar(50) NULL,
    TP1_Map2_Name_E nvarchar(50) NULL,
    TP2_Map_Num tinyint NULL,
    TP2_Lower_Limit binary(1) NULL,
    TP2_Upper_Limit binary(1) NULL,
    TP2_Warning_Chg_Ne tinyint NULL,
    TP2_Lower_Warning1 binary(1) NULL,
    TP2_Upper_Warning1 binary(1) NULL,
    TP2_Lower_Warning2 binary(1) NULL,
    TP2_Upper_Warning2 binary(1) NULL,
    TP2_Tab_Name_J nvarchar(50) NULL,
    TP2_Tab_Name_E nvarchar(50) NULL,
    TP2_Map1_Name_J nvarchar(50) NULL,
    TP2_Map1_Name_E nvarchar(50) NULL,
    TP2_Map2_Name_J nvarchar(50) NULL,
    TP2_Map2_Name_E nvarchar(50) NULL,
    TP2_Map3_Name_J nvarchar(50) NULL,
    TP2_Map3_Name_E nvarchar(50) NULL,
    TP2_Map4_Name_J nvarchar(50) NULL,
    TP2_Map4_Name_E nvarchar(50) NULL,
    TP2_Limit_Chg_Ne1 tinyint NULL,
    TP2_Limit_Chg_Ne2 tinyint NULL,
    TP2_Limit_Chg_Th1 tinyint NULL,
    TP2_Limit_Chg_Th2 tinyint NULL,
    TP2_Lower_Limit2 binary(1) NULL,
    TP2_Upper_Limit2 binary(1) NULL,
    TP2_Lower_Limit3 binary(1) NULL,
    TP2_Upper_Limit3 binary(1) NULL,
    TP2_Lower_Limit4 binary(1) NULL,
    TP2_Upper_Limit4 binary(1) NULL,
    TP2_Lower_Limit5 binary(1) NULL,
    TP2_Upper_Limit5 binary(1) NULL,
    TP2_Lower_Limit6 binary(1) NULL,
    TP2_Upper_Limit6 binary(1) NULL,
    TP2_Lower_Limit7 binary(1) NULL,
    TP2_Upper_Limit7 binary(1) NULL,
    TP2_Lower_Limit8 binary(1) NULL,
    TP2_Upper_Limit8 binary(1) NULL,
    TP2_Lower_Limit9 binary(1) NULL,
    TP2_Upper_Limit9 binary(1) NULL,
    TP2_Warning_Chg_Ne2 tinyint NULL,
    TP2_Warning_Chg_Th1 tinyint NULL,
    TP2_Warning_Chg_Th2 tinyint NULL,
    TP2_Lower_Warning3 binary(1) NULL,
    TP2_Upper_Warning3 binary(1) NULL,
    TP2_Lower_Warning4 binary(1) NULL,
    TP2_Upper_Warning4 binary(1) NULL,
    TP2_Lower_Warning5 binary(1) NULL,
    TP2_Upper_Warning5 binary(1) NULL,
    TP2_Lower_Warning6 binary(1) NULL,
    TP2_Upper_Warning6 binary(1) NULL,
    TP2_Lower_Warning7 binary(1) NULL,
    TP2_Upper_Warning7 binary(1) NULL,
    TP2_Lower_Warning8 binary(1) NULL,
    TP2_Upper_Warning8 binary(1) NULL,
    TP2_Lower_Warning9 binary(1) NULL,
    TP2_Upper_Warning9 binary(1) NULL,
    TP3_Lower_Limit binary(1) NULL,
    TP3_Upper_Limit binary(1) NULL,
    TP3_Tab_Name_J nvarchar(50) NULL,
    TP3_Tab_Name_E nvarchar(50) NULL,
    TP4_Lower_Limit tinyint NULL,
    TP4_Upper_Limit tinyint NULL,
    TP4_Tab_Name_J nvarchar(50) NULL,
    TP4_Tab_Name_E nvarchar(50) NULL,
    TP4_Item_Name_J nvarchar(50) NULL,
    TP4_Item_Name_E nvarchar(50) NULL,
    TP5_Lower_Limit tinyint NULL,
    TP5_Upper_Limit tinyint NULL,
    TP5_Tab_Name_J nvarchar(50) NULL,
    TP5_Tab_Name_E nvarchar(50) NULL,
    TP5_Item_Name_J nvarchar(50) NULL,
    TP5_Item_Name_E nvarchar(50) NULL,
    TP6_Tab_Name_J nvarchar(50) NULL,
    TP6_Tab_Name_E nvarchar(50) NULL,
    TP6_Sel_Name_J nvarchar(50) NULL,
    TP6_Sel_Name_E nvarchar(50) NULL,
    TP6_Sel_Opt1_J nvarchar(50) NULL,
    TP6_Sel_Opt1_E nvarchar(50) NULL,
    TP6_Sel_Opt2_J nvarchar(50) NULL,
    TP6_Sel_Opt2_E nvarchar(50) NULL,
    TP7_Point_Num tinyint NULL,
    TP7_Lower_Limit tinyint NULL,
    TP7_Tab_Name_J nvarchar(50) NULL,
    TP7_Tab_Name_E nvarchar(50) NULL,
    TP7_Item_Name_J nvarchar(50) NULL,
    TP7_Item_Name_E nvarchar(50) NULL,
    TP8_Ne_Div_Num tinyint NULL,
    TP8_Ne_Min tinyint NULL,
    TP8_Ne_Max tinyint NULL,
    TP8_Setting_Limit tinyint NULL,
    TP8_Tab_Name_J nvarchar(50) NULL,
    TP8_Tab_Name_E nvarchar(50) NULL,
    TP8_Table_Name_J nvarchar(50) NULL,
    TP8_Table_Name_E nvarchar(50) NULL,
    TP8_Index1_Name_J nvarchar(50) NULL,
    TP8_Index1_Name_E nvarchar(50) NULL,
    TP8_Index2_Name_J nvarchar(50) NULL,
    TP8_Index2_Name_E nvarchar(50) NULL,
    TP8_Ne_Div_Data varbinary(4) NULL,
    TP8_Upper_Limit varbinary(4) NULL,
    TP8_Lower_Limit varbinary(4) NULL,
    TP9_Ne_Lower_Limit tinyint NULL,
    TP9_Ne_Upper_Limit tinyint NULL,
    TP9_Time_Lower_Limit tinyint NULL,
    TP9_Time_Upper_Limit tinyint NULL,
    TP9_Gear_Lower_Limit tinyint NULL,
    TP9_Gear_Upper_Limit tinyint NULL,
    TP9_Tab_Name_J nvarchar(50) NULL,
    TP9_Tab_Name_E nvarchar(50) NULL,
    TP9_Item1_Name_J nvarchar(50) NULL,
    TP9_Item1_Name_E nvarchar(50) NULL,
    TP9_Item2_Name_J nvarchar(50) NULL,
    TP9_Item2_Name_E nvarchar(50) NULL,
    TP9_Item3_Name_J nvarchar(50) NULL,
    TP9_Item3_Name_E nvarchar(50) NULL,
    TP9_Item4_Name_J nvarchar(50) NULL,
    TP9_Item4_Name_E nvarchar(50) NULL,
    TP9_Item5_Name_J nvarchar(50) NULL,
    TP9_Item5_Name_E nvarchar(50) NULL
);

-- Setting data of each model: Set_ID 0 is its base data, 1-30 the user's. Names compare without
-- regard to case, as in SQL Server Compact (CheckDataName).
CREATE TABLE SettingData (
    Data_ID integer PRIMARY KEY AUTOINCREMENT,
    Mac_ID int NOT NULL,
    Set_ID tinyint NOT NULL,
    Data_Name nvarchar(25) COLLATE NOCASE,
    Data_Date datetime,
    Comment nvarchar(1000),
    Ne_Grid_Data varbinary(16) NULL,
    Th_Grid_Data varbinary(10) NULL,
    TP1_Map1_Data varbinary(255) NULL,
    TP1_Map2_Data varbinary(255) NULL,
    TP2_Map1_Data varbinary(255) NULL,
    TP2_Map2_Data varbinary(255) NULL,
    TP2_Map3_Data varbinary(255) NULL,
    TP2_Map4_Data varbinary(255) NULL,
    TP3_Table_Data varbinary(18) NULL,
    TP4_Item_Data tinyint NULL,
    TP5_Item_Data tinyint NULL,
    TP6_Sel_Data tinyint NULL,
    TP7_Item_Data tinyint NULL,
    TP8_Table_Data varbinary(4) NULL,
    TP9_STM_Lower_Ne tinyint NULL,
    TP9_STM_Upper_Ne tinyint NULL,
    TP9_STM_Time tinyint NULL,
    TP9_STM_Upper_Gear tinyint NULL,
    TP9_STM_Lower_Gear tinyint NULL
);

-- Common map templates of a model (Extra_Setting[0] of them) and their data per setting.
CREATE TABLE MapTemplateInfo (
    Mac_ID int NOT NULL,
    Order_ID tinyint NOT NULL,
    Map_Num tinyint,
    Map_DataType tinyint,
    Map_Lsb float,
    Map_Offset smallint,
    Map_DecimalPlaces tinyint,
    Map_Unit nvarchar(10),
    X_Label nvarchar(30),
    X_DataType tinyint,
    X_Lsb float,
    X_Offset smallint,
    X_DecimalPlaces tinyint,
    X_Unit nvarchar(10),
    X_Num tinyint,
    X_Lower_Limit tinyint,
    X_Upper_Limit tinyint,
    Y_Label nvarchar(30),
    Y_DataType tinyint,
    Y_Lsb float,
    Y_Offset smallint,
    Y_DecimalPlaces tinyint,
    Y_Unit nvarchar(10),
    Y_Num tinyint,
    Y_Lower_Limit tinyint,
    Y_Upper_Limit tinyint,
    Map_Warning_Chg_X tinyint,
    Map_Warning_Chg_Y tinyint,
    Map_Lower_Limit tinyint,
    Map_Upper_Limit tinyint,
    Map_Lower_Warning1 tinyint,
    Map_Upper_Warning1 tinyint,
    Map_Lower_Warning2 tinyint,
    Map_Upper_Warning2 tinyint,
    Map_Lower_Warning3 tinyint,
    Map_Upper_Warning3 tinyint,
    Map_Lower_Warning4 tinyint,
    Map_Upper_Warning4 tinyint,
    XY_Data_Fix tinyint,
    Tab_Name_J nvarchar(50),
    Tab_Name_E nvarchar(50),
    Map1_Name_J nvarchar(50),
    Map1_Name_E nvarchar(50),
    Map2_Name_J nvarchar(50),
    Map2_Name_E nvarchar(50),
    Map3_Name_J nvarchar(50),
    Map3_Name_E nvarchar(50),
    Map4_Name_J nvarchar(50),
    Map4_Name_E nvarchar(50),
    FromInfo binary(1) NULL
);

CREATE TABLE MapTemplateData (
    Data_ID int NOT NULL,
    Order_ID tinyint NOT NULL,
    X_Grid_Data varbinary(15),
    Y_Grid_Data varbinary(9),
    Map1_Data varbinary(255),
    Map2_Data varbinary(255),
    Map3_Data varbinary(255),
    Map4_Data varbinary(255),
    IsFinalColVisible tinyint NULL
);

-- Common table templates (Extra_Setting[1]) and their data.
CREATE TABLE TblTemplateInfo (
    Mac_ID int NOT NULL,
    Order_ID tinyint NOT NULL,
    Tbl_Num tinyint,
    Tbl_DataType tinyint,
    Tbl_Lsb float,
    Tbl_Offset smallint,
    Tbl_DecimalPlaces tinyint,
    Tbl_Unit nvarchar(10),
    X_Label nvarchar(30),
    X_DataType tinyint,
    X_Lsb float,
    X_Offset smallint,
    X_DecimalPlaces tinyint,
    X_Unit nvarchar(10),
    X_Num tinyint,
    X_Lower_Limit tinyint,
    X_Upper_Limit tinyint,
    Tbl_Warning_Chg_X tinyint,
    Tbl_Lower_Limit tinyint,
    Tbl_Upper_Limit tinyint,
    Tbl_Lower_Warning1 tinyint,
    Tbl_Upper_Warning1 tinyint,
    Tbl_Lower_Warning2 tinyint,
    Tbl_Upper_Warning2 tinyint,
    Tbl_Adjoint_Line tinyint,
    Tbl_Adjoint_Data tinyint,
    X_Data_Fix tinyint,
    Tbl_Limit_Mode tinyint,
    Tbl_Warning_Disable tinyint,
    Tbl_MultiLine_Mode tinyint,
    Tab_Name_J nvarchar(50),
    Tab_Name_E nvarchar(50),
    Tbl1_Name_J nvarchar(50),
    Tbl1_Name_E nvarchar(50),
    Tbl2_Name_J nvarchar(50),
    Tbl2_Name_E nvarchar(50),
    Tbl3_Name_J nvarchar(50),
    Tbl3_Name_E nvarchar(50),
    Tbl4_Name_J nvarchar(50),
    Tbl4_Name_E nvarchar(50),
    Tbl_Ind_Lower_Limit varbinary(18),
    Tbl_Ind_Upper_Limit varbinary(18)
);

CREATE TABLE TblTemplateData (
    Data_ID int NOT NULL,
    Order_ID tinyint NOT NULL,
    X_Grid_Data varbinary(16),
    Tbl1_Data varbinary(18),
    Tbl2_Data varbinary(18),
    Tbl3_Data varbinary(18),
    Tbl4_Data varbinary(18)
);

-- Common item templates (Extra_Setting[2]), their items and their data.
CREATE TABLE ItemTemplateInfo (
    Mac_ID int NOT NULL,
    Order_ID tinyint NOT NULL,
    Item_Num tinyint,
    Tab_Name_J nvarchar(50),
    Tab_Name_E nvarchar(50)
);

CREATE TABLE ItemInfo (
    Mac_ID int NOT NULL,
    Order_ID tinyint NOT NULL,
    Item_ID tinyint NOT NULL,
    Item_DataType tinyint,
    Item_Lsb float,
    Item_Offset smallint,
    Item_DecimalPlaces tinyint,
    Item_Unit nvarchar(10),
    Item_Lower_Limit tinyint,
    Item_Upper_Limit tinyint,
    Item_Name_J nvarchar(50),
    Item_Name_E nvarchar(50)
);

CREATE TABLE ItemTemplateData (
    Data_ID int NOT NULL,
    Order_ID tinyint NOT NULL,
    Item1_Data tinyint,
    Item2_Data tinyint,
    Item3_Data tinyint,
    Item4_Data tinyint,
    Item5_Data tinyint,
    Item6_Data tinyint,
    Item7_Data tinyint,
    Item8_Data tinyint,
    Item9_Data tinyint,
    Item10_Data tinyint
);

-- Common selection templates (Extra_Setting[3]) and their data.
CREATE TABLE SelTemplateInfo (
    Mac_ID int NOT NULL,
    Order_ID tinyint NOT NULL,
    Sel_Num tinyint,
    Tab_Name_J nvarchar(50),
    Tab_Name_E nvarchar(50),
    Opt1_Name_J nvarchar(50),
    Opt1_Name_E nvarchar(50),
    Opt2_Name_J nvarchar(50),
    Opt2_Name_E nvarchar(50),
    Opt3_Name_J nvarchar(50),
    Opt3_Name_E nvarchar(50),
    Opt4_Name_J nvarchar(50),
    Opt4_Name_E nvarchar(50),
    Opt5_Name_J nvarchar(50),
    Opt5_Name_E nvarchar(50)
);

CREATE TABLE SelTemplateData (
    Data_ID int NOT NULL,
    Order_ID tinyint NOT NULL,
    Sel_Data tinyint
);

-- No model yet; the language follows the OS until one is chosen; History 0 marks a first start.
INSERT INTO ToolInfo VALUES (-1, -1, '', 0);

-- Screen texts by StringID (src/CommonInterface.cs). "\r\n" in a text is a line break.
INSERT INTO StringTbl VALUES (10100, 'ファイル', 'File'); -- STR_MENU_MAIN_FILE
INSERT INTO StringTbl VALUES (10101, '終了', 'Exit'); -- STR_MENU_MAIN_FILE_EXIT
INSERT INTO StringTbl VALUES (10102, '通信ライン選択...', 'Communication Line...'); -- STR_MENU_MAIN_FUNCTION
INSERT INTO StringTbl VALUES (10103, '編集オプション', 'Edit Options'); -- STR_MENU_MAIN_EDIT_OPTIONS
INSERT INTO StringTbl VALUES (10104, '機種エクスポート...', 'Export Model...'); -- STR_MENU_MAIN_MAC_EXPORT
INSERT INTO StringTbl VALUES (10200, '言語', 'Language'); -- STR_MENU_MAIN_LANGUAGE
INSERT INTO StringTbl VALUES (10201, '日本語', '日本語 (Japanese)'); -- STR_MENU_MAIN_LANGUAGE_J
INSERT INTO StringTbl VALUES (10202, 'English (英語)', 'English'); -- STR_MENU_MAIN_LANGUAGE_E
INSERT INTO StringTbl VALUES (20001, '機種情報', 'Model Information'); -- STR_FORM_COMMON_MAC_INFO
INSERT INTO StringTbl VALUES (20002, '機種名', 'Model'); -- STR_FORM_COMMON_MAC_NAME
INSERT INTO StringTbl VALUES (20003, '年式', 'Year'); -- STR_FORM_COMMON_MAC_YEAR
INSERT INTO StringTbl VALUES (20004, 'ユニット', 'Unit'); -- STR_FORM_COMMON_MAC_UNIT
INSERT INTO StringTbl VALUES (20005, 'セッティングデータ', 'Setting Data'); -- STR_FORM_COMMON_DATAMG_INFO
INSERT INTO StringTbl VALUES (20006, 'データ名', 'Data Name'); -- STR_FORM_COMMON_DATA_NAME
INSERT INTO StringTbl VALUES (20007, '日時', 'Date'); -- STR_FORM_COMMON_DATA_DATE
INSERT INTO StringTbl VALUES (20008, 'コメント', 'Comment'); -- STR_FORM_COMMON_DATA_MEMO
INSERT INTO StringTbl VALUES (20009, 'OK', 'OK'); -- STR_FORM_COMMON_BUTTON_OK
INSERT INTO StringTbl VALUES (20010, 'キャンセル', 'Cancel'); -- STR_FORM_COMMON_BUTTON_CANCEL
INSERT INTO StringTbl VALUES (20011, '初期データ', 'Default Data'); -- STR_FORM_COMMON_BASE_DATA
INSERT INTO StringTbl VALUES (20012, 'この機種の初期セッティングデータ', 'Default setting data of this model'); -- STR_FORM_COMMON_BASE_MEMO
INSERT INTO StringTbl VALUES (20013, 'ユニット%s1: %s2', 'Unit %s1: %s2'); -- STR_FORM_COMMON_UNIT_INFO
INSERT INTO StringTbl VALUES (20014, '（読み取り専用）', ' (Read-only)'); -- STR_FORM_READ_ONLY_MODE
INSERT INTO StringTbl VALUES (20015, 'クリップボードのデータは貼り付けできません。\r\n貼り付けできるのは数値だけです。', 'The clipboard holds data that cannot be pasted here.\r\nOnly numbers can be pasted.'); -- STR_FORM_DATAPASTE_ERR
INSERT INTO StringTbl VALUES (20016, '補間するには3つ以上のセルを選択してください。', 'Select at least three cells in a row to interpolate.'); -- STR_FORM_INTERPOLATION_ERR
INSERT INTO StringTbl VALUES (20017, '選択したセルをコピーできません。', 'The selected cells cannot be copied.'); -- STR_FORM_DATACOPY_ERR
INSERT INTO StringTbl VALUES (20018, '予期しないエラーが発生しました。', 'An unexpected error occurred.'); -- STR_FORM_UNEXPECTED_ERR_MSG
INSERT INTO StringTbl VALUES (20101, '機種変更', 'Change Model'); -- STR_FORM_DATAMANAGE_MAC_CHANGE
INSERT INTO StringTbl VALUES (20102, '-', '-'); -- STR_FORM_DATAMANAGE_DUMMY
INSERT INTO StringTbl VALUES (20103, 'データ編集', 'Edit Data'); -- STR_FORM_DATAMANAGE_EDIT_DATA
INSERT INTO StringTbl VALUES (20104, 'ECU通信', 'ECU Communication'); -- STR_FORM_DATAMANAGE_COMM_ECU
INSERT INTO StringTbl VALUES (20105, '編集開始', 'Edit'); -- STR_FORM_DATAMANAGE_EDIT_START
INSERT INTO StringTbl VALUES (20106, 'データインポート', 'Import Data'); -- STR_FORM_DATAMANAGE_DATA_IMPORT
INSERT INTO StringTbl VALUES (20107, 'データエクスポート', 'Export Data'); -- STR_FORM_DATAMANAGE_DATA_EXPORT
INSERT INTO StringTbl VALUES (20108, 'ECUへ書き込み', 'Write to ECU'); -- STR_FORM_DATAMANAGE_TRAN_START
INSERT INTO StringTbl VALUES (20109, 'ECUから読み込み', 'Read from ECU'); -- STR_FORM_DATAMANAGE_RECV_START
INSERT INTO StringTbl VALUES (20110, '未接続', 'Not connected'); -- STR_FORM_DATAMANAGE_PORT_UNCONN
INSERT INTO StringTbl VALUES (20111, '初期データ', 'Default Data'); -- STR_FORM_DATAMANAGE_COM_DATA_NAME
INSERT INTO StringTbl VALUES (20112, 'この機種の初期セッティングデータ', 'Default setting data of this model'); -- STR_FORM_DATAMANAGE_COM_COMMENT
INSERT INTO StringTbl VALUES (20113, '機種エクスポート', 'Export Model'); -- STR_FORM_DATAMANAGE_MAC_EXPORT
INSERT INTO StringTbl VALUES (20114, 'ライブモニター', 'Live Monitor'); -- STR_FORM_DATAMANAGE_LIVE_MONITOR
INSERT INTO StringTbl VALUES (20115, '先にライブモニターを閉じてください。', 'Close the live monitor first.'); -- STR_FORM_DATAMANAGE_LIVE_MONITOR_WARNING
INSERT INTO StringTbl VALUES (20116, 'この機種のモニター定義（DBCファイル）がありません。', 'No monitor definition (DBC file) exists for this model.'); -- STR_FORM_DATAMANAGE_DBC_FILE_WARNING
INSERT INTO StringTbl VALUES (20117, 'この機種のモニターレイアウトファイルがありません。', 'No monitor layout file exists for this model.'); -- STR_FORM_DATAMANAGE_LAYOUT_FILE_WARNING
INSERT INTO StringTbl VALUES (20118, 'ライブモニターはCAN通信でのみ使用できます。', 'The live monitor works only with a CAN communication line.'); -- STR_FORM_DATAMANAGE_CAN_COMMUNICATION_WARNING
INSERT INTO StringTbl VALUES (20201, '機種選択', 'Select Model'); -- STR_FORM_SELECTMAC_MAC_SELECT
INSERT INTO StringTbl VALUES (20202, '決定', 'Select'); -- STR_FORM_SELECTMAC_DECISION
INSERT INTO StringTbl VALUES (20203, 'ECUから追加', 'Add from ECU'); -- STR_FORM_SELECTMAC_ADD
INSERT INTO StringTbl VALUES (20204, '削除', 'Delete'); -- STR_FORM_SELECTMAC_DELETE
INSERT INTO StringTbl VALUES (20205, 'ファイルから追加', 'Add from File'); -- STR_FORM_SELECTMAC_ADD_BY_FILE
INSERT INTO StringTbl VALUES (20206, '機種ファイルのインポート', 'Import Model File'); -- STR_FORM_SELECTMAC_IMPORT_TITLE
INSERT INTO StringTbl VALUES (20301, '機種情報取得', 'Get Model Information'); -- STR_FORM_ADDMAC_GET_MAC_INFO
INSERT INTO StringTbl VALUES (20302, '開始', 'Start'); -- STR_FORM_ADDMAC_COMM_START
INSERT INTO StringTbl VALUES (20303, '再試行', 'Retry'); -- STR_FORM_ADDMAC_COMM_RETRY
INSERT INTO StringTbl VALUES (20304, '中止', 'Abort'); -- STR_FORM_ADDMAC_COMM_ABORT
INSERT INTO StringTbl VALUES (20305, 'ユニット', 'Unit'); -- STR_FORM_ADDMAC_UNIT_LABEL
INSERT INTO StringTbl VALUES (20306, '接続', 'Connect'); -- STR_FORM_ADDMAC_CONNECT
INSERT INTO StringTbl VALUES (20401, '保存', 'Save'); -- STR_FORM_EDITMAIN_SUBMIT
INSERT INTO StringTbl VALUES (20402, 'キャンセル', 'Cancel'); -- STR_FORM_EDITMAIN_CANCEL
INSERT INTO StringTbl VALUES (20403, '2段表示', 'Two-stage view'); -- STR_FORM_EDITMAIN_2STAGE
INSERT INTO StringTbl VALUES (20404, 'CSV出力', 'CSV Export'); -- STR_FORM_EDITMAIN_CSV_EXPORT
INSERT INTO StringTbl VALUES (20405, '比較結果を表示', 'Show comparison'); -- STR_FORM_EDITMAIN_SHOW_DATACOMPARE
INSERT INTO StringTbl VALUES (20406, 'データ比較', 'Compare Data'); -- STR_FORM_EDITMAIN_DO_DATACOMPARE
INSERT INTO StringTbl VALUES (20407, '比較を行うと2段表示を解除します。\r\nよろしいですか？', 'Comparing turns the two-stage view off.\r\nDo you want to continue?'); -- STR_FORM_EDITMAIN_STOP_STAGE2_1
INSERT INTO StringTbl VALUES (20408, '比較結果を表示すると2段表示を解除します。\r\nよろしいですか？', 'Showing the comparison turns the two-stage view off.\r\nDo you want to continue?'); -- STR_FORM_EDITMAIN_STOP_STAGE2_2
INSERT INTO StringTbl VALUES (20409, 'CSVファイルを出力しました。\r\n{0}', 'The CSV file was written:\r\n{0}'); -- STR_CSV_EXPORT_SUCCESS_MSG
INSERT INTO StringTbl VALUES (20410, 'CSVファイルを出力できませんでした。', 'The CSV file could not be written.'); -- STR_CSV_EXPORT_ERROR_MSG
INSERT INTO StringTbl VALUES (20411, '機種名', 'Model'); -- STR_CSV_EXPORT_MODEL_NAME
INSERT INTO StringTbl VALUES (20412, 'データ名', 'Data Name'); -- STR_CSV_EXPORT_DATA_NAME
INSERT INTO StringTbl VALUES (20413, 'タブ名', 'Tab'); -- STR_CSV_EXPORT_TAB_NAME
INSERT INTO StringTbl VALUES (20414, '全タブ表示', 'Show all tabs'); -- STR_FORM_EDITMAIN_ALLTAB
INSERT INTO StringTbl VALUES (20415, '比較データと異なる値を黄色で表示しています。', 'Values that differ from the compared data are shown in yellow.'); -- STR_COMPARE_WARNING_MSG
INSERT INTO StringTbl VALUES (20501, '保存するデータの名前とコメントを入力してください。', 'Enter a name and a comment for the data to save.'); -- STR_FORM_INPUTNAME_MESSAGE
INSERT INTO StringTbl VALUES (20502, 'インポートしたデータの名前とコメントを入力してください。', 'Enter a name and a comment for the imported data.'); -- STR_FORM_INPUTNAME_MESSAGE_2
INSERT INTO StringTbl VALUES (20503, 'データ名（25文字以内）', 'Data Name (up to 25 characters)'); -- STR_FORM_INPUTNAME_DATA_NAME
INSERT INTO StringTbl VALUES (20504, 'コメント（1000文字以内）', 'Comment (up to 1000 characters)'); -- STR_FORM_INPUTNAME_DATA_MEMO
INSERT INTO StringTbl VALUES (30100, 'FIマップ', 'FI Map'); -- STR_FORM_1_TP_TITLE
INSERT INTO StringTbl VALUES (30101, 'モードA', 'Mode A'); -- STR_FORM_1_MODE_A
INSERT INTO StringTbl VALUES (30102, 'モードB', 'Mode B'); -- STR_FORM_1_MODE_B
INSERT INTO StringTbl VALUES (30103, '3D表示', '3D View'); -- STR_FORM_1_3D_INDICATION
INSERT INTO StringTbl VALUES (30104, '固定値', 'Fixed value'); -- STR_FORM_1_FIX_DATA
INSERT INTO StringTbl VALUES (30105, '変更なし', 'Unchanged value'); -- STR_FORM_1_BASE_DATA
INSERT INTO StringTbl VALUES (30106, '変更した値', 'Changed value'); -- STR_FORM_1_VALID_DATA
INSERT INTO StringTbl VALUES (30107, '警告範囲外', 'Outside warning range'); -- STR_FORM_1_WARN_DATA
INSERT INTO StringTbl VALUES (30200, '点火マップ', 'Ignition Map'); -- STR_FORM_2_TP_TITLE
INSERT INTO StringTbl VALUES (30201, 'モードA', 'Mode A'); -- STR_FORM_2_MODE_A
INSERT INTO StringTbl VALUES (30202, 'モードB', 'Mode B'); -- STR_FORM_2_MODE_B
INSERT INTO StringTbl VALUES (30203, 'モードC', 'Mode C'); -- STR_FORM_2_MODE_C
INSERT INTO StringTbl VALUES (30204, 'モードD', 'Mode D'); -- STR_FORM_2_MODE_D
INSERT INTO StringTbl VALUES (30205, '3D表示', '3D View'); -- STR_FORM_2_3D_INDICATION
INSERT INTO StringTbl VALUES (30206, '固定値', 'Fixed value'); -- STR_FORM_2_FIX_DATA
INSERT INTO StringTbl VALUES (30207, '変更なし', 'Unchanged value'); -- STR_FORM_2_BASE_DATA
INSERT INTO StringTbl VALUES (30208, '変更した値', 'Changed value'); -- STR_FORM_2_VALID_DATA
INSERT INTO StringTbl VALUES (30209, '警告範囲外', 'Outside warning range'); -- STR_FORM_2_WARN_DATA
INSERT INTO StringTbl VALUES (30210, '比較データと異なる値', 'Differs from compared data'); -- STR_FORM_2_VALID_DATA_COMPARE
INSERT INTO StringTbl VALUES (30300, '噴射比率', 'Injection Ratio'); -- STR_FORM_3_TP_TITLE
INSERT INTO StringTbl VALUES (30400, 'シフトインジケーター', 'Shift Indicator'); -- STR_FORM_4_TP_TITLE
INSERT INTO StringTbl VALUES (30401, 'シフトインジケーター回転数', 'Shift indicator speed'); -- STR_FORM_4_ITEM_NAME
INSERT INTO StringTbl VALUES (30500, 'ピットリミッター', 'Pit Limiter'); -- STR_FORM_5_TP_TITLE
INSERT INTO StringTbl VALUES (30501, 'ピットリミッター回転数', 'Pit limiter speed'); -- STR_FORM_5_ITEM_NAME
INSERT INTO StringTbl VALUES (30600, 'クイックシフター', 'Quick Shifter'); -- STR_FORM_6_TP_TITLE
INSERT INTO StringTbl VALUES (30601, 'クイックシフター', 'Quick shifter'); -- STR_FORM_6_SEL_NAME
INSERT INTO StringTbl VALUES (30602, 'OFF', 'Off'); -- STR_FORM_6_OPT1_NAME
INSERT INTO StringTbl VALUES (30603, 'ON', 'On'); -- STR_FORM_6_OPT2_NAME
INSERT INTO StringTbl VALUES (30700, 'アイドル回転数', 'Idle Speed'); -- STR_FORM_7_TP_TITLE
INSERT INTO StringTbl VALUES (30701, 'アイドル回転数', 'Idle speed'); -- STR_FORM_7_ITEM_NAME
INSERT INTO StringTbl VALUES (30800, 'エンジンブレーキ', 'Engine Brake'); -- STR_FORM_8_TP_TITLE
INSERT INTO StringTbl VALUES (30801, 'エンジンブレーキ設定', 'Engine brake setting'); -- STR_FORM_8_TABLE_NAME
INSERT INTO StringTbl VALUES (30802, '回転数', 'Engine speed'); -- STR_FORM_8_INDEX1_NAME
INSERT INTO StringTbl VALUES (30803, '設定値', 'Setting'); -- STR_FORM_8_INDEX2_NAME
INSERT INTO StringTbl VALUES (30900, 'スタートモード', 'Start Mode'); -- STR_FORM_9_TP_TITLE
INSERT INTO StringTbl VALUES (30901, '回転数下限', 'Engine speed lower limit'); -- STR_FORM_9_TP_NE_LOWER
INSERT INTO StringTbl VALUES (30902, '回転数上限', 'Engine speed upper limit'); -- STR_FORM_9_TP_NE_UPPER
INSERT INTO StringTbl VALUES (30903, '時間', 'Time'); -- STR_FORM_9_TP_TIME
INSERT INTO StringTbl VALUES (30904, 'ギア上限', 'Gear upper limit'); -- STR_FORM_9_TP_GEAR_UPPER
INSERT INTO StringTbl VALUES (30905, 'ギア下限', 'Gear lower limit'); -- STR_FORM_9_TP_GEAR_LOWER
INSERT INTO StringTbl VALUES (40101, 'インターフェースボックスが応答しません。\r\nPCとの接続を確認してください。', 'The interface box does not respond.\r\nCheck its connection to the PC.'); -- STR_MSG_COMM_IFBOX_ERR
INSERT INTO StringTbl VALUES (40102, 'ECUが応答しません。\r\n接続とメインスイッチを確認してください。', 'The ECU does not respond.\r\nCheck the connection and the ignition switch.'); -- STR_MSG_COMM_RESPONSE_ERR
INSERT INTO StringTbl VALUES (40103, '受信データが壊れています（チェックサムエラー）。\r\nもう一度やり直してください。', 'The received data is corrupt (checksum error).\r\nTry again.'); -- STR_MSG_COMM_SUMCHECK_ERR
INSERT INTO StringTbl VALUES (40104, '通信システムエラーが発生しました。', 'A communication system error occurred.'); -- STR_MSG_COMM_SYSTEM_ERR
INSERT INTO StringTbl VALUES (40105, 'エンジンストップスイッチをRUNにし、メインスイッチをONにしてください。', 'Set the engine stop switch to RUN and turn the ignition on.'); -- STR_MSG_COMM_KILLSW_WARN
INSERT INTO StringTbl VALUES (40106, 'インターフェースボックスを車両に接続し、メインスイッチをONにしてください。\r\nOKを押すと通信を開始します。', 'Connect the interface box to the vehicle and turn the ignition on.\r\nPress OK to start communication.'); -- STR_MSG_COMM_START_INFO
INSERT INTO StringTbl VALUES (40107, '通信ポートが見つかりません。\r\nインターフェースボックスをPCに接続してください。', 'No communication port was found.\r\nConnect the interface box to the PC.'); -- STR_MSG_COMM_NOPORT_ERR
INSERT INTO StringTbl VALUES (40108, '通信ポートを開けません。\r\n他のプログラムが使用している可能性があります。', 'The communication port cannot be opened.\r\nIt may be in use by another program.'); -- STR_MSG_COMM_PORTOPEN_ERR
INSERT INTO StringTbl VALUES (40109, 'インターフェースボックスでエラーが発生しました。\r\n接続し直してもう一度やり直してください。', 'The interface box reported an error.\r\nReconnect it and try again.'); -- STR_MSG_COMM_IFBOX_ERR_2
INSERT INTO StringTbl VALUES (40110, 'ECUから読み込んだデータは選択中の機種のものではありません。\r\nECU: %s', 'The data read from the ECU does not belong to the selected model.\r\nECU: %s'); -- STR_MSG_COMM_MACAUTHENT_ERR
INSERT INTO StringTbl VALUES (40111, 'ECUのセッティングデータが正しくありません。', 'The ECU holds setting data that is not valid.'); -- STR_MSG_COMM_SETDATANG_WARN
INSERT INTO StringTbl VALUES (40112, 'ECUの応答がタイムアウトしました。', 'The ECU did not answer in time.'); -- STR_MSG_COMM_TIMEOVER_ERR
INSERT INTO StringTbl VALUES (40113, 'ECUへのデータ書き込みに失敗しました。', 'Writing the data to the ECU failed.'); -- STR_MSG_COMM_DATAWRITE_ERR
INSERT INTO StringTbl VALUES (40114, '「%s」をECUに書き込みました。', '"%s" was written to the ECU.'); -- STR_MSG_COMM_WRITE_COMPLETE_INFO
INSERT INTO StringTbl VALUES (40115, '新しい設定を反映するため、メインスイッチを一度OFFにしてから再度ONにしてください。', 'Turn the ignition off, then on again, to apply the new settings.'); -- STR_MSG_COMM_ECU_SHUT_WARN
INSERT INTO StringTbl VALUES (40116, 'セッティングデータが正しくないため書き込みできません。', 'The setting data is not valid and cannot be written.'); -- STR_MSG_COMM_SETDATANG_ERR
INSERT INTO StringTbl VALUES (40117, 'ECUから「%s」を読み込みました。', '"%s" was read from the ECU.'); -- STR_MSG_COMM_READ_COMPLETE_INFO
INSERT INTO StringTbl VALUES (40118, 'この機種は既に登録されています。', 'This model is already registered.'); -- STR_MSG_COMM_MACREGIST_ERR
INSERT INTO StringTbl VALUES (40119, 'ECUから機種情報を取得しました。', 'The model information was read from the ECU.'); -- STR_MSG_COMM_GET_COMPLETE_INFO
INSERT INTO StringTbl VALUES (40120, 'ユニット情報を取得しました。\r\n%s', 'The unit information was read.\r\n%s'); -- STR_MSG_COMM_UNIT_COMPLETE_INFO
INSERT INTO StringTbl VALUES (40121, '接続されているユニットは選択中の機種と一致しません。', 'The connected unit does not match the selected model.'); -- STR_MSG_COMM_UNIT_AUTHENT_ERR
INSERT INTO StringTbl VALUES (40122, 'ECUから読み込んだデータは「%s」と同じです。', 'The data read from the ECU is the same as "%s".'); -- STR_MSG_COMM_COMPARED_INFO
INSERT INTO StringTbl VALUES (40123, 'ユニットのシステムエラーが発生しました。', 'A unit system error occurred.'); -- STR_MSG_COMM_UNIT_SYSTEM_ERR
INSERT INTO StringTbl VALUES (40124, 'ユニットが接続されていません。\r\n接続を確認してください。', 'No unit is connected.\r\nCheck the connection.'); -- STR_MSG_COMM_UNIT_CONNECT_ERR
INSERT INTO StringTbl VALUES (40125, 'インターフェースボックスのドライバーがインストールされていません。', 'The interface box driver is not installed.'); -- STR_MSG_COMM_IFBOX_DRIVER_ERR
INSERT INTO StringTbl VALUES (40126, 'ユニットを接続し、メインスイッチをONにしてください。\r\nOKを押すと開始します。', 'Connect the unit and turn the ignition on.\r\nPress OK to start.'); -- STR_MSG_COMM_UNIT_START_INFO
INSERT INTO StringTbl VALUES (40127, 'ECUが別の機種のため、セッティングデータを書き込めません。\r\nECU: %s', 'The setting data cannot be written: the ECU belongs to another model.\r\nECU: %s'); -- STR_MSG_COMM_MACAUTHENT_ERR2
INSERT INTO StringTbl VALUES (40128, 'ECUから読み込んだタブデータが正しくありません。', 'The tab data read from the ECU is not valid.'); -- STR_MSG_COMM_TAB_DATA_ERR
INSERT INTO StringTbl VALUES (40201, '警告範囲外の値があります。\r\n保存しますか？', 'Some values are outside the warning range.\r\nSave anyway?'); -- STR_MSG_SAVE_DATACHECK_WARN
INSERT INTO StringTbl VALUES (40202, 'この名前は初期データの名前です。\r\n別の名前を入力してください。', 'This name belongs to the default data.\r\nEnter another name.'); -- STR_MSG_SAVE_BASEDATA_WARN
INSERT INTO StringTbl VALUES (40203, 'データ名を入力してください。', 'Enter a data name.'); -- STR_MSG_SAVE_NONAME_WARN
INSERT INTO StringTbl VALUES (40204, 'データ名は25文字以内、コメントは1000文字以内で入力してください。', 'The data name must be 25 characters or fewer and the comment 1000 characters or fewer.'); -- STR_MSG_SAVE_LENGTH_WARN
INSERT INTO StringTbl VALUES (40205, '「%s」は既に存在します。\r\n上書きしますか？', '"%s" already exists.\r\nOverwrite it?'); -- STR_MSG_SAVE_OVERWRITE_WARN
INSERT INTO StringTbl VALUES (40206, '変更は保存されていません。\r\n閉じますか？', 'The changes are not saved.\r\nClose anyway?'); -- STR_MSG_SAVE_CANCEL_WARN
INSERT INTO StringTbl VALUES (40207, 'これ以上データを追加できないため、保存すると「%s」を上書きします。', 'No more data can be added, so saving overwrites "%s".'); -- STR_MSG_OPEN_OVERWRITE_WARN
INSERT INTO StringTbl VALUES (40208, 'これ以上データを追加できません。\r\n初期データを編集する前にデータを削除してください。', 'No more data can be added.\r\nDelete some data before editing the default data.'); -- STR_MSG_EDIT_DEFAULT_DATA_ERR
INSERT INTO StringTbl VALUES (40209, '初期データは変更できません。編集内容は新しいデータとして保存します。', 'The default data cannot be changed; the edit is saved as new data.'); -- STR_MSG_EDIT_DEFAULT_DATA_WARN
INSERT INTO StringTbl VALUES (40210, 'これ以上データを保存できません。\r\n先にデータを削除してください。', 'No more data can be saved.\r\nDelete some data first.'); -- STR_MSG_SAVE_DATAMAX_WARN
INSERT INTO StringTbl VALUES (40211, '「{0}」を保存しました。', '"{0}" was saved.'); -- STR_MSG_SAVE_DATA_OK
INSERT INTO StringTbl VALUES (40301, '機種とそのデータをすべて削除します。\r\nよろしいですか？', 'The model and all its data will be deleted.\r\nDo you want to continue?'); -- STR_MSG_DELE_CONFIRM_WARN
INSERT INTO StringTbl VALUES (40302, '機種を削除しました。', 'The model was deleted.'); -- STR_MSG_DELE_SUCCESS_INFO
INSERT INTO StringTbl VALUES (40401, 'データベースが見つかりません。\r\n新しく作成しますか？', 'The database was not found.\r\nCreate a new database?'); -- STR_MSG_PROC_DATABASE_WARN
INSERT INTO StringTbl VALUES (40402, '画面の拡大率が100%ではありません。\r\nディスプレイ設定で文字のサイズを100%（96 DPI）にしてください。一部の画面が正しく表示されないことがあります。', 'The display scaling is not 100%.\r\nSet the text size to 100% (96 DPI) in the display settings, or some screens will not be shown correctly.'); -- STR_MSG_PROC_WIN7_DPI_WARN
INSERT INTO StringTbl VALUES (40403, '画面のDPI設定が96 DPIではありません。\r\n画面のプロパティで「通常のサイズ（96 DPI）」にしてください。一部の画面が正しく表示されないことがあります。', 'The display DPI setting is not 96 DPI.\r\nSet "Normal size (96 DPI)" in the display properties, or some screens will not be shown correctly.'); -- STR_MSG_PROC_WINXP_DPI_WARN
INSERT INTO StringTbl VALUES (40404, 'は既に起動しています。\r\n読み取り専用モードで起動しますか？', ' is already running.\r\nStart in read-only mode?'); -- STR_MSG_PROC_READ_ONLY_WARN
INSERT INTO StringTbl VALUES (40405, '機種が登録されていません。\r\n通常モードで起動して機種を追加してください。', 'No model is registered.\r\nStart the program normally to add a model.'); -- STR_MSG_PROC_NO_DATA_ERR
INSERT INTO StringTbl VALUES (40406, 'これ以上%sを起動できません。', 'No more copies of %s can be started.'); -- STR_MSG_PROC_RUN_MAX_ERR
INSERT INTO StringTbl VALUES (40407, 'データベースを更新できませんでした。\r\n続行しますか？', 'The database could not be updated.\r\nDo you want to continue?'); -- STR_MSG_PROC_DATABASE_UPDATE_WARN
INSERT INTO StringTbl VALUES (40501, '「%s」を読み込めません。', '"%s" cannot be read.'); -- STR_MSG_IMPT_FILEIO_ERR
INSERT INTO StringTbl VALUES (40502, '「%s1」は別の機種のデータです。\r\n%s2 --- %s3 --- %s4', '"%s1" is data of another model.\r\n%s2 --- %s3 --- %s4'); -- STR_MSG_IMPT_IDENTIFY_ERR
INSERT INTO StringTbl VALUES (40503, '「%s」はセッティングデータファイルではありません。', '"%s" is not a setting data file.'); -- STR_MSG_IMPT_SCHEMA_ERR
INSERT INTO StringTbl VALUES (40504, 'インポートしたデータをデータベースに保存できませんでした。', 'The imported data could not be saved in the database.'); -- STR_MSG_IMPT_DATABASE_ERR
INSERT INTO StringTbl VALUES (40505, '「%s1」を「%s2」としてインポートしました。', '"%s1" was imported as "%s2".'); -- STR_MSG_IMPT_FINISH_INFO
INSERT INTO StringTbl VALUES (40506, '「%s」はこの機種と異なるデータ構成です。', '"%s" has a data layout that this model does not use.'); -- STR_MSG_IMPT_FILEFORMAT_ERR
INSERT INTO StringTbl VALUES (40507, 'インポートしたデータは「%s」と同じです。', 'The imported data is the same as "%s".'); -- STR_MSG_IMPT_COMPARED_INFO
INSERT INTO StringTbl VALUES (40601, 'データをエクスポートできませんでした。', 'The data could not be exported.'); -- STR_MSG_EXPT_DB_ACCESS_ERR
INSERT INTO StringTbl VALUES (40602, 'データをエクスポートしました。\r\nエクスポートしたデータをこのPCから削除しますか？', 'The data was exported.\r\nDelete the exported data from this PC?'); -- STR_MSG_EXPT_DEL_QUESTION
INSERT INTO StringTbl VALUES (40603, 'エクスポートしたデータを削除しました。', 'The exported data was deleted.'); -- STR_MSG_EXPT_DEL_FINISH_INFO
INSERT INTO StringTbl VALUES (40604, 'データをエクスポートしました。', 'The data was exported.'); -- STR_MSG_EXPT_FINISH_INFO
INSERT INTO StringTbl VALUES (40605, 'ファイル名がデータ名と異なります。', 'The file name differs from the data name.'); -- STR_MSG_EXPT_NAME_CHANGED
INSERT INTO StringTbl VALUES (40606, 'ファイル名に使えない文字を含むデータ名があり、そのデータはエクスポートしませんでした。', 'Some data names contain characters that a file name cannot hold; that data was not exported.'); -- STR_MSG_EXPT_DATA_CONTAINS_ILLEGAL_CHAR
INSERT INTO StringTbl VALUES (40701, '機種をエクスポートしました。', 'The model was exported.'); -- STR_MSG_MAC_EXPORT_SUCCESS_INFO
INSERT INTO StringTbl VALUES (40702, 'データベースから機種データを読み込めませんでした。', 'The model data could not be read from the database.'); -- STR_MSG_MAC_DB_ACCESS_ERR
INSERT INTO StringTbl VALUES (40703, '機種をエクスポートできませんでした。', 'The model could not be exported.'); -- STR_MSG_MAC_EXPORT_FAILED_ERR
INSERT INTO StringTbl VALUES (40801, '機種を追加しました。', 'The model was added.'); -- STR_MSG_MAC_IMPORT_SUCCESS_INFO
INSERT INTO StringTbl VALUES (40802, 'このファイルは機種ファイルではありません。', 'This file is not a model file.'); -- STR_MSG_MAC_IMPORT_TYPE_ERR
INSERT INTO StringTbl VALUES (40803, '機種ファイルにリビジョン情報がありません。', 'The model file has no revision information.'); -- STR_MSG_MAC_IMPORT_NO_REV_ERR
INSERT INTO StringTbl VALUES (40804, 'この機種ファイルのリビジョンには対応していません。', 'The model file has a revision that this program does not read.'); -- STR_MSG_MAC_IMPORT_REV_MISMATCH_ERR
INSERT INTO StringTbl VALUES (40805, '機種のモニター用ファイルの一部をインポートできませんでした。', 'Some monitor files of the model could not be imported.'); -- STR_MSG_MAC_IMPORT_PROFILE_INFO
INSERT INTO StringTbl VALUES (40806, '機種ファイルに機種設定がありません。', 'The model file holds no model settings.'); -- STR_MSG_MAC_IMPORT_NO_JSON_ERR
INSERT INTO StringTbl VALUES (40807, 'ファイルの機種設定を読み込めません。', 'The model settings in the file cannot be read.'); -- STR_MSG_MAC_IMPORT_DESERIALIZE_ERR
INSERT INTO StringTbl VALUES (40808, 'この機種は既に登録されています。', 'This model is already registered.'); -- STR_MSG_MAC_IMPORT_EXISTING_INFO
INSERT INTO StringTbl VALUES (50101, 'スライダー入力', 'Slider Input'); -- STR_POPUP_SCROLL_INPUT
INSERT INTO StringTbl VALUES (50102, '範囲設定', 'Set Range'); -- STR_POPUP_AREA_SETTING
INSERT INTO StringTbl VALUES (50103, 'CANアダプターを車両に接続し、メインスイッチをONにしてください。\r\nOKを押すと通信を開始します。', 'Connect the CAN adapter to the vehicle and turn the ignition on.\r\nPress OK to start communication.'); -- STR_MSG_CAN_START_INFO
INSERT INTO StringTbl VALUES (50104, 'CANアダプターを開けません。\r\nPCとの接続を確認してください。', 'The CAN adapter cannot be opened.\r\nCheck its connection to the PC.'); -- STR_MSG_CAN_OPEN_ERR
INSERT INTO StringTbl VALUES (50105, 'CANアダプターが接続されていません。', 'No CAN adapter is connected.'); -- STR_MSG_CAN_NOT_CONNECT
INSERT INTO StringTbl VALUES (50106, 'コピー', 'Copy'); -- STR_POPUP_COPY
INSERT INTO StringTbl VALUES (50107, '貼り付け', 'Paste'); -- STR_POPUP_PASTE
INSERT INTO StringTbl VALUES (50108, '横方向に補間', 'Interpolate Horizontally'); -- STR_POPUP_XINTER
INSERT INTO StringTbl VALUES (50109, '縦方向に補間', 'Interpolate Vertically'); -- STR_POPUP_YINTER
INSERT INTO StringTbl VALUES (50110, '補間', 'Interpolate'); -- STR_POPUP_LINTER
INSERT INTO StringTbl VALUES (50111, 'オフセット', 'Offset'); -- STR_POPUP_OFFSET_SETTING
INSERT INTO StringTbl VALUES (50112, '編集前の値に戻す', 'Restore Unedited Value'); -- STR_POPUP_RESTORE_TO_UNEDITED_VALUE
INSERT INTO StringTbl VALUES (50201, '通信ライン', 'Communication Line'); -- STR_MSG_COMM_LINE
INSERT INTO StringTbl VALUES (50202, 'Kライン', 'K-line'); -- STR_MSG_KLINE
INSERT INTO StringTbl VALUES (50203, 'CAN', 'CAN'); -- STR_MSG_CAN
INSERT INTO StringTbl VALUES (50204, 'OK', 'OK'); -- STR_MSG_OK
INSERT INTO StringTbl VALUES (50205, '自動', 'Auto'); -- STR_MSG_AUTO
INSERT INTO StringTbl VALUES (50206, '自動（Kライン）', 'Auto (K-line)'); -- STR_MSG_AUTO_KLINE
INSERT INTO StringTbl VALUES (50207, '自動（CAN）', 'Auto (CAN)'); -- STR_MSG_AUTO_CAN
INSERT INTO StringTbl VALUES (50301, 'タブ設定', 'Tab Settings'); -- STR_EDIT_OPTION_SET_TAB
INSERT INTO StringTbl VALUES (50302, 'タブ名', 'Tab'); -- STR_EDIT_OPTION_TAB_NAME
INSERT INTO StringTbl VALUES (50303, '表示', 'Show'); -- STR_EDIT_OPTION_TAB_DISPLAY
INSERT INTO StringTbl VALUES (50304, '配置', 'Position'); -- STR_EDIT_OPTION_TAB_LOCATION
INSERT INTO StringTbl VALUES (50305, 'CSV出力', 'CSV Export'); -- STR_EDIT_OPTION_TAB_EXPORT
INSERT INTO StringTbl VALUES (50306, 'タブ順', 'Tab Order'); -- STR_EDIT_OPTION_TAB_ORDER
INSERT INTO StringTbl VALUES (50307, 'タブ順設定...', 'Set Tab Order...'); -- STR_EDIT_OPTION_SET_TAB_ORDER
INSERT INTO StringTbl VALUES (50308, 'OK', 'OK'); -- STR_EDIT_OPTION_OK
INSERT INTO StringTbl VALUES (50309, 'キャンセル', 'Cancel'); -- STR_EDIT_OPTION_CANCEL
INSERT INTO StringTbl VALUES (50401, '2段表示', 'Two-stage View'); -- STR_TAB_ORDER_TWO_STAGE
INSERT INTO StringTbl VALUES (50402, '上段', 'Upper'); -- STR_TAB_ORDER_FIRSTSTAGE
INSERT INTO StringTbl VALUES (50403, '下段', 'Lower'); -- STR_TAB_ORDER_SECONDSTAGE
INSERT INTO StringTbl VALUES (50404, '先頭へ', 'Top'); -- STR_TAB_ORDER_MOVETOP
INSERT INTO StringTbl VALUES (50405, '上へ', 'Up'); -- STR_TAB_ORDER_MOVEUP
INSERT INTO StringTbl VALUES (50406, '下へ', 'Down'); -- STR_TAB_ORDER_MOVEDOWN
INSERT INTO StringTbl VALUES (50407, '末尾へ', 'Bottom'); -- STR_TAB_ORDER_MOVEBOTTOM
INSERT INTO StringTbl VALUES (50408, 'OK', 'OK'); -- STR_TAB_ORDER_OK
INSERT INTO StringTbl VALUES (50409, 'キャンセル', 'Cancel'); -- STR_TAB_ORDER_CANCEL
INSERT INTO StringTbl VALUES (50501, '比較するデータ', 'Data to compare with'); -- STR_FORM_COMPARE_DATANAME
INSERT INTO StringTbl VALUES (50502, '比較', 'Compare'); -- STR_FORM_DO_COMPARE
INSERT INTO StringTbl VALUES (50503, '閉じる', 'Close'); -- STR_FORM_EXIT
INSERT INTO StringTbl VALUES (50504, 'データに違いがあります。', 'The data differs.'); -- STR_FORM_DIFFERENTDATA
INSERT INTO StringTbl VALUES (50505, 'データは同じです。', 'The data is the same.'); -- STR_FORM_SAMEDATA
INSERT INTO StringTbl VALUES (50601, '出力', 'Export'); -- STR_SELECT_EXPORT_FORM_EXPORT
INSERT INTO StringTbl VALUES (50602, 'データエクスポート', 'Export Data'); -- STR_SELECT_EXPORT_FORM_DATA_EXPORT
INSERT INTO StringTbl VALUES (50603, 'すべて選択', 'Select All'); -- STR_SELECT_EXPORT_FORM_SELECT_ALL
INSERT INTO StringTbl VALUES (50604, 'すべて解除', 'Clear All'); -- STR_SELECT_EXPORT_FORM_CLEAR_ALL
INSERT INTO StringTbl VALUES (50605, 'キャンセル', 'Cancel'); -- STR_SELECT_EXPORT_FORM_CANCEL
INSERT INTO StringTbl VALUES (50606, 'OK', 'OK'); -- STR_SELECT_EXPORT_FORM_OK
INSERT INTO StringTbl VALUES (50607, '出力先フォルダー', 'Export folder'); -- STR_SELECT_EXPORT_FORM_EXPORT_FOLDER
INSERT INTO StringTbl VALUES (50701, 'ライブモニター', 'Live Monitor'); -- STR_MONITOR_FORM_TITLE
