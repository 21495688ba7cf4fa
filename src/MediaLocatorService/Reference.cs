namespace Bratevik.Resources.MediaLocator.MediaLocatorService {

    [System.Runtime.Serialization.DataContractAttribute(Name="ResizeDetails", Namespace="http://schemas.datacontract.org/2004/07/Bratevik.MediaLocationService")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SaveResizeDetails))]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ResizeDetails : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int CacheTimeoutField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int HeightField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ResolutionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double ScaleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int WidthField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int CacheTimeout {
            get {
                return this.CacheTimeoutField;
            }
            set {
                if ((this.CacheTimeoutField.Equals(value) != true)) {
                    this.CacheTimeoutField = value;
                    this.RaisePropertyChanged("CacheTimeout");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Height {
            get {
                return this.HeightField;
            }
            set {
                if ((this.HeightField.Equals(value) != true)) {
                    this.HeightField = value;
                    this.RaisePropertyChanged("Height");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Resolution {
            get {
                return this.ResolutionField;
            }
            set {
                if ((this.ResolutionField.Equals(value) != true)) {
                    this.ResolutionField = value;
                    this.RaisePropertyChanged("Resolution");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Scale {
            get {
                return this.ScaleField;
            }
            set {
                if ((this.ScaleField.Equals(value) != true)) {
                    this.ScaleField = value;
                    this.RaisePropertyChanged("Scale");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Width {
            get {
                return this.WidthField;
            }
            set {
                if ((this.WidthField.Equals(value) != true)) {
                    this.WidthField = value;
                    this.RaisePropertyChanged("Width");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="SaveResizeDetails", Namespace="http://schemas.datacontract.org/2004/07/Bratevik.MediaLocationService")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SaveResizeDetails : ResizeDetails {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SaveToTypeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SaveToType {
            get {
                return this.SaveToTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.SaveToTypeField, value) != true)) {
                    this.SaveToTypeField = value;
                    this.RaisePropertyChanged("SaveToType");
                }
            }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="FileDetails", Namespace="http://schemas.datacontract.org/2004/07/Bratevik.MediaLocationService")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class FileDetails : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ExistsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FileSizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int HeightField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhysicalPathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ServingURLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int WidthField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Exists {
            get {
                return this.ExistsField;
            }
            set {
                if ((this.ExistsField.Equals(value) != true)) {
                    this.ExistsField = value;
                    this.RaisePropertyChanged("Exists");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FileSize {
            get {
                return this.FileSizeField;
            }
            set {
                if ((this.FileSizeField.Equals(value) != true)) {
                    this.FileSizeField = value;
                    this.RaisePropertyChanged("FileSize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Height {
            get {
                return this.HeightField;
            }
            set {
                if ((this.HeightField.Equals(value) != true)) {
                    this.HeightField = value;
                    this.RaisePropertyChanged("Height");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PhysicalPath {
            get {
                return this.PhysicalPathField;
            }
            set {
                if ((object.ReferenceEquals(this.PhysicalPathField, value) != true)) {
                    this.PhysicalPathField = value;
                    this.RaisePropertyChanged("PhysicalPath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ServingURL {
            get {
                return this.ServingURLField;
            }
            set {
                if ((object.ReferenceEquals(this.ServingURLField, value) != true)) {
                    this.ServingURLField = value;
                    this.RaisePropertyChanged("ServingURL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Width {
            get {
                return this.WidthField;
            }
            set {
                if ((this.WidthField.Equals(value) != true)) {
                    this.WidthField = value;
                    this.RaisePropertyChanged("Width");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="SaveResizeDetailsList", Namespace="http://schemas.datacontract.org/2004/07/Bratevik.MediaLocationService", ItemName="SaveResizeDetails")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SaveResizeDetailsList : System.Collections.Generic.List<SaveResizeDetails> {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="RequestMetaData", Namespace="http://schemas.datacontract.org/2004/07/Bratevik.MediaLocationService")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RequestMetaData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ResizeDetails oRDField;
        
        private string sArgumentCheckSumField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sInstallationCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sInstallationGroupField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sOverrideExtensionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sSubstitutionsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sSystemField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sUserPrefixField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sUserSuffixField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ResizeDetails oRD {
            get {
                return this.oRDField;
            }
            set {
                if ((object.ReferenceEquals(this.oRDField, value) != true)) {
                    this.oRDField = value;
                    this.RaisePropertyChanged("oRD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string sArgumentCheckSum {
            get {
                return this.sArgumentCheckSumField;
            }
            set {
                if ((object.ReferenceEquals(this.sArgumentCheckSumField, value) != true)) {
                    this.sArgumentCheckSumField = value;
                    this.RaisePropertyChanged("sArgumentCheckSum");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sID {
            get {
                return this.sIDField;
            }
            set {
                if ((object.ReferenceEquals(this.sIDField, value) != true)) {
                    this.sIDField = value;
                    this.RaisePropertyChanged("sID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sInstallationCode {
            get {
                return this.sInstallationCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.sInstallationCodeField, value) != true)) {
                    this.sInstallationCodeField = value;
                    this.RaisePropertyChanged("sInstallationCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sInstallationGroup {
            get {
                return this.sInstallationGroupField;
            }
            set {
                if ((object.ReferenceEquals(this.sInstallationGroupField, value) != true)) {
                    this.sInstallationGroupField = value;
                    this.RaisePropertyChanged("sInstallationGroup");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sOverrideExtension {
            get {
                return this.sOverrideExtensionField;
            }
            set {
                if ((object.ReferenceEquals(this.sOverrideExtensionField, value) != true)) {
                    this.sOverrideExtensionField = value;
                    this.RaisePropertyChanged("sOverrideExtension");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sSubstitutions {
            get {
                return this.sSubstitutionsField;
            }
            set {
                if ((object.ReferenceEquals(this.sSubstitutionsField, value) != true)) {
                    this.sSubstitutionsField = value;
                    this.RaisePropertyChanged("sSubstitutions");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sSystem {
            get {
                return this.sSystemField;
            }
            set {
                if ((object.ReferenceEquals(this.sSystemField, value) != true)) {
                    this.sSystemField = value;
                    this.RaisePropertyChanged("sSystem");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sType {
            get {
                return this.sTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.sTypeField, value) != true)) {
                    this.sTypeField = value;
                    this.RaisePropertyChanged("sType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sUserPrefix {
            get {
                return this.sUserPrefixField;
            }
            set {
                if ((object.ReferenceEquals(this.sUserPrefixField, value) != true)) {
                    this.sUserPrefixField = value;
                    this.RaisePropertyChanged("sUserPrefix");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sUserSuffix {
            get {
                return this.sUserSuffixField;
            }
            set {
                if ((object.ReferenceEquals(this.sUserSuffixField, value) != true)) {
                    this.sUserSuffixField = value;
                    this.RaisePropertyChanged("sUserSuffix");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="FileUploadMessage", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class FileUploadMessage {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public Bratevik.Resources.MediaLocator.MediaLocatorService.RequestMetaData RequestDetails;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream strData;
        
        public FileUploadMessage() {
        }
        
        public FileUploadMessage(Bratevik.Resources.MediaLocator.MediaLocatorService.RequestMetaData RequestDetails, System.IO.Stream strData) {
            this.RequestDetails = RequestDetails;
            this.strData = strData;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SaveFileContentsStreamResponse {
        
        public SaveFileContentsStreamResponse() {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class LocatorClient : System.ServiceModel.ClientBase<Bratevik.Resources.MediaLocator.MediaLocatorService.ILocator>, Bratevik.Resources.MediaLocator.MediaLocatorService.ILocator {
        
        public LocatorClient() {
        }
        
        public LocatorClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LocatorClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LocatorClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LocatorClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string GetSavePath(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum) {
            return base.Channel.GetSavePath(sInstallationCode, sInstallationGroup, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, sArgumentCheckSum);
        }
        
        public string GetPhysicalPath(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD) {
            return base.Channel.GetPhysicalPath(sInstallationCode, sInstallationGroup, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, sArgumentCheckSum, oRD);
        }
        public string GetPhysicalPath2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD) {
            return base.Channel.GetPhysicalPath2(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, sArgumentCheckSum, oRD);
        }
        
        public string GetServingURL(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD) {
            return base.Channel.GetServingURL(sInstallationCode, sInstallationGroup, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, sArgumentCheckSum, oRD);
        }
        public string GetServingURL2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD) {
            return base.Channel.GetServingURL2(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, sArgumentCheckSum, oRD);
        }
        
        public bool FileExists(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum) {
            return base.Channel.FileExists(sInstallationCode, sInstallationGroup, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, sArgumentCheckSum);
        }
        public bool FileExists2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum) {
            return base.Channel.FileExists2(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, sArgumentCheckSum);
        }
        
        public byte[] GetFileContents(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD) {
            return base.Channel.GetFileContents(sInstallationCode, sInstallationGroup, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, sArgumentCheckSum, oRD);
        }
        public byte[] GetFileContents2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD) {
            return base.Channel.GetFileContents2(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, sArgumentCheckSum, oRD);
        }
        
        public System.IO.Stream GetFileContentStream(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD) {
            return base.Channel.GetFileContentStream(sInstallationCode, sInstallationGroup, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, sArgumentCheckSum, oRD);
        }
        public System.IO.Stream GetFileContentStream2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD) {
            return base.Channel.GetFileContentStream2(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, sArgumentCheckSum, oRD);
        }
        public string GetCloudURL(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD, System.DateTime dtExpiry) {
            return base.Channel.GetCloudURL(sInstallationCode, sInstallationGroup, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, sArgumentCheckSum, oRD, dtExpiry);
        }
        public string GetCloudURL2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD, System.DateTime dtExpiry) {
            return base.Channel.GetCloudURL2(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, sArgumentCheckSum, oRD, dtExpiry);
        }
        
        public Bratevik.Resources.MediaLocator.MediaLocatorService.FileDetails GetFileDetails(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD) {
            return base.Channel.GetFileDetails(sInstallationCode, sInstallationGroup, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, sArgumentCheckSum, oRD);
        }
        public Bratevik.Resources.MediaLocator.MediaLocatorService.FileDetails GetFileDetails2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD) {
            return base.Channel.GetFileDetails2(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, sArgumentCheckSum, oRD);
        }
        
        public bool SaveFileContents(byte[] bteData, string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, Bratevik.Resources.MediaLocator.MediaLocatorService.ResizeDetails oRD, Bratevik.Resources.MediaLocator.MediaLocatorService.SaveResizeDetailsList lstoSRDL) {
            return base.Channel.SaveFileContents(bteData, sInstallationCode, sInstallationGroup, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, sArgumentCheckSum, oRD, lstoSRDL);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Bratevik.Resources.MediaLocator.MediaLocatorService.SaveFileContentsStreamResponse Bratevik.Resources.MediaLocator.MediaLocatorService.ILocator.SaveFileContentsStream(Bratevik.Resources.MediaLocator.MediaLocatorService.FileUploadMessage request) {
            return base.Channel.SaveFileContentsStream(request);
        }
        
        public void SaveFileContentsStream(Bratevik.Resources.MediaLocator.MediaLocatorService.RequestMetaData RequestDetails, System.IO.Stream strData) {
            Bratevik.Resources.MediaLocator.MediaLocatorService.FileUploadMessage inValue = new Bratevik.Resources.MediaLocator.MediaLocatorService.FileUploadMessage();
            inValue.RequestDetails = RequestDetails;
            inValue.strData = strData;
            Bratevik.Resources.MediaLocator.MediaLocatorService.SaveFileContentsStreamResponse retVal = ((Bratevik.Resources.MediaLocator.MediaLocatorService.ILocator)(this)).SaveFileContentsStream(inValue);
        }
        
        public string ServiceInformation() {
            return base.Channel.ServiceInformation();
        }
    }
}
