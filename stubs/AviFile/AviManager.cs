// Stand-in for the AviFile wrapper library (an AVI writer over the Windows Video for Windows API):
// creates the AVI file and finishes it on Close.
using System;
using System.Drawing;
using System.IO;

namespace AviFile
{
    /// <summary>
    /// An AVI file being written: one video stream, finished by Close.
    /// </summary>
    public class AviManager
    {
        #region Fields
        private BinaryWriter m_writer;
        private VideoStream m_videoStream;
        #endregion

        /// <summary>
        /// Creates (or overwrites) the AVI file. Opening an existing file for editing is not supported.
        /// </summary>
        public AviManager(string _fileName, bool _open)
        {
            if (_open)
            {
                throw new NotSupportedException("Only new AVI files can be written.");
            }
            m_writer = new BinaryWriter(new FileStream(_fileName, FileMode.Create));
        }

        /// <summary>
        /// Adds the video stream; the first frame fixes its size. Frames are stored as uncompressed
        /// 24-bit DIBs whatever codec the options name.
        /// </summary>
        public VideoStream AddVideoStream(Avi.AVICOMPRESSOPTIONS _options, double _frameRate, Bitmap _firstFrame)
        {
            m_videoStream = new VideoStream(m_writer, _options, _frameRate, _firstFrame);
            return m_videoStream;
        }

        /// <summary>
        /// Writes the index and the final headers and closes the file.
        /// </summary>
        public void Close()
        {
            if (m_videoStream != null)
            {
                m_videoStream.Finish();
            }
            m_writer.Close();
        }
    }
}
