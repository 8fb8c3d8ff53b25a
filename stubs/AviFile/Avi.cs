// Stand-in for the AviFile wrapper library (an AVI writer over the Windows Video for Windows API):
// the compression options that callers fill in and the FOURCC helper.
using System;

namespace AviFile
{
    /// <summary>
    /// Video for Windows types and helpers that callers use to describe a video stream.
    /// </summary>
    public class Avi
    {
        /// <summary>
        /// Compression options of a video stream, in the layout that is handed to the writer.
        /// </summary>
        public struct AVICOMPRESSOPTIONS
        {
            public uint fccType;
            public uint fccHandler;
            public uint dwKeyFrameEvery;
            public uint dwQuality;
            public uint dwBytesPerSecond;
            public uint dwFlags;
            public IntPtr lpFormat;
            public uint cbFormat;
            public IntPtr lpParms;
            public uint cbParms;
            public uint dwInterleaveEvery;
        }

        /// <summary>
        /// The same compression options as a class, filled in field by field and turned into the struct.
        /// </summary>
        public class AVICOMPRESSOPTIONS_CLASS
        {
            public uint fccType;
            public uint fccHandler;
            public uint dwKeyFrameEvery;
            public uint dwQuality;
            public uint dwBytesPerSecond;
            public uint dwFlags;
            public IntPtr lpFormat;
            public uint cbFormat;
            public IntPtr lpParms;
            public uint cbParms;
            public uint dwInterleaveEvery;

            /// <summary>
            /// Copies the options into an AVICOMPRESSOPTIONS struct.
            /// </summary>
            public AVICOMPRESSOPTIONS ToStruct()
            {
                AVICOMPRESSOPTIONS aStruct = new AVICOMPRESSOPTIONS();
                aStruct.fccType = fccType;
                aStruct.fccHandler = fccHandler;
                aStruct.dwKeyFrameEvery = dwKeyFrameEvery;
                aStruct.dwQuality = dwQuality;
                aStruct.dwBytesPerSecond = dwBytesPerSecond;
                aStruct.dwFlags = dwFlags;
                aStruct.lpFormat = lpFormat;
                aStruct.cbFormat = cbFormat;
                aStruct.lpParms = lpParms;
                aStruct.cbParms = cbParms;
                aStruct.dwInterleaveEvery = dwInterleaveEvery;
                return aStruct;
            }
        }

        /// <summary>
        /// Packs the first four characters of a code (padded with blanks) into a FOURCC,
        /// first character in the low byte. The flags are not used.
        /// </summary>
        public static int mmioStringToFOURCC(string _code, int _flags)
        {
            string aCode = _code.PadRight(4);
            return aCode[0] | aCode[1] << 8 | aCode[2] << 16 | aCode[3] << 24;
        }
    }
}
