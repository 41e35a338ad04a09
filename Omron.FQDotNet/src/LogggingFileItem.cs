/*
 * Keeps the logging settings for measurement-data CSV files and image folders, and builds the data
 * file's folder and name from those settings. Turning IsLoggingDataEnable on, or changing
 * LoggingDataFilePath or LoggingDataFileName while it is on, calls SetLoggingDataFile. That method
 * first sets LoggingDataFileFullPath (the folder plus a backslash, creating the folder) and then
 * LoggingDataFileFullName. The name is either the given ".csv" name or the given prefix joined to
 * a timestamp. SetLoggingImgFilePath creates the image folders, and FileComparer orders FileInfo
 * objects by name, descending.
 */
using Omron.FQDotNet.Properties;
using Omron.Evtarel.Modules.SmartMotion.Communicate;
using System;
using System.Collections;
using System.IO;


namespace Omron.FQDotNet
{
    // ロギング機能のクラス

    // -------------------------------------------------------------------
    //  ロギングファイルデータ
    // -------------------------------------------------------------------
    public class LogggingFileItem
    {
        // vision comm を宣言
        private VisionComm communicater;

        // ロギングで使われている変数
        private String loggingDataFilePath = string.Empty;
        private string loggingImageFileName = "img";
        /// <summary>
        /// Empty by default, so a generated name is the timestamp alone, with no prefix and no
        /// joining underscore.
        /// </summary>
        private string loggingDataFileName = "";
        private int fieldValueIndex = 0;
        private int decimalValueIndex = 0;
        /// <summary>
        /// Gate checked by SetLoggingDataFile; while it is false, changing the folder or file name
        /// only stores the value and builds no path or name.
        /// </summary>
        private bool isLoggingDataEnable = false;
        private bool isUseTotalResult = false;

        // ----------------------------------------------
        //  コンストラクタ
        // ----------------------------------------------
        public LogggingFileItem( VisionComm comm )
        {
            this.communicater = comm;
        }

        // ----------------------------------------------
        //  プロパティ
        // ----------------------------------------------
        public VisionComm Communicater
        {
            set
            {
                communicater = value;
            }
        }

        // ロギングデータファイルパス (計測値用）
        public string LoggingDataFileFullPath { get; set; }
        // ロギングデータファイル名（計測値用）
        public string LoggingDataFileFullName { get; set; }

        // フィールド区切り文字（データロギング用）
        public int FieldValueIndex
        {
            get { return this.fieldValueIndex; }
            set{ this.fieldValueIndex = value; }
        }

        // 小数点文字（データロギング用）
        public int DecimalValueIndex
        {
            get { return this.decimalValueIndex; }
            set{this.decimalValueIndex = value; }
        }

        // ロギングデータ取得管理フラグ
        public bool IsLoggingDataEnable
        {
            get{ return isLoggingDataEnable;}

            // Turning the flag on builds the path and name at once with isSceneSwitch false;
            // turning it off leaves the last LoggingDataFileFullPath and LoggingDataFileFullName
            // in place.
            set{
                    isLoggingDataEnable = value;
                    if (isLoggingDataEnable) SetLoggingDataFile(false);
                }
        }
        // ロギングデータを保存するフォルダ
        public string LoggingDataFilePath
        {
            get { return loggingDataFilePath;}

            // A new folder while logging is on also yields a fresh timestamped file name, because
            // SetLoggingDataFile always rebuilds both.
            set{
                    loggingDataFilePath = value;
                    if (isLoggingDataEnable) SetLoggingDataFile(false);
                }
        }


        // 画像ロギングデータファイルパス
        public string LoggingImgFileFullPath { get; set; }
        // イメージファイル名
        public string LoggingImageFileName
        {
            get { return loggingImageFileName; }
            set { loggingImageFileName = value; }
        }

        // ロギングデータファイル名を保存
        public string LoggingDataFileName
        {
            get { return loggingDataFileName; }

            set
            { loggingDataFileName = value;
                // A name that ends in ".csv" is used as the file name as it is.
                if (isLoggingDataEnable) { SetLoggingDataFile(false); }
            }
        }

        // 集計結果使用管理フラグ
        public bool IsUseTotalResult
        {
            get { return isUseTotalResult; }
            set { isUseTotalResult = value; }
        }

        // フォルダチェックと生成 
        public static void CreateFloder(string folderName)
        {
            // Every exception is swallowed, so a caller cannot tell whether the folder exists
            // after the call returns.
            try
            {
                //フォルダ存在しているかチェック、なかったら生成
                if (!System.IO.Directory.Exists(folderName))
                {
                    System.IO.Directory.CreateDirectory(folderName);
                }

            }
            catch { }   // これが無いと、ネットワーク関係およびシステム上使えないディレクトリがある場合
                        // UI Threadで例外が発生して通信が切れてしまう
        }

        // 不正文字をアンダースコアに置き換えする
        public static void FileNameValid(ref string name)
        {
            // Spaces become underscores, but each of these characters is removed outright; for
            // example "a b:c" becomes "a_bc". Null or empty input comes back as an empty string.
            string[] Delimiter = { "/", "\\", ":", ",", "*", "?", "\"", "<", ">", "|" };
            int i;

            if (string.IsNullOrEmpty(name))
            {
                name = string.Empty;
                return;
            }
            if (name.Contains(" "))
            {
                name = name.Replace(" ", "_");  // スペース→アンダースコア
            }
            for (i = 0; i < Delimiter.Length; i++)
            {
                if (name.Contains(Delimiter[i]))
                {
                    name = name.Replace(Delimiter[i],"");
                }
            }
        }

        // 画像ロギング用パス設定、お使いの環境に併せて下記パスを指定する
        public void SetLoggingImgFilePath()
        {
            CreateFloder(LoggingImgFileFullPath);   // 画像パスに付加する場合
            
            // The OK and NG subfolders are made only when total results are in use, so
            // IsUseTotalResult and LoggingImgFileFullPath must be set before this call.
            if(IsUseTotalResult)
            {
                CreateFloder(LoggingImgFileFullPath + @"\OK");
                CreateFloder(LoggingImgFileFullPath + @"\NG");
            }
        }

        // データロギング用パス設定
        // IsLoggingDataEnableがTrueのとき有効
        public void SetLoggingDataFile(bool isSceneSwitch)
        {
            if (this.IsLoggingDataEnable)
            {
                // The folder is set up before the name, so both properties reflect the current
                // settings when the call returns.
                SetLoggingDataFilePath();
                SetLoggingFileName(isSceneSwitch);
            }
        }

        // データロギングのパス設定、お使いの環境に併せて下記パスを指定する
        public void SetLoggingDataFilePath()
        {
            // The trailing backslash lets callers join this folder and LoggingDataFileFullName
            // directly; with the default empty folder the result is a lone backslash.
            LoggingDataFileFullPath = LoggingDataFilePath + @"\";

            if (LoggingDataFileFullPath != "")
                CreateFloder(LoggingDataFileFullPath);
        }

        // データロギング用ファイル名設定
        public void SetLoggingFileName(bool isSceneSwitch)
        {
            // .csv だったらその名前をそのまま使う
            if (loggingDataFileName.EndsWith(".csv"))
            {
                // The ".csv" check is case-sensitive, so "data.CSV" falls through and gets an
                // underscore, a timestamp and ".csv" appended.
                this.LoggingDataFileFullName = loggingDataFileName;
                return;
            }
            // デフォルト名を使った名前の作成
            string temp = loggingDataFileName;
            if( temp != String.Empty )
            {
                temp += "_";
            }
            DateTime now = DateTime.Now;
            temp = $"{temp}{now.ToString("yyyy_MM_dd")}-{now.ToString("HH_mm_ss")}";
            FileNameValid(ref temp);

            if (temp != String.Empty)
            {
                this.LoggingDataFileFullName = temp + ".csv";
            }
            else
            {
                this.LoggingDataFileFullName = temp;
            }
        }

        /// <summary>
        /// ファイル名を逆順に比較する・・・COMPARER
        /// </summary>
        //==========================

        public sealed class FileComparer : IComparer
        {
            /// <summary>
            /// Sorts by name in descending, culture-sensitive order, so files that share a prefix
            /// and the timestamp pattern above come out newest first; an argument that is not a
            /// FileInfo becomes null and throws on Name.
            /// </summary>
            int IComparer.Compare(object o1, object o2)
            {
                FileInfo s1 = o1 as FileInfo;
                FileInfo s2 = o2 as FileInfo;
                return s2.Name.CompareTo(s1.Name);
            }
        }
    }
}
