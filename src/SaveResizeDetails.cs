/*
 * Extends the resize settings with SaveToType and an internal SavePath, and converts to a
 * MediaLocatorService.SaveResizeDetails that carries the five base values plus SaveToType.
 */
using System;
using System.Runtime.Serialization;

namespace Bratevik.Resources.MediaLocator
{
    [Serializable]
    [DataContract]
    public class SaveResizeDetails : ResizeDetails
    {
        [DataMember]
        public string SaveToType { get; set; }

        [DataMember]
        internal string SavePath { get; set; }

        public SaveResizeDetails()
        {
            // Both strings start empty rather than null, and the base defaults come from the
            // inherited parameterless constructor.
            SaveToType = string.Empty; SavePath = string.Empty;
        }

        internal MediaLocatorService.SaveResizeDetails ToMediaLocatorServiceSaveResizeDetails()
        {
            return new MediaLocatorService.SaveResizeDetails()
            {
                Scale = Scale,
                Height = Height,
                Width = Width,
                Resolution = Resolution,
                CacheTimeout = CacheTimeout,
                SaveToType = SaveToType
            };
        }
    }
}
