/*
 * Reads and edits the processing units of a sensor scene (measurement, preceding and output units)
 * through request/reply exchanges on model.comm.SendRecv, with command ids taken from
 * model.commId. Counts come back as one Int32 at the start of the reply, identifiers as 16-byte
 * ASCII blocks and titles as 32-character UTF-16 blocks. The list methods ask for the count first,
 * then fetch the identifier and title lists and check each list's byte length against that count.
 * Edits that take an index first fetch the current count and reject an out-of-range index locally
 * with -1. Every method returns the communication result code, CommErr.Normal meaning success, and
 * the shared recvData field is assigned by each exchange.
 */
using System;
using System.Collections.Generic;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    internal class Item
    {
        SensorModel model;

        internal Item(SensorModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// Title length in UTF-16 characters, so one title block is SIZE_TITLE * 2 = 64 bytes;
        /// GetMeasureItemCountMax also uses it as its fallback value.
        /// </summary>
        private const int SIZE_TITLE = 32;
        /// <summary>
        /// Byte length of one NUL-padded ASCII identifier block in the list replies.
        /// </summary>
        private const int SIZE_UNITIDENT = 16;

        /// <summary>
        /// Holds the most recent reply body; each SendRecv call assigns it through its out
        /// parameter, so every value must be read from it before the next exchange.
        /// </summary>
        byte[] recvData = new byte[1000];

        /// <summary>
        /// Makes two exchanges for unit itemNo: the identifier, decoded as ASCII, then the title,
        /// decoded as UTF-16, each taken from the whole reply with trailing NULs trimmed. The title
        /// is requested only if the identifier request succeeded; if the title request fails,
        /// itemInfo keeps its Name and that failing code is returned.
        /// </summary>
        internal int GetProcUnitInfo(int itemNo, out ItemInfo itemInfo)
        {
            byte[] sendData = new byte[] { };
            itemInfo = new ItemInfo();

            int result = model.comm.SendRecv(model.commId.CmdGetIdProcUnit, itemNo, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                itemInfo.Name = System.Text.Encoding.ASCII.GetString(recvData, 0, recvData.Length).TrimEnd('\0');
                result = model.comm.SendRecv(model.commId.CmdGetTitleProcUnit, itemNo, sendData, out recvData);
                if (result == CommErr.Normal)
                {
                    itemInfo.Title = System.Text.Encoding.Unicode.GetString(recvData, 0, recvData.Length).TrimEnd('\0');
                }
            }
            return result;
        }

        // Step3で使用。
        internal int GetMeasureItemInfo(out List<ItemInfo> itemsInfo)
        {
            // itemsInfo stays empty unless every step succeeds, because entries are added only
            // after both lists have been decoded.
            byte[] sendData = new byte[] { };
            itemsInfo = new List<ItemInfo>();

            int count;
            int result = GetMeasItemCount(out count);
            if (result == CommErr.Normal)
            {
                List<string> names = new List<string>(count);
                List<string> titles = new List<string>(count);

                result = model.comm.SendRecv(model.commId.CmdGetListIdMeasUnit, sendData, out recvData);
                // The identifier reply must be exactly count * 16 bytes; on a mismatch, whatever
                // SendRecv returned is replaced with the code 34668800. For example, count 3 needs
                // 48 bytes.
                if (count * 16 != recvData.Length)
                {
                    result = 34668800;
                }
                if (result == CommErr.Normal)
                {
                    for (int i = 0; i < count; i++)
                    {
                        // Identifier i sits at bytes 16*i to 16*i+15, and its NUL padding is
                        // trimmed.
                        names.Add(System.Text.Encoding.ASCII.GetString(recvData, SIZE_UNITIDENT * i, SIZE_UNITIDENT).TrimEnd('\0'));
                    }
                    result = model.comm.SendRecv(model.commId.CmdGetListTitleMeasUnit, sendData, out recvData);
                    // The title reply must be count * 64 bytes; with count 3 that is 192 bytes,
                    // and title i starts at byte 64 * i.
                    if (count * SIZE_TITLE * 2 != recvData.Length)
                    {
                        result = 34668800;
                    }

                    if (result == CommErr.Normal)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            titles.Add(System.Text.Encoding.Unicode.GetString(recvData, SIZE_TITLE * i * 2, SIZE_TITLE * 2).TrimEnd('\0'));
                        }

                        // Identifier i and title i are paired by index into one ItemInfo, in the
                        // order the sensor listed them.
                        for (int i = 0; i < count; i++)
                        {
                            ItemInfo itemInfo = new ItemInfo();
                            itemInfo.Name = names[i];
                            itemInfo.Title = titles[i];
                            itemsInfo.Add(itemInfo);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same steps, length checks and error code as GetMeasureItemInfo, but using the
        /// preceding-unit count and the preceding-unit list commands.
        /// </summary>
        internal int GetPreItemInfo(out List<ItemInfo> itemsInfo)
        {
            byte[] sendData = new byte[] { };
            itemsInfo = new List<ItemInfo>();

            int count;
            int result = GetPreUnitCount(out count);
            if (result == CommErr.Normal)
            {
                List<string> names = new List<string>(count);
                List<string> titles = new List<string>(count);

                result = model.comm.SendRecv(model.commId.CmdGetListIdPreUnit, sendData, out recvData);
                if (count * 16 != recvData.Length)
                {
                    result = 34668800;
                }
                if (result == CommErr.Normal)
                {
                    for (int i = 0; i < count; i++)
                    {
                        names.Add(System.Text.Encoding.ASCII.GetString(recvData, SIZE_UNITIDENT * i, SIZE_UNITIDENT).TrimEnd('\0'));
                    }
                    result = model.comm.SendRecv(model.commId.CmdGetListTitlePreUnit, sendData, out recvData);
                    if (count * SIZE_TITLE * 2 != recvData.Length)
                    {
                        result = 34668800;
                    }

                    if (result == CommErr.Normal)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            titles.Add(System.Text.Encoding.Unicode.GetString(recvData, SIZE_TITLE * i * 2, SIZE_TITLE * 2).TrimEnd('\0'));
                        }

                        for (int i = 0; i < count; i++)
                        {
                            ItemInfo itemInfo = new ItemInfo();
                            itemInfo.Name = names[i];
                            itemInfo.Title = titles[i];
                            itemsInfo.Add(itemInfo);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Output units have no separate count request: the count is the reply length divided by
        /// 16, so trailing bytes short of a full block are dropped (40 bytes give 2 entries).
        /// Titles are set empty because none are fetched.
        /// </summary>
        internal int GetOutItemInfo(out List<ItemInfo> itemsInfo)
        {
            byte[] sendData = new byte[] { };
            itemsInfo = new List<ItemInfo>();

            int result = model.comm.SendRecv(model.commId.CmdGetListIdOutUnit, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                int count = recvData.Length / SIZE_UNITIDENT;
                for (int i = 0; i < count; i++)
                {
                    ItemInfo itemInfo = new ItemInfo();
                    itemInfo.Name = System.Text.Encoding.ASCII.GetString(recvData, SIZE_UNITIDENT * i, SIZE_UNITIDENT).TrimEnd('\0');
                    itemInfo.Title = "";
                    itemsInfo.Add(itemInfo);
                }
            }
            return result;
        }

        /// <summary>
        /// Count of processing units; count stays 0 on failure. The overloads below also send
        /// sceneNo, or sceneNo and a group.
        /// </summary>
        internal int GetProcUnitCount(out int count)
        {
            count = 0;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetProcUnitNum, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        internal int GetProcUnitCount(int sceneNo, out int count)
        {
            count = 0;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetProcUnitNum, sceneNo, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }
        /// <summary>
        /// sceneNo is sent before the group value, the reverse of the parameter order; the other
        /// three-argument count methods follow the same order.
        /// </summary>
        internal int GetProcUnitCount(ControlSceneGroup group, int sceneNo, out int count)
        {
            count = 0;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetProcUnitNum, sceneNo, (int)group, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        // Step3で使用。
        internal int GetMeasItemCount(out int count)
        {
            // Measurement-unit count, read from the reply's first Int32; GetMeasureItemInfo and
            // GetMeasLogDataNum depend on it.
            count = 0;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetMeasUnitNum, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        internal int GetMeasItemCount(int sceneNo, out int count)
        {
            count = 0;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetMeasUnitNum, sceneNo, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        internal int GetMeasItemCount(ControlSceneGroup group, int sceneNo, out int count)
        {
            count = 0;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetMeasUnitNum, sceneNo, (int)group, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        /// <summary>
        /// Position-unit counts follow the same three-overload pattern, with count left at 0 when
        /// the exchange fails.
        /// </summary>
        internal int GetPosUnitCount(out int count)
        {
            count = 0;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetPosUnitNum, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        internal int GetPosUnitCount(int sceneNo, out int count)
        {
            count = 0;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetPosUnitNum, sceneNo, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        internal int GetPosUnitCount(ControlSceneGroup group, int sceneNo, out int count)
        {
            count = 0;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetPosUnitNum, sceneNo, (int)group, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        // Step2で使用。
        internal int GetPreUnitCount(out int count)
        {
            // Preceding-unit count; GetPreItemInfo and GetPreLogDataNum use it for their length
            // check and request size.
            count = 0;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetPreUnitNum, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        internal int GetPreUnitCount(int sceneNo, out int count)
        {
            count = 0;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetPreUnitNum, sceneNo, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        internal int GetPreUnitCount(ControlSceneGroup group, int sceneNo, out int count)
        {
            count = 0;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetPreUnitNum, sceneNo, (int)group, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        /// <summary>
        /// Output-unit count; GetOutLogDataNum derives its request size from it, while
        /// GetOutItemInfo counts from the reply length instead.
        /// </summary>
        internal int GetOutUnitCount(out int count)
        {
            count = 0;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetOutUnitNum, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        internal int GetOutUnitCount(int sceneNo, out int count)
        {
            count = 0;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetOutUnitNum, sceneNo, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        internal int GetOutUnitCount(ControlSceneGroup group, int sceneNo, out int count)
        {
            count = 0;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetOutUnitNum, sceneNo, (int)group, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }


        // Step3で使用。
        internal int GetMeasureItemCountMax(out int itemCountMax)
        {
            // Falls back to SIZE_TITLE (32) when the exchange fails; on success the maximum is the
            // reply's first Int32.
            itemCountMax = SIZE_TITLE;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetMeasureNumMax, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                itemCountMax = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        // 計測項目を追加する
        internal int AddMeasureItem(string itemName)
        {
            // The identifier is sent as ASCII with one zero byte appended as a terminator, so "XY"
            // becomes 3 bytes. Characters outside ASCII become '?'.
            byte[] str_byte = System.Text.Encoding.ASCII.GetBytes(itemName);
            byte[] sendData = new byte[str_byte.Length + 1];
            Array.Copy(str_byte, sendData, str_byte.Length);
            int result = model.comm.SendRecv(model.commId.CmdAddMeasUnit, sendData, out recvData);
            return result;
        }

        // 前処理項目を追加する
        internal int AddPrecedingItem(string itemName)
        {
            // Same encoding as AddMeasureItem, sent with the add-preceding-unit command.
            byte[] str_byte = System.Text.Encoding.ASCII.GetBytes(itemName);
            byte[] sendData = new byte[str_byte.Length + 1];
            Array.Copy(str_byte, sendData, str_byte.Length);
            int result = model.comm.SendRecv(model.commId.CmdAddPreUnit, sendData, out recvData);
            return result;
        }

        // 計測項目を削除する
        internal int RemoveMeasureItem(int itemNo)
        {
            byte[] sendData = new byte[] { };
            int itemCount;
            // Fetches the current measurement-unit count first so itemNo can be range-checked; if
            // that fetch fails, its code is returned and nothing is deleted.
            int result = model.comm.SendRecv(model.commId.CmdGetMeasUnitNum, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                itemCount = BitConverter.ToInt32(recvData, 0);
                // Valid indexes are 0 to count - 1; with 5 units, index 4 is sent and index 5
                // returns -1 without sending.
                if (0 <= itemNo && itemNo < itemCount)
                {
                    result = model.comm.SendRecv(model.commId.CmdDeleteMeasUnit, itemNo, sendData, out recvData);
                }
                else
                {
                    result = -1;
                }
            }
            return result;
        }


        // 前処理項目を削除する
        internal int RemovePrecedingItem(int itemNo)
        {
            byte[] sendData = new byte[] { };
            int itemCount;
            // Same fetch and range check as RemoveMeasureItem, against the preceding-unit count.
            int result = model.comm.SendRecv(model.commId.CmdGetPreUnitNum, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                itemCount = BitConverter.ToInt32(recvData, 0);
                if (0 <= itemNo && itemNo < itemCount)
                {
                    result = model.comm.SendRecv(model.commId.CmdDeletePreUnit, itemNo, sendData, out recvData);
                }
                else
                {
                    result = -1;
                }
            }
            return result;
        }

        // 計測項目のコピーを作る
        internal int CopyMeasureItem(int itemNo)
        {
            byte[] sendData = new byte[] { };
            int itemCount;
            // Same count fetch and range check before the copy command; an out-of-range index
            // returns -1.
            int result = model.comm.SendRecv(model.commId.CmdGetMeasUnitNum, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                itemCount = BitConverter.ToInt32(recvData, 0);
                if (0 <= itemNo && itemNo < itemCount)
                {
                    result = model.comm.SendRecv(model.commId.CmdCopyMeasUnit, itemNo, sendData, out recvData);
                }
                else
                {
                    result = -1;
                }
            }
            return result;
        }

        // 前処理項目のコピーを作る
        internal int CopyPrecedingItem(int itemNo)
        {
            byte[] sendData = new byte[] { };
            int itemCount;
            // Range-checked against the preceding-unit count before the copy command is sent.
            int result = model.comm.SendRecv(model.commId.CmdGetPreUnitNum, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                itemCount = BitConverter.ToInt32(recvData, 0);
                if (0 <= itemNo && itemNo < itemCount)
                {
                    result = model.comm.SendRecv(model.commId.CmdCopyPreUnit, itemNo, sendData, out recvData);
                }
                else
                {
                    result = -1;
                }
            }

            return result;
        }

        /// <summary>
        /// The whole reply is decoded as UTF-16 with trailing NULs trimmed; itemTitle stays empty
        /// on failure.
        /// </summary>
        internal int GetMeasureItemTitle(int itemNo, out string itemTitle)
        {
            itemTitle = String.Empty;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetTitleMeasUnit, itemNo, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                itemTitle = System.Text.Encoding.Unicode.GetString(recvData).TrimEnd('\0');
            }
            return result;
        }

        internal int SetMeasureItemTitle(int itemNo, string itemTitle)
        {
            // UTF-16 uses two bytes per character, so the terminator is two zero bytes; "AB" gives
            // 4 bytes plus 2, making 6.
            byte[] str_byte = System.Text.Encoding.Unicode.GetBytes(itemTitle);
            byte[] sendData = new byte[str_byte.Length + 2];
            Array.Copy(str_byte, sendData, str_byte.Length);

            int result = model.comm.SendRecv(model.commId.CmdSetTitleMeasUnit, itemNo, sendData, out recvData);
            return result;
        }

        internal int GetPrecedingItemTitle(int itemNo, out string itemTitle)
        {
            itemTitle = String.Empty;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetTitlePreUnit, itemNo, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                itemTitle = System.Text.Encoding.Unicode.GetString(recvData).TrimEnd('\0');
            }
            return result;
        }

        internal int SetPrecedingItemTitle(int itemNo, string itemTitle)
        {
            // Same layout as SetMeasureItemTitle, with a two-byte zero terminator, for a preceding
            // unit.
            byte[] str_byte = System.Text.Encoding.Unicode.GetBytes(itemTitle);
            byte[] sendData = new byte[str_byte.Length + 2];
            Array.Copy(str_byte, sendData, str_byte.Length);

            int result = model.comm.SendRecv(model.commId.CmdSetTitlePreUnit, itemNo, sendData, out recvData);

            return result;
        }

        // 出力項目を追加する
        internal int AddOutItem(int itemNo, string itemName)
        {
            // itemNo goes as the integer argument and the name as ASCII followed by one zero
            // terminator byte.
            byte[] str_byte = System.Text.Encoding.ASCII.GetBytes(itemName);
            byte[] sendData = new byte[str_byte.Length + 1];
            Array.Copy(str_byte, sendData, str_byte.Length);
            int result = model.comm.SendRecv(model.commId.CmdAddOutUnit, itemNo, sendData, out recvData);
            return result;
        }


        // 出力項目を削除する
        internal int RemoveOutItem(int itemNo)
        {
            byte[] sendData = new byte[] { };
            // Sent without a local range check, unlike the measurement and preceding removals; the
            // sensor's result code is returned.
            int result = model.comm.SendRecv(model.commId.CmdDeleteOutUnit, itemNo, sendData, out recvData);
            return result;
        }

        /// <summary>
        /// Fetches the preceding-unit count, then passes count * 8 + SIZE_UNITIDENT as SendRecv's
        /// last argument, so 4 units give 48. The reply goes straight into logOutNumData, which
        /// stays empty if the count fetch fails.
        /// </summary>
        internal int GetPreLogDataNum(int itemNo, out byte[] logOutNumData)
        {
            logOutNumData = new byte[] { };
            byte[] sendData = new byte[] { };
            int result, preCount;

            result = GetPreUnitCount(out preCount);
            if (result == CommErr.Normal)
            {
                result = model.comm.SendRecv(model.commId.CmdGetPreLogDataNum, itemNo, sendData, out logOutNumData, (preCount * 8) + SIZE_UNITIDENT);
            }
            return result;
        }

        /// <summary>
        /// Two steps: the ask command returns a count as the first Int32 of recvData, and that
        /// count is passed as the last argument of the list request. The list reply goes into
        /// listLogSW, not recvData, and stays empty if the ask fails.
        /// </summary>
        internal int GetListPreLogSW(int itemNo, int dataType, out byte[] listLogSW)
        {
            listLogSW = new byte[] { };
            byte[] sendData = new byte[] { };
            int result, count;

            result = model.comm.SendRecv(model.commId.CmdAskGetPreLogSW, itemNo, dataType, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
                result = model.comm.SendRecv(model.commId.CmdGetListPreLogSW, itemNo, dataType, sendData, out listLogSW, count);
            }
            return result;
        }

        /// <summary>
        /// Same as GetPreLogDataNum but with the measurement-unit count; 10 units give 10 * 8 + 16
        /// = 96.
        /// </summary>
        internal int GetMeasLogDataNum(int itemNo, out byte[] logOutNumData)
        {
            logOutNumData = new byte[] { };
            byte[] sendData = new byte[] { };
            int result, measCount;

            result = GetMeasItemCount(out measCount);
            if (result == CommErr.Normal)
            {
                result = model.comm.SendRecv(model.commId.CmdGetMeasLogDataNum, itemNo, sendData, out logOutNumData, (measCount * 8) + SIZE_UNITIDENT);
            }
            return result;
        }

        /// <summary>
        /// Same ask-then-list sequence as GetListPreLogSW, for measurement units.
        /// </summary>
        internal int GetListMeasLogSW(int itemNo, int dataType, out byte[] listLogSW)
        {
            listLogSW = new byte[] { };
            byte[] sendData = new byte[] { };
            int result, count;

            result = model.comm.SendRecv(model.commId.CmdAskGetMeasLogSW, itemNo, dataType, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
                result = model.comm.SendRecv(model.commId.CmdGetListMeasLogSW, itemNo, dataType, sendData, out listLogSW, count);
            }
            return result;
        }

        /// <summary>
        /// Output-unit variant of GetPreLogDataNum, using GetOutUnitCount for count * 8 + 16.
        /// </summary>
        internal int GetOutLogDataNum(int itemNo, out byte[] logOutNumData)
        {
            logOutNumData = new byte[] { };
            byte[] sendData = new byte[] { };

            int outCount;
            int result = GetOutUnitCount(out outCount);
            if (result == CommErr.Normal)
            {
                result = model.comm.SendRecv(model.commId.CmdGetOutputLogDataNum, itemNo, sendData, out logOutNumData, (outCount * 8) + SIZE_UNITIDENT);
            }
            return result;
        }

        /// <summary>
        /// Output-unit variant of the ask-then-list sequence; listLogSW stays empty if the ask
        /// fails.
        /// </summary>
        internal int GetListOutLogSW(int itemNo, int dataType, out byte[] listLogSW)
        {
            listLogSW = new byte[] { };
            byte[] sendData = new byte[] { };
            int count;
            int result = model.comm.SendRecv(model.commId.CmdAskGetOutputLogSW, itemNo, dataType, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
                result = model.comm.SendRecv(model.commId.CmdGetListOutputLogSW, itemNo, dataType, sendData, out listLogSW, count);
            }
            return result;
        }

        internal int GetMeasItemIdent(int itemNo, out string itemIdent)
        {
            byte[] sendData = new byte[] { };
            // itemIdent is left null, not empty, when the exchange fails, unlike the title
            // getters.
            itemIdent = null;

            int result = model.comm.SendRecv(model.commId.CmdGetIdMeasUnit, itemNo, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                itemIdent = System.Text.Encoding.ASCII.GetString(recvData, 0, recvData.Length).TrimEnd('\0');
            }
            return result;
        }

        internal int GetPreItemIdent(int itemNo, out string itemIdent)
        {
            byte[] sendData = new byte[] { };
            // Preceding-unit variant of GetMeasItemIdent; itemIdent also stays null on failure.
            itemIdent = null;

            int result = model.comm.SendRecv(model.commId.CmdGetIdPreUnit, itemNo, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                itemIdent = System.Text.Encoding.ASCII.GetString(recvData, 0, recvData.Length).TrimEnd('\0');
            }
            return result;
        }
    }
}
