// Stand-in for the AviFile wrapper library (an AVI writer over the Windows Video for Windows API):
// writes the RIFF AVI headers, the '00db' frames (uncompressed bottom-up 24-bit DIBs) and the idx1 index.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace AviFile
{
    /// <summary>
    /// The video stream of an AVI file being written.
    /// </summary>
    public class VideoStream
    {
        #region Fields
        // Bytes before the first frame: RIFF, hdrl list (avih, strl list with strh and strf), movi list header.
        private const int HeaderSize = 224;
        private const uint AVIIF_KEYFRAME = 0x10;
        private const uint AVIF_HASINDEX = 0x10;
        private BinaryWriter m_writer;
        private Avi.AVICOMPRESSOPTIONS m_options;
        private double m_frameRate;
        private int m_width;
        private int m_height;
        // A DIB row is padded to a multiple of 4 bytes.
        private int m_rowSize;
        // Offset of each frame chunk from the 'movi' list type, as idx1 wants it.
        private List<uint> m_frameOffsets = new List<uint>();
        #endregion

        /// <summary>
        /// Writes the headers and the first frame, whose size fixes the stream's size.
        /// </summary>
        internal VideoStream(BinaryWriter _writer, Avi.AVICOMPRESSOPTIONS _options, double _frameRate, Bitmap _firstFrame)
        {
            m_writer = _writer;
            m_options = _options;
            m_frameRate = _frameRate;
            m_width = _firstFrame.Width;
            m_height = _firstFrame.Height;
            m_rowSize = (m_width * 3 + 3) & ~3;
            WriteHeaders();
            AddFrame(_firstFrame);
        }

        private int FrameSize
        {
            get { return m_rowSize * m_height; }
        }

        /// <summary>
        /// Appends a frame of the stream's size as an uncompressed bottom-up 24-bit DIB.
        /// </summary>
        public void AddFrame(Bitmap _bitmap)
        {
            BitmapData aData = _bitmap.LockBits(new Rectangle(0, 0, m_width, m_height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            m_frameOffsets.Add((uint)(m_writer.BaseStream.Position - (HeaderSize - 4)));
            WriteFourCC("00db");
            m_writer.Write(FrameSize);
            byte[] aRow = new byte[m_rowSize];
            for (int y = m_height - 1; y >= 0; y--)
            {
                Marshal.Copy(aData.Scan0 + y * aData.Stride, aRow, 0, m_width * 3);
                m_writer.Write(aRow);
            }
            _bitmap.UnlockBits(aData);
        }

        /// <summary>
        /// Writes the idx1 index after the frames and rewrites the headers with the frame count.
        /// </summary>
        internal void Finish()
        {
            WriteFourCC("idx1");
            m_writer.Write(16 * m_frameOffsets.Count);
            foreach (uint aOffset in m_frameOffsets)
            {
                WriteFourCC("00db");
                m_writer.Write(AVIIF_KEYFRAME);
                m_writer.Write(aOffset);
                m_writer.Write(FrameSize);
            }
            m_writer.Seek(0, SeekOrigin.Begin);
            WriteHeaders();
        }

        private void WriteHeaders()
        {
            int aFrames = m_frameOffsets.Count;
            int aMoviSize = 4 + aFrames * (8 + FrameSize);

            WriteFourCC("RIFF");
            m_writer.Write(HeaderSize - 12 + aMoviSize + 8 + 16 * aFrames);
            WriteFourCC("AVI ");
            WriteFourCC("LIST");
            m_writer.Write(192);
            WriteFourCC("hdrl");

            WriteFourCC("avih");
            m_writer.Write(56);
            m_writer.Write((int)Math.Round(1e6 / m_frameRate));
            m_writer.Write((int)Math.Round(FrameSize * m_frameRate));
            m_writer.Write(0);
            m_writer.Write(AVIF_HASINDEX);
            m_writer.Write(aFrames);
            m_writer.Write(0);
            m_writer.Write(1);
            m_writer.Write(FrameSize);
            m_writer.Write(m_width);
            m_writer.Write(m_height);
            m_writer.Write(new byte[16]);

            WriteFourCC("LIST");
            m_writer.Write(116);
            WriteFourCC("strl");
            WriteFourCC("strh");
            m_writer.Write(56);
            m_writer.Write(m_options.fccType);
            m_writer.Write(0);
            m_writer.Write(0);
            m_writer.Write(0);
            m_writer.Write(0);
            // Rate / scale = frames per second.
            m_writer.Write(1000);
            m_writer.Write((int)Math.Round(m_frameRate * 1000));
            m_writer.Write(0);
            m_writer.Write(aFrames);
            m_writer.Write(FrameSize);
            m_writer.Write(m_options.dwQuality);
            m_writer.Write(0);
            m_writer.Write((short)0);
            m_writer.Write((short)0);
            m_writer.Write((short)m_width);
            m_writer.Write((short)m_height);

            // BITMAPINFOHEADER: positive height = bottom-up rows, compression 0 = BI_RGB.
            WriteFourCC("strf");
            m_writer.Write(40);
            m_writer.Write(40);
            m_writer.Write(m_width);
            m_writer.Write(m_height);
            m_writer.Write((short)1);
            m_writer.Write((short)24);
            m_writer.Write(0);
            m_writer.Write(FrameSize);
            m_writer.Write(new byte[16]);

            WriteFourCC("LIST");
            m_writer.Write(aMoviSize);
            WriteFourCC("movi");
        }

        private void WriteFourCC(string _code)
        {
            m_writer.Write(Avi.mmioStringToFOURCC(_code, 0));
        }
    }
}
