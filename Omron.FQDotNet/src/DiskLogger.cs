/*
 * Keeps a capped in-memory history of logging results for trend and histogram graphs, turns raw
 * logging buffers into records, and writes text lines to a file on a background thread.
 * EnqueueLoggingData adds results, keeps at most 1000 entries, and moves the trend and histogram
 * windows so they still point at the same entries. CreateTrendData and CreateHistoData read a
 * snapshot of that history, starting at each window's start index. File lines go through a second
 * capped queue. The worker that StartLoggingThread launches writes those lines one at a time until
 * EndLoggingThread is called and the queue is empty. Each queue has its own lock object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading;

namespace Omron.FQDotNet
{
    public class DiskLogger
    {
        #region "Define"
        /// <summary>
        ///     トレンドグラフ及びプロセス量グラフに表示する最大トレンド
        ///     数です。
        /// </summary>
        private const int MAX_LOGDATA = 1000;
        #endregion

        #region fields
        /// <summary>
        /// Each index and count pair marks a window over the display history: trendDataCount
        /// entries from index trendStartIndex feed the trend graph, and the histo pair does the
        /// same for the histogram. These four fields are read and written outside lockLogDataQueue.
        /// </summary>
        private int trendStartIndex = 0;              // トレンドデータの開始位置
        private int trendDataCount = 0;               // トレンドデータの数
        private int histoStartIndex = 0;              // ヒストグラムデータの開始位置
        private int histoDataCount = 0;               // ヒストグラムデータの数

        public string loggingDataFilePath;
        private StreamWriter _logWriter;

        private Thread fileLoggingThread;
        /// <summary>
        /// Volatile, so the worker thread sees the value that EndLoggingThread writes from another
        /// thread and does not keep a cached copy.
        /// </summary>
        private volatile bool endFileLoggingThread;

        // データのロギングに使用するキュー
        // 蓄積オーバーを防止するため、1000件を超えたら古いものから削除される
        // UIスレッドからアクセスできるように、lockで保護する
        private readonly object lockLogDataQueue = new object();
        /// <summary>
        /// Display history, oldest entry first; each entry is one list of results handed to
        /// EnqueueLoggingData.
        /// </summary>
        private Queue<IList<LoggingData>> loggingDataQueue;
        private readonly object lockLogDataFileQueue = new object();
        /// <summary>
        /// Lines waiting to be appended to loggingDataFilePath; StartLoggingThread creates this
        /// queue, so it is null until that method runs.
        /// </summary>
        private Queue<string> loggingDataFileQueue;
        #endregion

        #region prpoerty
        // GUI表示用
        public IList<LoggingData>[] LoggingDataQueue
        {
            get
            {
                lock (lockLogDataQueue)
                {
                    // ToArray copies the queue while the lock is held, so callers index a snapshot
                    // that later enqueues do not change; every read of this property makes a new
                    // copy.
                    return this.loggingDataQueue.ToArray();
                }
            }
        }

        /// <summary>
        /// The setters store any value without checks, and CreateTrendData and CreateHistoData size
        /// and index their arrays from these values.
        /// </summary>
        public int TrendStartIndex
        {
            get { return trendStartIndex; }
            set { trendStartIndex = value; }
        }
        public int TrendDataCount
        {
            get { return trendDataCount; }
            set { trendDataCount = value; }
        }
        public int HistoStartIndex
        {
            get { return histoStartIndex; }
            set { histoStartIndex = value; }
        }
        public int HistoDataCount
        {
            get { return histoDataCount; }
            set { histoDataCount = value; }
        }
        #endregion

        internal DiskLogger()
        {
            loggingDataQueue = new Queue<IList<LoggingData>>(1000);
        }

        /// <summary>
        /// Must run before EnqueueLoggingDataFile, which uses the queue created here; calling it
        /// again replaces the queue and any lines still waiting in it. The worker is a background
        /// thread, so it does not keep the process alive on exit.
        /// </summary>
        internal void StartLoggingThread()
        {
            loggingDataFileQueue = new Queue<string>(1000);
            fileLoggingThread = new Thread(new ThreadStart(logWriter));
            fileLoggingThread.IsBackground = true;
            fileLoggingThread.Name = "FileLogging Thread";
            endFileLoggingThread = false;
            fileLoggingThread.Start();
        }
        internal void EndLoggingThread()
        {
            // Only sets the flag and returns at once; the worker still writes any lines left in
            // the queue before its method ends.
            endFileLoggingThread = true;
        }
        public void EnqueueLoggingData(IList<LoggingData> curLoggingData)
        {
            lock (lockLogDataQueue)
            {
                loggingDataQueue.Enqueue(curLoggingData);
                if (loggingDataQueue.Count > MAX_LOGDATA) // 蓄積オーバーするときは削除
                {
                    loggingDataQueue.Dequeue();
                }
            }

            // Grows each window by one until it spans MAX_LOGDATA entries. If the window already
            // reaches the end of a full queue, the Dequeue above shifted every index down by one,
            // so the start moves back to keep covering the same entries. Example: after
            // ClearTrendData on a full queue, start is 1000 and count is 0; the next call gives
            // start 999 and count 1, which is the new last entry.
            if (this.trendDataCount != MAX_LOGDATA)
            {
                if (this.trendStartIndex + this.trendDataCount >= MAX_LOGDATA)
                {
                    this.trendStartIndex -= 1;
                }
                this.trendDataCount += 1;
            }

            // The histogram window follows the same rule as the trend window above.
            if (this.histoDataCount != MAX_LOGDATA)
            {
                if (this.histoStartIndex + this.histoDataCount >= MAX_LOGDATA)
                {
                    this.histoStartIndex -= 1;
                }
                this.histoDataCount += 1;
            }
        }

        /// <summary>
        /// Once more than MAX_LOGDATA lines are waiting, the oldest is dropped and
        /// OverflowException is thrown; the line just added stays queued.
        /// </summary>
        public void EnqueueLoggingDataFile(string line)
        {
            lock (this.lockLogDataFileQueue)
            {
                this.loggingDataFileQueue.Enqueue(line);  //追加する

                if (this.loggingDataFileQueue.Count > MAX_LOGDATA)
                {
                    this.loggingDataFileQueue.Dequeue();      //古いものを削除
                    throw new OverflowException();
                }
            }
        }

        /// <summary>
        /// Empties the history and resets both windows to start at index 0 with no entries.
        /// </summary>
        public void ClearLoggingDataQueue()
        {
            lock (lockLogDataQueue)
            {
                loggingDataQueue.Clear();
            }

            this.trendStartIndex = 0;
            this.trendDataCount = 0;
            this.histoStartIndex = 0;
            this.histoDataCount = 0;
        }

        /// <summary>
        /// Decodes repeated blocks, each a LoggingDataHeader followed by header.DataCount
        /// LoggingDataRecord structs, copying every struct straight from the bytes in native
        /// layout; each block becomes one LoggingData. A null array throws ArgumentException.
        /// </summary>
        public unsafe IList<LoggingData> ConvertToAllLoggingData(byte[] binaryData)
        {
            if (binaryData == null)
            {
                throw new ArgumentException("binaryData is null.");
            }

            var headerSize = sizeof(LoggingDataHeader);
            var dataSize  = sizeof(LoggingDataRecord);
            var offset = 0;
            var ret = new List<LoggingData>();
            // Stops when fewer than headerSize bytes remain, so a short tail is ignored and an
            // empty array gives an empty list.
            while (offset + headerSize <= binaryData.Length)
            {
                LoggingDataHeader header = default(LoggingDataHeader);
                // fixed pins the array so the pointer stays valid while the struct is copied out.
                fixed (byte* ptr = &binaryData[offset])
                {
                    header = *(LoggingDataHeader*)ptr;
                }
                offset += headerSize;
                var datalist = new List<ProcessUnitLoggingData>();
                for (int i = 0; i < header.DataCount; i++)
                {
                    // Unlike a header, a record must be complete: a block that claims more records
                    // than the bytes hold throws.
                    if (binaryData.Length < offset + dataSize)
                    {
                        throw new ArgumentException("binaryData.Length is smaller than necessary data Length.");
                    }
                    fixed (byte* ptr = &binaryData[offset])
                    {
                        datalist.Add(new ProcessUnitLoggingData(*(LoggingDataRecord*)ptr));
                    }
                    offset += dataSize;
                }
                ret.Add(new LoggingData(header, datalist));
            }
            return ret;
        }

        public IList<LoggingImage> ConvertToAllLoggingImage(byte[] binaryData)
        {
            // Decodes the whole array with no old buffers to reuse; a null array still throws in
            // the overload below.
            return ConvertToAllLoggingImage(binaryData, 0, binaryData == null ? 0 : binaryData.Length, null);
        }

        /// <summary>
        /// Decodes blocks from startIndex while the offset is below startIndex + dataSize. Each
        /// block is a LoggingImageHeader followed by ImageCount images, and each image is copied
        /// out as one byte array. When oldLoggingImages is given, the n-th block reuses the arrays
        /// of the n-th old image wherever the length matches, overwriting them in place, so images
        /// of equal size need no new array.
        /// </summary>
        public unsafe IList<LoggingImage> ConvertToAllLoggingImage(byte[] binaryData, int startIndex, int dataSize, IList<LoggingImage> oldLoggingImages)
        {
            if (binaryData == null)
            {
                throw new ArgumentException("binaryData is null.");
            }
            var headerSize = sizeof(LoggingImageHeader);
            var offset = startIndex;
            var ret = new List<LoggingImage>();
            int loggingCounter = 0;
            while (offset < startIndex + dataSize)
            {
                // loggingCounter pairs each block with the old image at the same position; past
                // the end of the old list ElementAtOrDefault gives null, and new arrays are made.
                LoggingImage oldLoggingImage = oldLoggingImages == null ? null : oldLoggingImages.ElementAtOrDefault(loggingCounter++);
                // Bounds here are checked against binaryData.Length, not against the end of the
                // requested range.
                if (binaryData.Length < offset + headerSize)
                {
                    throw new ArgumentException("binaryData.Length is smaller than necessary data Length.");
                }
                LoggingImage loggingImage;
                int imageCount;
                fixed (byte* ptr = &binaryData[offset])
                {
                    var lih = (LoggingImageHeader*)ptr;
                    loggingImage = new LoggingImage(*lih);
                    imageCount = lih->ImageCount;
                }
                offset += headerSize;
                for (int o = 0; o < imageCount; o++)
                {
                    var size = 0;
                    var ifzHeaderSize = sizeof(IFZHeader);
                    size += ifzHeaderSize;
                    if (size < 0)
                    {
                        throw new ArgumentException("Ifz image size is invalid.", "binaryData");
                    }
                    // The IFZImageHeader sits 8 bytes into each image, and its DataSize sets the
                    // image length.
                    if ((long)binaryData.Length < (long)offset + 8 + sizeof(IFZImageHeader))
                    {
                        throw new ArgumentException("binaryData.Length is smaller than necessary data Length.");
                    }
                    fixed (byte* ptr = &binaryData[offset + 8])
                    {
                        var iih = (IFZImageHeader*)ptr;
                        // size becomes ifzHeaderSize + DataSize - ifzHeaderSize + 8, which is
                        // DataSize + 8: the 8 leading bytes plus DataSize. Example: a DataSize of
                        // 5000 copies 5008 bytes.
                        size += iih->DataSize - ifzHeaderSize + 8;
                    }
                    // Rejects a negative size or one that runs past the end of the array.
                    if (size < 0 || size > binaryData.Length - offset)
                    {
                        throw new ArgumentException("Ifz image size is invalid.", "binaryData");
                    }
                    // Reuses the old array only when its length equals size.
                    var ifzImage = oldLoggingImage == null? null : oldLoggingImage.IfzImages.ElementAtOrDefault(o);
                    if (ifzImage == null || ifzImage.Length != size)
                    {
                        ifzImage = new byte[size];
                    }
                    Array.Copy(binaryData, offset, ifzImage, 0, size);
                    loggingImage.AddIfzImage(ifzImage);
                    offset += size;
                }
                ret.Add(loggingImage);
            }
            return ret;
        }

        /// <summary>
        /// Moves the trend window's start to the current end of the history, so only entries added
        /// afterwards are plotted.
        /// </summary>
        public void ClearTrendData()
        {
            this.trendStartIndex = this.loggingDataQueue.Count;
            this.trendDataCount = 0;
        }

        /// <summary>
        /// Does for the histogram window what ClearTrendData does for the trend window.
        /// </summary>
        public void ClearHistoData()
        {
            this.histoStartIndex = this.loggingDataQueue.Count;
            this.histoDataCount = 0;
        }

        /// <summary>
        /// Builds three series, one value per history entry in the trend window, from the
        /// selections at index 0, 1 and 2 of each parameter array. For each entry, a series takes
        /// the Data of its multiDataNo-th match, counting from 0. A match needs a position inside
        /// its LoggingData in [offset, offset + itemDataCount), a non-zero itemDataCount,
        /// ProcessUnitNo equal to itemNo and ReferenceNo equal to dataNo. A series gets 0 if its
        /// itemNo or dataNo is -1 or if nothing matches.
        /// </summary>
        public double[][] CreateTrendData(int[] itemKind, int[] itemNo, int[] dataNo, int[] multiDataNo, int[] offset, int[] itemDataCount)
        {
            var trendData = new double[3][];
            trendData[0] = new double[this.trendDataCount];
            trendData[1] = new double[this.trendDataCount];
            trendData[2] = new double[this.trendDataCount];

            var trendArrayIndex = 0;

            var trendDataFlag0 = false;
            var trendDataFlag1 = false;
            var trendDataFlag2 = false;
            // Any exception ends the filling, and the arrays are returned with the slots not yet
            // filled left at 0.
            try
            {
                // Each read of LoggingDataQueue copies the history, here once for the loop test
                // and once for the element.
                for (int index = this.trendStartIndex; index < LoggingDataQueue.Count(); index++)
                {
                    var loggingData = LoggingDataQueue[index];
                    // Match counts per series, reset for each entry but shared by all of the
                    // entry's lists. Example: with multiDataNo 2, the first two matches raise the
                    // count from 0 to 1 and from 1 to 2, and the third match supplies the value.
                    int[] itemCount = new int[3];
                    if (itemNo[0] == -1 || dataNo[0] == -1)
                    {
                        trendData[0][trendArrayIndex] = 0;
                        trendDataFlag0 = true;
                    }
                    if (itemNo[1] == -1 || dataNo[1] == -1)
                    {
                        trendData[1][trendArrayIndex] = 0;
                        trendDataFlag1 = true;
                    }
                    if (itemNo[2] == -1 || dataNo[2] == -1)
                    {
                        trendData[2][trendArrayIndex] = 0;
                        trendDataFlag2 = true;
                    }
                    // iCounter restarts at 0 for each LoggingData, so offset is a position within
                    // one list.
                    foreach (var lData in loggingData)
                    {
                        int iCounter = 0;
                        foreach (var procUnitData in lData.ProcessUnitLoggingDataList)
                        {
                            // Stops scanning once all three series have a value; any later list in
                            // the same entry stops at once as well.
                            if (trendDataFlag0 && trendDataFlag1 && trendDataFlag2)
                            {
                                break;
                            }

                            if (!trendDataFlag0 && offset[0] <= iCounter && iCounter < offset[0] + itemDataCount[0] && itemDataCount[0] != 0 && itemNo[0]  == procUnitData.ProcessUnitNo && dataNo[0] == procUnitData.ReferenceNo)
                            {
                                if (itemCount[0] != multiDataNo[0])
                                {
                                    itemCount[0]++;
                                }
                                else
                                {
                                    trendData[0][trendArrayIndex] = procUnitData.Data;
                                    trendDataFlag0 = true;
                                }
                            }

                            if (!trendDataFlag1 && offset[1] <= iCounter && iCounter < offset[1] + itemDataCount[1] && itemDataCount[1] != 0 && itemNo[1]  == procUnitData.ProcessUnitNo && dataNo[1] == procUnitData.ReferenceNo)
                            {
                                if (itemCount[1] != multiDataNo[1])
                                {
                                    itemCount[1]++;
                                }
                                else
                                {
                                    trendData[1][trendArrayIndex] = procUnitData.Data;
                                    trendDataFlag1 = true;
                                }
                            }

                            if (!trendDataFlag2 && offset[2] <= iCounter && iCounter < offset[2] + itemDataCount[2] && itemDataCount[2] != 0 && itemNo[2]  == procUnitData.ProcessUnitNo && dataNo[2] == procUnitData.ReferenceNo)
                            {
                                if (itemCount[2] != multiDataNo[2])
                                {
                                    itemCount[2]++;
                                }
                                else
                                {
                                    trendData[2][trendArrayIndex] = procUnitData.Data;
                                    trendDataFlag2 = true;
                                }
                            }
                            iCounter++;
                        }
                    }
                    if (!trendDataFlag0)
                    {
                        trendData[0][trendArrayIndex] = 0;
                    }
                    if (!trendDataFlag1)
                    {
                        trendData[1][trendArrayIndex] = 0;
                    }
                    if (!trendDataFlag2)
                    {
                        trendData[2][trendArrayIndex] = 0;
                    }
                    // Clears the flags so the next entry is searched afresh.
                    trendDataFlag0 = false;
                    trendDataFlag1 = false;
                    trendDataFlag2 = false;
                    trendArrayIndex++;
                }
            }
            catch (Exception)
            {
            }
            return trendData;
        }

        /// <summary>
        /// Single-series form of CreateTrendData over the histogram window, with the same matching,
        /// zero default and exception handling.
        /// </summary>
        public double[] CreateHistoData(int itemKind, int itemNo, int dataNo, int multiDataNo, int offset, int itemDataCount)
        {
            var histoData = new double[this.histoDataCount];

            var histoArrayIndex = 0;

            var histoDataFlag = false;
            try
            {
                for (int index = this.histoStartIndex; index < LoggingDataQueue.Count(); index++)
                {
                    var loggingData = LoggingDataQueue[index];
                    int[] itemCount = new int[3];

                    if (itemNo == -1 || dataNo == -1)
                    {
                        histoData[histoArrayIndex] = 0;
                        histoDataFlag = true;
                    }

                    foreach (var lData in loggingData)
                    {
                        int iCounter = 0;
                        foreach (var procUnitData in lData.ProcessUnitLoggingDataList)
                        {
                            if (!histoDataFlag && offset <= iCounter && iCounter < offset + itemDataCount && itemDataCount != 0 && itemNo == procUnitData.ProcessUnitNo && dataNo == procUnitData.ReferenceNo)
                            {
                                if (itemCount[0] != multiDataNo)
                                {
                                    itemCount[0]++;
                                }
                                else
                                {
                                    histoData[histoArrayIndex] = procUnitData.Data;
                                    histoDataFlag = true;
                                }
                            }
                            iCounter++;
                        }
                    }
                    if (!histoDataFlag)
                    {
                        histoData[histoArrayIndex] = 0;
                    }
                    histoDataFlag = false;
                    histoArrayIndex++;
                }
            }
            catch (Exception)
            {
            }
            return histoData;
        }

        /// <summary>
        /// While the worker runs, each pass appends one queued line to loggingDataFilePath in the
        /// system default encoding, and the worker sleeps 100 ms when the queue is empty. Write
        /// adds no line break, so each queued string must carry its own.
        /// </summary>
        private void logWriter()
        {
            while (!this.endFileLoggingThread)
            {
                try
                {
                    if (this.loggingDataFileQueue.Count > 0)
                    {
                        Boolean bExist = File.Exists(this.loggingDataFilePath);

                        // The file is opened before Dequeue runs, so if opening fails the line
                        // stays queued and is retried after 100 ms. The lock is held for the whole
                        // write, so EnqueueLoggingDataFile waits meanwhile, and the file is opened
                        // and closed for every line.
                        lock (this.lockLogDataFileQueue)
                        using (_logWriter = new System.IO.StreamWriter(this.loggingDataFilePath, true, Encoding.Default))
                        {
                            _logWriter.Write(this.loggingDataFileQueue.Dequeue());
                        }
                    }
                    else
                    {
                        Thread.Sleep(100);
                    }
                }
                catch (Exception)
                {
                    Thread.Sleep(100);
                }
            }
            // After EndLoggingThread, writes the remaining lines; a file that cannot be opened
            // keeps this loop retrying every 100 ms.
            while (this.loggingDataFileQueue.Count > 0)
            {
                try
                {
                    Boolean bExist = File.Exists(this.loggingDataFilePath);

                    lock (this.lockLogDataFileQueue)
                    using (_logWriter = new System.IO.StreamWriter(this.loggingDataFilePath, true, Encoding.Default))
                    {
                        _logWriter.Write(this.loggingDataFileQueue.Dequeue());
                    }
                }
                catch (Exception)
                {
                    Thread.Sleep(100);
                }
            }
        }
    }
}
