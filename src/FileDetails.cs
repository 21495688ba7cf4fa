/*
 * Carries the extended details of one stored media file (serving URL, physical path, whether it
 * exists, size and pixel dimensions) as a data contract that can also be binary serialized. Only
 * code in this assembly can construct it, because the sole constructor is internal; outside
 * callers receive filled instances but can still change any property through its public setters.
 */
using System;
using System.Runtime.Serialization;

namespace Bratevik.Resources.MediaLocator
{
    /// <summary>
    /// Represents the extended details of a given media file, such as physical path and serving URL etc.
    /// </summary>
    [DataContract]
    [Serializable]
    public class FileDetails
    {
        [DataMember]
        public string ServingURL { get; set; }
        [DataMember]
        public string PhysicalPath { get; set; }
        [DataMember]
        public bool Exists { get; set; }
        /// <summary>
        /// Size in bytes, held as a long so files past int's limit of 2,147,483,647 bytes still
        /// fit.
        /// </summary>
        [DataMember]
        public long FileSize { get; set; }
        [DataMember]
        public int Height { get; set; }
        [DataMember]
        public int Width { get; set; }

        /// <summary>
        /// Instantiates an instance of the FileDetails class.
        /// </summary>
        /// <param name="sServingURL">The underlying file's serving URL.</param>
        /// <param name="sPhysicalPath">The underlying file's physical path.</param>
        /// <param name="bExists">Whether or not the underlying file exists currently.</param>
        /// <param name="iFileSize">The underlying file's size in bytes.</param>
        /// <param name="iHeight">The underlying file's height in pixels.</param>
        /// <param name="iWidth">The underlying file's width in pixels.</param>
        internal FileDetails(string sServingURL, string sPhysicalPath, bool bExists, long iFileSize, int iHeight, int iWidth)
        {
            // No argument is checked, so nulls, zeros and negative numbers are stored exactly as
            // passed.
            this.ServingURL = sServingURL;
            this.PhysicalPath = sPhysicalPath;
            this.Exists = bExists;
            this.FileSize = iFileSize;
            this.Height = iHeight;
            this.Width = iWidth;
        }
    }
}
