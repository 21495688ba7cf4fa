/*
 * Holds resize settings (scale, height, width, resolution and cache timeout) as a data contract,
 * and copies them field by field into a new MediaLocatorService.ResizeDetails.
 */
using System;
using System.Runtime.Serialization;

namespace Bratevik.Resources.MediaLocator
{
    [Serializable]
    [DataContract]
    public class ResizeDetails
    {
        [DataMember]
        public double Scale { get; set; }

        [DataMember]
        public int Height { get; set; }

        [DataMember]
        public int Width { get; set; }

        [DataMember]
        public int Resolution { get; set; }

        [DataMember]
        public int CacheTimeout { get; set; }

        /// <summary>
        /// Chains to the full constructor with scale 1.0, height and width 0, resolution 200 and
        /// cache timeout 0.
        /// </summary>
        public ResizeDetails()
            : this(1.0, 0, 0, 200, 0)
        {
        }

        public ResizeDetails(double dblScale, int iHeight, int iWidth, int iResolution, int iCacheTimeout)
        {
            this.Scale = dblScale;
            this.Height = iHeight;
            this.Width = iWidth;
            this.Resolution = iResolution;
            this.CacheTimeout = iCacheTimeout;
        }

        /// <summary>
        /// Builds a new service-side object on each call, so later changes to this instance do not
        /// reach it.
        /// </summary>
        internal MediaLocatorService.ResizeDetails ToMediaLocatorServiceResizeDetails()
        {
            return new MediaLocatorService.ResizeDetails()
            {
                Scale = Scale,
                Height = Height,
                Width = Width,
                Resolution = Resolution,
                CacheTimeout = CacheTimeout
            };
        }
    }
}
