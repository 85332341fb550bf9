/*
 * Holds the program's shared constants: Win32 message, device and file-access values, in-house
 * return and key codes, menu command codes, model strings, size and retry limits, and the Japanese
 * texts shown in message boxes. The constants are used through the type name; TmpFileName and
 * SaveFielName are the only instance members and start empty. Many texts are fragments that start
 * with a particle or end with a label such as "MsgID = ", so a name, number or detail is joined
 * before or after them when shown.
 */
using System;
namespace Wireless232c_SetupTool
{
    /// <summary>
    /// The class has no access modifier, so it is internal to this assembly.
    /// </summary>
    class Def
    {
        #region 基本定義
        /// <summary>
        /// Together with SC_CLOSE this matches the Win32 system-command message that asks a window
        /// to close.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x112;
        public const int SC_CLOSE = 0xF060;
        /// <summary>
        /// Instance fields, unlike the constants around them, so each Def object holds its own
        /// copy.
        /// </summary>
        public string TmpFileName = "";
        public string SaveFielName = "";

        /* Device */
        public const int DIGCF_PRESENT = 0x2;
        /// <summary>
        /// These carry the Win32 values of the same names, for device enumeration and
        /// CreateFile-style calls, and must stay equal to the API's numbers.
        /// </summary>
        public const int DIGCF_DEVICEINTERFACE = 0x10;
        public const int FILE_ATTRIBUTE_NORMAL = 0x80;
        public const int FILE_FLAG_OVERLAPPED = 0x40000000;
        public const int FILE_SHARE_READ = 0x00000001;
        public const int FILE_SHARE_WRITE = 0x00000002;
        /// <summary>
        /// Typed UInt32 because 0x80000000 is above int.MaxValue; GENERIC_WRITE shares the type so
        /// the two combine with |, giving 0xC0000000 for read and write.
        /// </summary>
        public const UInt32 GENERIC_READ = 0x80000000;
        public const UInt32 GENERIC_WRITE = 0x40000000;
        public const int OPEN_EXISTING = 3;
        public const int INVALID_HANDLE_VALUE = -1;
        public const int ERROR_NO_MORE_ITEMS = 0x00000103;
        public const int ERROR_INSUFFICIENT_BUFFER = 0x0000007A;

        /* メモリ */
        public const int LMEM_FIXED = 0x0000;
        #endregion

        #region Error
        public const int E_OUTOFMEMORY = 0x0e;
        #endregion

        #region 関数戻り値
        /// <summary>
        /// OK is 1 and NG is 0, while CValueFile methods return 0 for success and negatives for
        /// failure, so results from the two sets must not be compared with each other.
        /// </summary>
        public const int OK = 1;
        public const int NG = 0;
        public const int CANCEL = -1;

        public const int ON = 1;
        public const int OFF = 0;

        /// <summary>
        /// TRUE, FALSE and NULL are plain ints; NULL is the number 0, not a null reference.
        /// </summary>
        public const int TRUE = 1;
        public const int FALSE = 0;

        public const int NULL = 0;
        #endregion

        #region 入力キー定義
        /// <summary>
        /// Function keys run from 1 to 12, written in hex up to 9 and in decimal after, with no gap
        /// in the sequence.
        /// </summary>
        public const int FNKEY_1 = 0x01;
        public const int FNKEY_2 = 0x02;
        public const int FNKEY_3 = 0x03;
        public const int FNKEY_4 = 0x04;
        public const int FNKEY_5 = 0x05;
        public const int FNKEY_6 = 0x06;
        public const int FNKEY_7 = 0x07;
        public const int FNKEY_8 = 0x08;
        public const int FNKEY_9 = 0x09;
        public const int FNKEY_10 = 10;
        public const int FNKEY_11 = 11;
        public const int FNKEY_12 = 12;

        /// <summary>
        /// Each TRKEY value equals the number in its name without leading zeros, as TRKEY_00110 is
        /// 110.
        /// </summary>
        public const int TRKEY_00110 = 110;
        public const int TRKEY_00120 = 120;
        public const int TRKEY_00210 = 210;
        public const int TRKEY_00220 = 220;
        public const int TRKEY_00230 = 230;
        public const int TRKEY_00240 = 240;
        public const int TRKEY_00250 = 250;

        public const int TRKEY_00310 = 310;
        #endregion

        #region メニュー画面
        /// <summary>
        /// Menu codes are grouped by thousands: 1xxx new file, 2xxx open, 3001 and 4001 exit with
        /// and without saving, 5xxx save, 6xxx recent files, 7000 settings, 8000 back, 9000 quit;
        /// within a group the low digits choose the entry, as 1001 for device registration and 1002
        /// for equipment registration.
        /// </summary>
        public const int MKEY_新規作成_装置登録 = 1001;
        public const int MKEY_新規作成_設備登録 = 1002;

        public const int MKEY_開く_装置登録 = 2001;
        public const int MKEY_開く_設備登録 = 2002;

        public const int MKEY_SAVE_EXIT = 3001;
        public const int MKEY_NON_SAVE_EXIT = 4001;

        public const int MKEY_上書き保存 = 5000;
        public const int MKEY_名前を付けて保存 = 5001;

        public const int MKEY_最近使ったファイル1 = 6000;
        public const int MKEY_最近使ったファイル2 = 6001;

        public const int MKEY_環境設定 = 7000;

        public const int MKEY_戻る = 8000;
        public const int MKEY_終了 = 9000;

        #endregion

        #region RF-IO型番
        /// <summary>
        /// The four model strings differ only in the DM or DT part and the 80 or 40 ending.
        /// </summary>
        public const string RFIO_DM_80_STR = "RFIO-DM-80";
        public const string RFIO_DM_40_STR = "RFIO-DM-40";
        public const string RFIO_DT_80_STR = "RFIO-DT-80";
        public const string RFIO_DT_40_STR = "RFIO-DT-40";
        #endregion

        #region Massage 内部定義

        /* データサイズ */
        public const UInt16 MAX_DATA_SIZE_C = 1024;

        /* バッファサイズ */
        public const UInt16 MAX_BUFF_SIZE_C = 2048;

        /* リトライ回数 */
        public const UInt16 MAX_RETRY_C = 5;
        #endregion

        #region メッセージボックス表示 2014.10.03 Info
        /* インフォーメーション */
        public const string _SM001 = "メッセージ";
        public const string _SM002 = "エラーメッセージ";
        /// <summary>
        /// This text appears again as _MS_029, as do _MS_016 and _MS_041, and _MS_019 and _MS_036,
        /// so a change in wording must be made in both members of each pair.
        /// </summary>
        public const string _MS_005 = "自動配線が終了しました。";
        public const string _MS_006 = "配線設計を構築します、よろしいですか？";
        public const string _MS_016 = "プログラムを終了します、メニュー画面へは戻れません。";
        public const string _MS_017 = "プログラムを終了します、よろしいですか？";
        public const string _MS_019 = "登録します。よろしいですか？";
        public const string _MS_020 = "自動配線を実行しますか？";
        public const string _MS_021 = "パターン_登録";
        public const string _MS_022 = "正常終了";
        public const string _MS_023 = "エラー終了";
        /// <summary>
        /// Begins with the particle "を", so a file or item name goes in front of it; the \n\r
        /// inside breaks the line.
        /// </summary>
        public const string _MS_024 = "を使用して、\n\r設備の編集を行います。";

        public const string _MS_025 = "フォルダ名を指定してください。";
        public const string _MS_026 = "ファイル名を指定してください。";
        /// <summary>
        /// Begins with a space and "は", so a name goes first, and the joined text reads that the
        /// named item does not exist.
        /// </summary>
        public const string _MS_027 = " は、存在していません。";
        public const string _MS_029 = "自動配線が終了しました。";
        public const string _MS_030 = "を使用して、\n\r無線装置グループの編集を行います。";
        public const string _MS_031 = "選択された行を削除します。";
        public const string _MS_033 = "構築が終了しました。";
        public const string _MS_034 = "組合せ再構築をおこないます、よろしいですか？";
        public const string _MS_035 = "を、削除します。よろしいですか？";
        public const string _MS_036 = "登録します。よろしいですか？";
        public const string _MS_037 = "新規ファイルを、保存しますか？";
        public const string _MS_038 = "保存してよろしいですか？";
        /// <summary>
        /// The \r\n breaks and leading spaces line up one explanation per dialog button; in _MS_042
        /// Yes saves and quits, No quits without saving and Cancel takes the action back.
        /// </summary>
        public const string _MS_039 = "終了しますか？\r\n     はい：メニュー画面へ戻ります。\r\n  いいえ：操作を取り消します。";
        public const string _MS_040 = "変更がありますが、保存しなくてよろしいですか？\r\n           OK：保存せずメニュー画面へ戻ります。\r\nキャンセル：操作を取り消します。";
        public const string _MS_041 = "プログラムを終了します、メニュー画面へは戻れません。";
        public const string _MS_042 = "変更がありますが、保存しますか？\r\n         はい：保存して終了します。\r\n      いいえ：保存せず終了します。\r\nキャンセル：操作を取り消します。";
        public const string _MS_044 = "NET Freamwork v3.5 ダウンロード";
        public const string _MS_045 = "Acces 2007 runtime ダウンロード";
        public const string _MS_046 = "通信ポートのオープンが終了しました。";
        public const string _MS_047 = "新規ファイルを保存します、よろしいですか？\r\n           OK：はい。\r\nキャンセル：操作を取り消します。";
        public const string _MS_048 = "新規ファイルを保存しませんが、よろしいですか？";
        public const string _MS_049 = "終了する前に、新規ファイル保存しますか？ \r\n         はい：保存します。\r\n      いいえ：保存しません。\r\nキャンセル：操作を取り消します。";
        public const string _MS_050 = "を使用して、\n\r設備の書き込みを行います。";
        public const string _MS_051 = "を使用して、処理をおこないます。";
        public const string _MS_053 = "使用組合せ登録のチェックが変更されていますので、\r\n使用組合せ登録が必要です。\r\n変更をキャンセルして操作を続行しますか？\r\n         はい：変更をキャンセルして続行します。\r\n      いいえ：操作を取り消します。";
        #endregion
        #region エラー 2014.10.03 Info
        /// <summary>
        /// Ends with a colon, so the error detail is appended after it.
        /// </summary>
        public const string _ER_002 = "データベースへ保存エラー:";
        public const string _ER_003 = "テキストボックス 入力エラー。";
        public const string _ER_008 = "受信タイムアウトが発生しました。";
        public const string _ER_009 = "受信エラーが発生しました。";
        public const string _ER_012 = "保存エラー";
        public const string _ER_013 = "最近使ったファイル履歴保存エラー";
        public const string _ER_014 = "大変申し訳ありません。\n\r 例外を検知しました。正常に動作出来ない可能性があります。";
        /// <summary>
        /// Ends with "MsgID = ", so the message ID is appended; _ER_019 and _WR_096 are built the
        /// same way.
        /// </summary>
        public const string _ER_018 = "受信タイムアウトが発生しました。MsgID = ";
        public const string _ER_019 = "受信エラーが発生しました。MsgID = ";
        public const string _ER_020 = "設定エラーです。";
        public const string _ER_022 = "Microsoft .NET Framework v3.5がインストールされてません。";
        public const string _ER_023 = "新規登録では、キャンセルはできません。";
        public const string _ER_024 = "これ以上の登録はできません。(スロット数オーバー)";
        public const string _ER_025 = "ファイルが、選択されていません。";
        /// <summary>
        /// The limit of 30 slots is written into the text itself, here and in _ER_027, so both must
        /// change if that limit does.
        /// </summary>
        public const string _ER_026 = " は、\r\nスロット数が最大数(30)を越えていますので、使用できません。";
        public const string _ER_027 = " スロット数が最大数(30)を越えています。\r\n編集し直してください。";
        public const string _ER_028 = "設定されたデータに誤りがあります。\r\n確認してください。";
        public const string _ER_999 = "Runtime error";
        #endregion
        #region ワーニング 2014.10.03 Info
        public const string _WR_001 = "これ以上の登録はできません。";
        public const string _WR_007 = "ビット数が足りません。";
        public const string _WR_008 = "無線装置がありません、追加メニューで登録をしてください。";
        public const string _WR_013 = "無線装置(制御無線機側)は、必ず使用組合せのチェックが必要です。";
        public const string _WR_014 = "無線装置(端末無線機側)は、必ず１台以上の使用組合せのチェックが必要です。";
        public const string _WR_031 = "指定されたデバイスが検索できませんでした。";
        public const string _WR_032 = "Microsoft .NET Framework v3.5がインストールされてません。\r\nはいを押すとダウンロードできます。\n\rいいえを押すと終了。";
        public const string _WR_033 = "Microsoft Access 2007 runtimeがインストールされてません。\r\nはいを押すとダウンロードできます。\n\rいいえを押すと終了。";
        public const string _WR_035 = "指定された無線装置グループ保存ホルダは存在しません。";
        public const string _WR_036 = "指定された設備設定保存ホルダは存在しません。";
        public const string _WR_040 = "RFIO装置登録にデータがありません。－ ";
        /// <summary>
        /// The accepted range of 1 to 240 appears here only as text.
        /// </summary>
        public const string _WR_042 = "1～240までの数値を入力してください。";
        public const string _WR_043 = "登録が正しくありません、確認してください";
        public const string _WR_044 = "指定されたフォルダは使用できません。";
        public const string _WR_046 = "を作成し、\n\r設備への登録を行います。";
        public const string _WR_047 = "ファイル名に使用できない文字が使われています。";
        public const string _WR_050 = "を無線装置グループへ登録します。";
        public const string _WR_052 = "を使用して、\n\r設備登録の編集を行います。";
        public const string _WR_053 = "を使用して、\n\r無線装置グループ登録の編集を行います。";
        public const string _WR_054 = "パラメータ登録データが検索できませんでした。";
        /// <summary>
        /// Same text as _WR_060, and _WR_056 matches _WR_061; both state the pattern number range
        /// of 1 to 30.
        /// </summary>
        public const string _WR_055 = "出力パターン番号は、1-30で指定してください。";
        public const string _WR_056 = "出力パターン番号を入れ直してください。";
        public const string _WR_057 = "出力データを設定してください";
        /// <summary>
        /// Starts with "は", so an item name goes first; the text says no more than two may be
        /// registered.
        /// </summary>
        public const string _WR_058 = "は、2つ登録されていますので、これ以上の登録はできません。";
        public const string _WR_059 = "選択は、一端子ずつになります";
        public const string _WR_060 = "出力パターン番号は、1-30で指定してください。";
        public const string _WR_061 = "出力パターン番号を入れ直してください。";
        public const string _WR_062 = "配線先に追加されます、よろしいですか？";
        public const string _WR_063 = "：選択されたファイルが存在しません。";
        public const string _WR_064 = "削除する行が選択されてません。";
        /// <summary>
        /// Same text as _WR_067.
        /// </summary>
        public const string _WR_065 = "制御無線機は削除できません。";
        public const string _WR_067 = "制御無線機は削除できません。";
        public const string _WR_068 = "削除できません。\n\r最低１個の端末無線機は必要です。";
        public const string _WR_069 = "端末無線機を削除します、よろしいですか？";
        public const string _WR_072 = "無線装置グループ登録にデータがありません。－ ";
        public const string _WR_073 = "既に配線の設定があります。";
        public const string _WR_074 = "入力または、出力端子設定がありません。";
        public const string _WR_075 = "設備登録がありません。";
        public const string _WR_079 = "構成にチェックを入れてから実行してください";
        public const string _WR_080 = "制御無線機は外せません。";
        public const string _WR_081 = "外せません。\n\r最低１個の端末は必要です。";
        public const string _WR_082 = " 登録されているデータがありません。\r\nまず装置構成をおこなってください。";
        public const string _WR_083 = "番目の名前は、既に使用されています。";
        public const string _WR_084 = "配線先をこれ以上追加することはできません。";
        public const string _WR_085 = "配線元の指定がありません。";
        public const string _WR_086 = "表の範囲を越えます、選択をやり直してください。";
        public const string _WR_087 = "配線元と配線先が登録されている行を選択してください。";
        public const string _WR_088 = "選択をやり直してください。";
        public const string _WR_089 = "は、使用出来ませんでした。";
        public const string _WR_090 = " 制御無線機の登録がありません。登録をしてください。";
        public const string _WR_091 = " 装置組合せのデータがありません。\r\n装置組合せをおこなってください。";
        public const string _WR_093 = "中継器チャネル変更完了。";
        public const string _WR_094 = "通信ポートがオープしていません。\r\n通信オープンボタンを押してオープンしてください。";
        public const string _WR_095 = "書き込む項目が選択されていません。";
        public const string _WR_096 = "送信先に接続できませんでした。 MsgID = ";
        public const string _WR_097 = "登録数が足りません。";
        public const string _WR_098 = "端末無線機の登録がありません。";
        public const string _WR_099 = "端子接続がありません。\r\n端子接続を行ってください。";
        public const string _WR_100 = "配線設定データが上限を越えました。";
        public const string _WR_103 = "出力制御の登録がありません、登録をしてください。";
        public const string _WR_104 = "現在、仮想ポート初期化は、未サポートです。";
        public const string _WR_105 = "制御無線装置IDがありません。登録をしてください。";
        public const string _WR_106 = "端末無線装置IDがありません。登録をしてください。";
        public const string _WR_107 = "Microsoft Access 2007 runtimeがインストールされてません。";
        /// <summary>
        /// In this question Yes stops the writing and No continues it.
        /// </summary>
        public const string _WR_108 = "書き込みでエラーが発生しました、中断しますか？\r\n     はい：中断します。\r\n  いいえ：続行します。";
        /// <summary>
        /// Follows a file name; Yes overwrites the file and No lets the user change the name.
        /// </summary>
        public const string _WR_109 = "は、\n\r登録されていますが、上書きをしますか？\r\n     はい：上書きをします。\r\n  いいえ：ファイル名を変更します。";
        public const string _WR_110 = "：指定されたファイルは存在しません。";
        public const string _WR_111 = "制御無線機の前には挿入できません。";
        public const string _WR_112 = "へ、保存します。";
        public const string _WR_113 = "上書き保存はできません。";
        public const string _WR_114 = "指定された名称は、すでに使用されています。別な名称に変更してください。";
        public const string _WR_115 = "終了しました。";
        public const string _WR_116 = " を生成しました。";
        public const string _WR_117 = " に該当する型式番号は、ありません。";
        public const string _WR_118 = "入力に誤りがあります。\r\n入れ直してください。";
        public const string _WR_119 = "メニューから接続をおこなう必要があります。";
        public const string _WR_120 = "接続がされてません。";
        #endregion
    }
}
