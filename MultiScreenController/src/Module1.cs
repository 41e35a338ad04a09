/*
 * Declares the native entry points of the MultiScreenEngine library and a few helpers built on
 * them. Managed code registers callbacks, sets the LCD resolution, initialises layer control and
 * starts the engine through these imports. After that it reads layer targets and sizes, sends HMI
 * messages and toggles debug state. InitBitmapInfo fills a 32-bit top-down DIB header and copies
 * the engine's 256-entry system palette after it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal static unsafe partial class Module1
{
    // The engine's library (libMultiScreenEngine.so beside the program).
    private const string Engine = "MultiScreenEngine";

    // メインウィンドウのハンドル
    internal static HWND__* hWndMain;

    // 描画更新、DispData取得、ControlMode設定のコールバックを登録する
    [DllImport(Engine)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void RegisterEngineCallbacks(MultiScreenController.UpdateDisplayEventDelegate updateDisplay,
        MultiScreenController.GetDispDataEventDelegate getDispData, MultiScreenController.ControlModeChangedEventDelegate setControlMode);

    /// <summary>
    /// Each import here passes the native return value back unchanged because of PreserveSig, and
    /// skips the per-call code-access security check.
    /// </summary>
    [DllImport(Engine)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern ushort Load_System_Info();

    [DllImport(Engine)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void** GetLayerTargets(LayerControll* layer);

    [DllImport(Engine)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* GetLayerTarget(LayerControll* layer, int index);

    /// <summary>
    /// Width and height come back through the two pointers, which must point to writable ints.
    /// </summary>
    [DllImport(Engine)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GetLayerSize(LayerControll* layer, int* width, int* height);

    [DllImport(Engine)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SendHmiMessage(uint target, int param1, uint messageId, int param2, void* data, uint value);

    [DllImport(Engine)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetHmiInitialFlag();

    [DllImport(Engine)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern LayerControll* GetLayerControll();

    [DllImport(Engine)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint* GxSysPaletteGet();

    [DllImport(Engine)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SetLcdResolution(uint width, uint height);

    [DllImport(Engine)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int StartUp();

    [DllImport(Engine)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int InitialLayerControll(uint width, uint height);

    [DllImport(Engine)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern Debug* GetDebug();

    /// <summary>
    /// The flag is marshalled as a single byte instead of a four-byte BOOL.
    /// </summary>
    [DllImport(Engine)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void SetDebugEnable(Debug* debug, [MarshalAs(UnmanagedType.U1)] bool enable);

    [DllImport(Engine)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void SetDebugOutput(Debug* debug, [MarshalAs(UnmanagedType.U1)] bool enable);

    // 指定したレイヤーの描画先を取得する
    internal static void* UGxTargetGet(int nIndex)
    {
        // Looks up the layer control on every call instead of caching it, then passes nIndex to
        // the engine with no range check here.
        return GetLayerTarget(GetLayerControll(), nIndex);
    }

    // メインウィンドウのハンドルを取得する
    internal static HWND__* GetWindowHandle()
    {
        // Returns the shared static as stored, which stays null until something assigns it.
        return hWndMain;
    }

    // 32bitトップダウンDIB用のBITMAPINFOを設定し、システムパレットをコピーする
    internal static void InitBitmapInfo(tagBITMAPINFO* bmif, int width, int height)
    {
        tagBITMAPINFOHEADER* header = (tagBITMAPINFOHEADER*)bmif;
        // 40 is the size of BITMAPINFOHEADER, and the colour table below starts at that offset.
        header->biSize = 40;
        header->biWidth = width;
        // A negative height marks the DIB as top-down, so row 0 is the top of the image.
        header->biHeight = height * -1;
        header->biPlanes = 1;
        header->biBitCount = 32;
        uint stride = (uint)(width * 4);
        // DIB rows are padded to a multiple of 4 bytes, and at 32 bits per pixel width*4 is
        // already aligned. For width 800 the stride stays 3200, so height 480 gives biSizeImage
        // 3200*480 = 1,536,000.
        stride = (stride + 3u) & ~3u;
        header->biSizeImage = stride * (uint)Math.Abs(header->biHeight);
        header->biCompression = 0;
        header->biXPelsPerMeter = 0;
        header->biYPelsPerMeter = 0;
        header->biClrImportant = 0;
        header->biClrUsed = 0;

        uint* palette = GxSysPaletteGet();
        // The loop writes 256 four-byte entries after the header, so bmif must have room for at
        // least 40 + 1024 bytes.
        uint* colors = (uint*)((byte*)bmif + 40);
        for (int i = 0; i < 256; i++)
        {
            colors[i] = palette[i];
        }
    }
}
