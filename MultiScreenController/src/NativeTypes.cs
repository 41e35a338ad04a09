// Types of the touch-screen engine and of the Windows API that Module1 uses.

/// <summary>The engine's layer control; only used through pointers.</summary>
internal struct LayerControll
{
}

/// <summary>The engine's debug settings; only used through pointers.</summary>
internal struct Debug
{
}

/// <summary>A window handle.</summary>
internal struct HWND__
{
    internal int unused;
}

internal struct tagBITMAPINFOHEADER
{
    internal uint biSize;
    internal int biWidth;
    internal int biHeight;
    internal ushort biPlanes;
    internal ushort biBitCount;
    internal uint biCompression;
    internal uint biSizeImage;
    internal int biXPelsPerMeter;
    internal int biYPelsPerMeter;
    internal uint biClrUsed;
    internal uint biClrImportant;
}

/// <summary>The header followed by the colour table.</summary>
internal unsafe struct tagBITMAPINFO
{
    internal tagBITMAPINFOHEADER bmiHeader;
    internal fixed uint bmiColors[1];
}
