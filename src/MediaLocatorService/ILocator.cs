namespace Bratevik.Resources.MediaLocator.MediaLocatorService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MediaLocatorService.ILocator")]
    public interface ILocator
    {

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocator/GetSavePath", ReplyAction="http://tempuri.org/ILocator/GetSavePathResponse")]
        string GetSavePath(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocator/GetPhysicalPath", ReplyAction="http://tempuri.org/ILocator/GetPhysicalPathResponse")]
        string GetPhysicalPath(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocator/GetPhysicalPath2", ReplyAction="http://tempuri.org/ILocator/GetPhysicalPath2Response")]
        string GetPhysicalPath2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocator/GetServingURL", ReplyAction="http://tempuri.org/ILocator/GetServingURLResponse")]
        string GetServingURL(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocator/GetServingURL2", ReplyAction="http://tempuri.org/ILocator/GetServingURL2Response")]
        string GetServingURL2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocator/FileExists", ReplyAction="http://tempuri.org/ILocator/FileExistsResponse")]
        bool FileExists(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocator/FileExists2", ReplyAction="http://tempuri.org/ILocator/FileExists2Response")]
        bool FileExists2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocator/GetFileContents", ReplyAction="http://tempuri.org/ILocator/GetFileContentsResponse")]
        byte[] GetFileContents(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocator/GetFileContents2", ReplyAction="http://tempuri.org/ILocator/GetFileContents2Response")]
        byte[] GetFileContents2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocator/GetFileContentStream", ReplyAction="http://tempuri.org/ILocator/GetFileContentStreamResponse")]
        System.IO.Stream GetFileContentStream(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocator/GetFileContentStream2", ReplyAction="http://tempuri.org/ILocator/GetFileContentStream2Response")]
        System.IO.Stream GetFileContentStream2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocator/GetCloudURL", ReplyAction="http://tempuri.org/ILocator/GetCloudURLResponse")]
        string GetCloudURL(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD, System.DateTime dtExpiry);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocator/GetCloudURL2", ReplyAction="http://tempuri.org/ILocator/GetCloudURL2Response")]
        string GetCloudURL2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD, System.DateTime dtExpiry);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocator/GetFileDetails", ReplyAction="http://tempuri.org/ILocator/GetFileDetailsResponse")]
        Bratevik.Resources.MediaLocator.MediaLocatorService.FileDetails GetFileDetails(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocator/GetFileDetails2", ReplyAction="http://tempuri.org/ILocator/GetFileDetails2Response")]
        Bratevik.Resources.MediaLocator.MediaLocatorService.FileDetails GetFileDetails2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocator/SaveFileContents", ReplyAction="http://tempuri.org/ILocator/SaveFileContentsResponse")]
        bool SaveFileContents(byte[] bteData, string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD, Bratevik.Resources.MediaLocator.MediaLocatorService.SaveResizeDetailsList lstoSRDL);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocator/SaveFileContentsStream", ReplyAction="http://tempuri.org/ILocator/SaveFileContentsStreamResponse")]
        Bratevik.Resources.MediaLocator.MediaLocatorService.SaveFileContentsStreamResponse SaveFileContentsStream(Bratevik.Resources.MediaLocator.MediaLocatorService.FileUploadMessage request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILocator/ServiceInformation", ReplyAction="http://tempuri.org/ILocator/ServiceInformationResponse")]
        string ServiceInformation();
    }
}
