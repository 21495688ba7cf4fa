/*
 * Collects SaveResizeDetails as a list data contract and converts the whole list into a
 * MediaLocatorService.SaveResizeDetailsList by passing each item through its own conversion.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Bratevik.Resources.MediaLocator
{
    [Serializable]
    [CollectionDataContract]
    public class SaveResizeDetailsList : List<SaveResizeDetails>
    {
        public SaveResizeDetailsList()
            : base()
        {
        }

        internal MediaLocatorService.SaveResizeDetailsList ToMediaLocatorServiceSaveResizeDetailsList()
        {
            MediaLocatorService.SaveResizeDetailsList oSvcList = new MediaLocatorService.SaveResizeDetailsList();
            // ConvertAll keeps item order, so the service list matches this one position by
            // position, and an empty list gives an empty service list.
            oSvcList.AddRange(this.ConvertAll(x => MediaLocatorToMediaLocatorService(x)));
            return oSvcList;
        }

        public static MediaLocatorService.SaveResizeDetails MediaLocatorToMediaLocatorService(SaveResizeDetails SRD)
        {
            return SRD.ToMediaLocatorServiceSaveResizeDetails();
        }
    }
}
