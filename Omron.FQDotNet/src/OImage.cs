/*
 * Converts raw bytes into marshalled structs, and reorders pixel bytes between planar and
 * interleaved layouts through unsafe pointers. StructFromBinaryReader reads exactly the marshalled
 * size of T and passes the bytes to StructFromBytes, which pins the array so PtrToStructure can
 * copy from a fixed address. LoggingImage copies the scene number, total judgement and measurement
 * ID from a LoggingImageHeader, then collects image byte arrays that callers add one at a time.
 */
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Omron.FQDotNet
{
    /// <summary>
    /// マーシャリングに関する汎用関数をまとめたクラス
    /// MarshalUtilsとして処理をここに一つにまとめられるので追加可能
    /// </summary>
    public abstract class MarshalUtils
    {
        /// <summary>
        /// BinaryReaderに入っている値を構造体に流し込む
        /// </summary>
        /// <typeparam name="T">StructLayout(Explicit)で宣言された構造体型</typeparam>
        /// <param name="reader">構造体を正しく表す値が入ったリーダー</param>
        /// <returns>リーダーの中身を正しく出力した構造体</returns>
        /// <exception cref="System.Exception">
        /// 例外は未定義の値がはいっていたりなど正しく変換できないと投げられます。</exception>
		public static T StructFromBinaryReader<T>(BinaryReader reader)
			where T : struct
		{
			// BinaryReader.ReadBytes returns a shorter array at end of stream instead of throwing,
			// so the length check below turns a short read into EndOfStreamException.
			var bytes = reader.ReadBytes(Marshal.SizeOf(typeof(T)));
			if (bytes.Length < Marshal.SizeOf(typeof(T)))
			{
				throw new EndOfStreamException();
			}
			return StructFromBytes<T>(bytes);
		}

        /// <summary>
        /// バイト配列から構造体の値を設定する
        /// </summary>
        /// <typeparam name="T">StructLayout(Explicit)で宣言された構造体型</typeparam>
        /// <param name="bytes">構造体を正しく表す値が入ったバイト配列</param>
        /// <returns>バイト配列を正しく出力した構造体</returns>
        /// <exception cref="System.Exception">
        /// 例外は未定義の値がはいっていたりなど正しく変換できないと投げられます。
        /// </exception>
		public static T StructFromBytes<T>(byte[] bytes)
			where T : struct
		{
			// Pinning keeps the garbage collector from moving the array while PtrToStructure reads
			// through its raw address.
			GCHandle pinned = GCHandle.Alloc(bytes, GCHandleType.Pinned);
			T data = (T)Marshal.PtrToStructure(pinned.AddrOfPinnedObject(), typeof(T));
			pinned.Free();
			return data;
		}

        /// <summary>
        /// Plannar-Interleaved　インターリーブ処理
        /// </summary>
        /// <param name="source">画像のアドレス</param>
        /// <param name="destination">詰め替え先</param>
        /// <param name="size">画像サイズ</param>
        /// <param name="planes">プレーン数(BGRなら3)</param>
        /// <remarks>アンセーフ処理が含まれているので注意すること</remarks>
        public static unsafe void PlanarToInterleaved(System.IntPtr source, System.IntPtr destination,
            uint size, uint planes, uint srcStride, uint dstStride)
        {
            byte* pSrc = (byte*)source;
            byte* pDst = (byte*)destination;
            // Example: size 921600, planes 3 and srcStride 1920 give chSize 307200 bytes per
            // plane, offset 640 pixels per row and length 480 rows; destination must hold length
            // times dstStride bytes.
            uint chSize = size / planes;
            uint offset = srcStride / 3;
            uint length = chSize / offset;
            for (uint i = 0; i < length; ++i)
            {
                // Each pixel is written as plane 2, plane 1, plane 0, so the plane order is
                // reversed in the interleaved output.
                for (uint j = 0; j < offset; ++j)
                {
                    *pDst++ = pSrc[i * offset + j + chSize * 2];
                    *pDst++ = pSrc[i * offset + j + chSize];
                    *pDst++ = pSrc[i * offset + j];
                }

                // Pads each destination row from srcStride up to dstStride with zero bytes; with
                // srcStride 1920 and dstStride 1924, four zeros follow each row.
                for (uint j = srcStride; j < dstStride; ++j)
                {
                    *pDst++ = 0x00; // 画像の右側を黒データで埋める
                }
            }
        }

        /// <summary>
        /// Interleaved-Planner　インターリーブ処理
        /// </summary>
        /// <param name="source">画像のアドレス</param>
        /// <param name="destination">詰め替え先</param>
        /// <param name="size">画像サイズ</param>
        /// <param name="planes">プレーン数(BGR or RGBなら3)</param>
        /// <remarks>アンセーフ処理が含まれているので注意すること</remarks>
        public static unsafe void InterleavedToPlanar(System.IntPtr source, System.IntPtr destination, uint size, uint planes)
        {
            byte* pSrc = (byte*)source;
            byte* pDst = (byte*)destination;
            uint chSize = size / planes;
            // No stride handling and no reordering: with planes 3, source bytes 3, 4, 5 of pixel 1
            // go to indexes 1, chSize+1 and 2*chSize+1.
            for (uint i = 0; i < chSize; ++i)
            {
                for (uint ch = 0; ch < planes; ++ch)
                {
                    pDst[i + chSize * ch] = pSrc[i * planes + ch];
                }
            }
        }
    }

    /// <summary>
    /// ロギング用に切り出した画像クラス
    /// </summary>
    public class LoggingImage
    {
        /// <summary>
        /// ロギング画像を表すsInSight.GetImageZ相当のデータ
        /// </summary>
        private readonly List<byte[]> ifzImages = new List<byte[]>();

        /// <summary>
        /// The explicit double-to-decimal conversion throws OverflowException if MeasureId is NaN,
        /// infinite or outside the decimal range.
        /// </summary>
        internal LoggingImage( LoggingImageHeader loggingImageHeader)
        {
            SceneNo = loggingImageHeader.SceneNo;
            TotalJudgeResult = loggingImageHeader.TotalJudgeResult;
            MeasureId = (decimal)(double)loggingImageHeader.MeasureId;
        }

        /// <summary>
        /// 画像取得元に対応したシーン番号
        /// </summary>
        public int SceneNo { get; private set; }

        /// <summary>
        /// 画像取得時、同時に取得できるトータル判定結果
        /// </summary>
        public int TotalJudgeResult { get; private set; }

        public decimal MeasureId { get; private set; }

        /// <summary>
        /// IfzImages
        /// </summary>
        public IEnumerable<byte[]> IfzImages { get { return ifzImages; } }

        /// <summary>
        /// AddIfzImage
        /// </summary>
        /// <param name="ifzImageData"></param>
        public void AddIfzImage(byte[] ifzImageData)
        {
            // Null is rejected with ArgumentException rather than being stored; arrays are kept in
            // the order they are added.
            if (ifzImageData == null)
            {
                throw new System.ArgumentException("targetImages is null.");
            }
            ifzImages.Add(ifzImageData);
        }
    }
}
