/*
 * Calls the Windows common-dialog functions through P/Invoke; GetOFN and GetSFN pass the caller's
 * OpenFileName to them, marshalled in and back out.
 */
using System.Runtime.InteropServices;

public class LocalDialog
{
    /// <summary>
    /// CharSet.Auto selects the Unicode entry points on Windows NT platforms.
    /// </summary>
    [DllImport("Comdlg32.dll", SetLastError = true, ThrowOnUnmappableChar = true, CharSet = CharSet.Auto)]
    public static extern bool GetOpenFileName([In, Out] OpenFileName ofn);

    [DllImport("Comdlg32.dll", SetLastError = true, ThrowOnUnmappableChar = true, CharSet = CharSet.Auto)]
    public static extern bool GetSaveFileName([In, Out] OpenFileName ofn);

    //////////////////////////////////////////////////////////////////////
    public static bool GetOFN([In, Out] OpenFileName ofn)
    {
        return GetOpenFileName(ofn);
    }

    public static bool GetSFN([In, Out] OpenFileName ofn)
    {
        return GetSaveFileName(ofn);
    }
}
