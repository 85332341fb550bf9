/*
 * Keeps one line of text in a Shift_JIS file in the process's current working directory.
 * CValueFileInit must run first: it fixes the full path and creates an empty file if there is
 * none, and CValueFileWrite and CValueFileRead return -1 while that file is missing. A write
 * replaces the whole file with one line under a per-instance lock, and a read returns only the
 * first line. Each method reports through an int code, 0 for success and negative for failure,
 * instead of throwing.
 */
using System;
using System.Text;
using System.IO;

namespace Wireless232c_SetupTool
{
    public class CValueFile
    {
        /***************************************************************************
           定義宣言
        * **************************************************************************/
        #region 共有プロパティ
        private bool IsStart;       // 起動済みかどうか

        private object m_SyncObj;  // 排他制御用のオブジェクト
        private string m_Folder;    // 対象フォルダ

        /// <summary>
        /// Full path set by CValueFileInit; while it is still "", File.Exists is false, so Write
        /// and Read return -1.
        /// </summary>
        private string m_FileName = "";    // 対象ファイル名

        #endregion

        #region コンストラクタ（初期化）
        /**********************************************************************
         コンストラクタ（初期化）
        **********************************************************************/
        public CValueFile()
        {
            // The field has no initializer, so this test always passes and each instance gets its
            // own lock object.
            if (m_SyncObj == null)             // 排他制御用のオブジェクト
                m_SyncObj = new object();

            m_Folder = "";              //  フォルダ名
            m_FileName = "";            // ファイル名
        }

        /**********************************************************************
            初期化
        **********************************************************************/
        public int CValueFileInit(string _FileName)
        {
            int iStatusCd = 0;

            StreamWriter objStreamWriter1 = null;
            try
            {
                //初期化    
                m_Folder = Directory.GetCurrentDirectory();

                // The name is joined with a backslash as given, so "val.txt" becomes the working
                // directory followed by "\val.txt".
                m_FileName = m_Folder + "\\" + _FileName;

                // Opening with append set to false creates a zero-length file, and the finally
                // block closes it at once, so nothing is written; an existing file is left
                // untouched.
                if (!File.Exists(m_FileName))                                       //ファイルが存在しない場合
                    objStreamWriter1 = new StreamWriter(m_FileName, false, System.Text.Encoding.GetEncoding("Shift_JIS"));	// 書き込みOpen
            }
            catch (Exception)
            {
                // Any exception, including one from creating the file, gives -1.
                iStatusCd = -1;
            }
            finally
            {
                if (objStreamWriter1 != null)
                {
                    //後片付け
                    try
                    {
                        objStreamWriter1.Close();
                    }
                    catch
                    {
                    }
                    try
                    {
                        objStreamWriter1.Dispose();
                    }
                    catch
                    {
                    }
                    objStreamWriter1 = null;
                }
            }
            return iStatusCd;
        }

        ~CValueFile()
        {

        }
        #endregion

        /**********************************************************************
            情報をファイルに書き込む
        **********************************************************************/
        public int CValueFileWrite(string _strW_1)
        {
            int iStatusCd = 0;
            // The writer is opened with append set to false, so each call truncates the file and
            // leaves only this one line plus a newline.
            StreamWriter objStreamWriter1 = null;
            // The lock holds from the open to the close, so writes through the same object do not
            // meet on the file.
            lock (m_SyncObj)
            try
            {
                // Write never creates the file. Return codes are -1 for a missing file, -2 for a
                // failed WriteLine or closing flush, -3 for a failed open, and 0 otherwise.
                if (!File.Exists(m_FileName))
                    iStatusCd = -1;
                else
                {
                    //初期化
                    objStreamWriter1 = new StreamWriter(m_FileName, false, System.Text.Encoding.GetEncoding("Shift_JIS"));	// 書き込みOpen


                    // m_SyncObj is per instance, so the locks order writes only through the same
                    // CValueFile object.
                    lock (m_SyncObj)
                    {
                        // The inner lock is taken by the thread already holding the outer one;
                        // .NET monitors are re-entrant, so it does not block.
                        try
                        {
                            objStreamWriter1.WriteLine(_strW_1);
                        }
                        catch (Exception)
                        {
                            iStatusCd = -2;
                        }
                    }
                }
            }
            catch
            {
                // Reached when opening the writer throws, for example if another process holds the
                // file.
                iStatusCd = -3;
            }
            finally
            {
                if (objStreamWriter1 != null)
                {
                    //後片付け
                    try
                    {
                        objStreamWriter1.Close();
                    }
                    catch
                    {
                        // Close flushes buffered text, so a write failure can surface here and
                        // turn an earlier 0 into -2.
                        iStatusCd = -2;
                    }
                    try
                    {
                        objStreamWriter1.Dispose();
                    }
                    catch
                    {
                    }
                    objStreamWriter1 = null;
                }
            }
            return iStatusCd;

        }

        /**********************************************************************
            情報をファイルから読み込む
         **********************************************************************/
        public int CValueFileRead(ref string _strR)
        {
            int iStatusCd = 0;

            StreamReader sr = null;


            try
            {
                // The read takes no lock on m_SyncObj.
                if (!File.Exists(m_FileName))
                    iStatusCd = -1;
                else
                {
                    sr = new StreamReader(m_FileName, System.Text.Encoding.GetEncoding("Shift_JIS"));
                    // For the zero-length file made by CValueFileInit, ReadLine returns null, so
                    // _strR becomes null with status 0; on -1 or a failed open, _strR keeps the
                    // caller's value.
                    _strR = sr.ReadLine();
                }
            }
            catch
            {
                iStatusCd = -2;
            }
            finally
            {
                if (sr != null)
                {
                    //後片付け
                    try
                    {
                        sr.Close();
                    }
                    catch
                    {
                    }
                    try
                    {
                        sr.Dispose();
                    }
                    catch
                    {
                    }
                    sr = null;
                }
            }
            return iStatusCd;
        }

    }
}
