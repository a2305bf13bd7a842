namespace Valletra.Venue.CNDownloadAPI {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceSettings))]
    public partial class StreamDeviceRequestSettings : System.Web.Services.Protocols.SoapHeader {
        
        private string aPIKeyField;
        
        private string destinationUniqueIDField;
        
        private int destinationTypeIDField;
        
        private string authTokenField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        public string APIKey {
            get {
                return this.aPIKeyField;
            }
            set {
                this.aPIKeyField = value;
            }
        }
        
        public string DestinationUniqueID {
            get {
                return this.destinationUniqueIDField;
            }
            set {
                this.destinationUniqueIDField = value;
            }
        }
        
        public int DestinationTypeID {
            get {
                return this.destinationTypeIDField;
            }
            set {
                this.destinationTypeIDField = value;
            }
        }
        
        public string AuthToken {
            get {
                return this.authTokenField;
            }
            set {
                this.authTokenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.cinemanow.com/api/", IsNullable=false)]
    public partial class DeviceSettings : StreamDeviceRequestSettings {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class FileType {
        
        private DRMProvider file_DRMProviderField;
        
        private AccessType file_AccessTypeField;
        
        private FileProfile file_FileProfileField;
        
        private VideoFormat file_VideoFormatField;
        
        private FileExtension file_FileExtensionField;

        public DRMProvider File_DRMProvider {
            get {
                return this.file_DRMProviderField;
            }
            set {
                this.file_DRMProviderField = value;
            }
        }
        
        public AccessType File_AccessType {
            get {
                return this.file_AccessTypeField;
            }
            set {
                this.file_AccessTypeField = value;
            }
        }
        
        public FileProfile File_FileProfile {
            get {
                return this.file_FileProfileField;
            }
            set {
                this.file_FileProfileField = value;
            }
        }
        
        public VideoFormat File_VideoFormat {
            get {
                return this.file_VideoFormatField;
            }
            set {
                this.file_VideoFormatField = value;
            }
        }
        
        public FileExtension File_FileExtension {
            get {
                return this.file_FileExtensionField;
            }
            set {
                this.file_FileExtensionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class AlternateFile {
        
        private int assetIDField;
        
        private string downloadURLField;
        
        private int cDNIDField;
        
        private string licenseURLField;
        
        private FileType filePropertiesField;

        public int AssetID {
            get {
                return this.assetIDField;
            }
            set {
                this.assetIDField = value;
            }
        }
        
        public string DownloadURL {
            get {
                return this.downloadURLField;
            }
            set {
                this.downloadURLField = value;
            }
        }
        
        public int CDNID {
            get {
                return this.cDNIDField;
            }
            set {
                this.cDNIDField = value;
            }
        }
        
        public string LicenseURL {
            get {
                return this.licenseURLField;
            }
            set {
                this.licenseURLField = value;
            }
        }
        
        public FileType FileProperties {
            get {
                return this.filePropertiesField;
            }
            set {
                this.filePropertiesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class TitleRulesInfo {
        
        private string browseexpiredateField;
        
        public string browseexpiredate {
            get {
                return this.browseexpiredateField;
            }
            set {
                this.browseexpiredateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class ImageInfo {
        
        private string urlField;
        
        private string sxField;
        
        private string targetField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sx {
            get {
                return this.sxField;
            }
            set {
                this.sxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string target {
            get {
                return this.targetField;
            }
            set {
                this.targetField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class MetaDataInfo {
        
        private string titletypeField;
        
        private string nameField;
        
        private string descshortField;
        
        private string desclongField;
        
        private string boxartField;
        
        private string ratingField;
        
        private string clipauthorField;
        
        private string keywordsField;
        
        private string copyrightField;
        
        private string userratingField;
        
        private string runtimeField;
        
        private string releasedateField;
        
        private string aspectratioField;
        
        private string genreField;
        
        private string directorsField;
        
        private string actorsField;
        
        private string producersField;
        
        private string writersField;
        
        private string versionField;
        
        public string titletype {
            get {
                return this.titletypeField;
            }
            set {
                this.titletypeField = value;
            }
        }
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string descshort {
            get {
                return this.descshortField;
            }
            set {
                this.descshortField = value;
            }
        }
        
        public string desclong {
            get {
                return this.desclongField;
            }
            set {
                this.desclongField = value;
            }
        }
        
        public string boxart {
            get {
                return this.boxartField;
            }
            set {
                this.boxartField = value;
            }
        }
        
        public string rating {
            get {
                return this.ratingField;
            }
            set {
                this.ratingField = value;
            }
        }
        
        public string clipauthor {
            get {
                return this.clipauthorField;
            }
            set {
                this.clipauthorField = value;
            }
        }
        
        public string keywords {
            get {
                return this.keywordsField;
            }
            set {
                this.keywordsField = value;
            }
        }
        
        public string copyright {
            get {
                return this.copyrightField;
            }
            set {
                this.copyrightField = value;
            }
        }
        
        public string userrating {
            get {
                return this.userratingField;
            }
            set {
                this.userratingField = value;
            }
        }
        
        public string runtime {
            get {
                return this.runtimeField;
            }
            set {
                this.runtimeField = value;
            }
        }
        
        public string releasedate {
            get {
                return this.releasedateField;
            }
            set {
                this.releasedateField = value;
            }
        }
        
        public string aspectratio {
            get {
                return this.aspectratioField;
            }
            set {
                this.aspectratioField = value;
            }
        }
        
        public string genre {
            get {
                return this.genreField;
            }
            set {
                this.genreField = value;
            }
        }
        
        public string directors {
            get {
                return this.directorsField;
            }
            set {
                this.directorsField = value;
            }
        }
        
        public string actors {
            get {
                return this.actorsField;
            }
            set {
                this.actorsField = value;
            }
        }
        
        public string producers {
            get {
                return this.producersField;
            }
            set {
                this.producersField = value;
            }
        }
        
        public string writers {
            get {
                return this.writersField;
            }
            set {
                this.writersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class TitleInfo {
        
        private MetaDataInfo metadataField;
        
        private ImageInfo[] filesField;
        
        private TitleRulesInfo titlerulesField;
        
        private int titleidField;
        
        public MetaDataInfo metadata {
            get {
                return this.metadataField;
            }
            set {
                this.metadataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("image", IsNullable=false)]
        public ImageInfo[] files {
            get {
                return this.filesField;
            }
            set {
                this.filesField = value;
            }
        }
        
        public TitleRulesInfo titlerules {
            get {
                return this.titlerulesField;
            }
            set {
                this.titlerulesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int titleid {
            get {
                return this.titleidField;
            }
            set {
                this.titleidField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class TitleData {
        
        private int titleidField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int titleid {
            get {
                return this.titleidField;
            }
            set {
                this.titleidField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class SkuData {
        
        private TitleData titleField;
        
        private int dqidField;
        
        private int skuidField;
        
        public TitleData title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public int dqid {
            get {
                return this.dqidField;
            }
            set {
                this.dqidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int skuid {
            get {
                return this.skuidField;
            }
            set {
                this.skuidField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class PassInfo {
        
        private SkuData skuField;
        
        private string firstplayField;
        
        private int amtofunitsField;
        
        private string unitField;
        
        private int typeField;
        
        private int autodeleteField;

        private int licAvailableCSSBurnField;
        
        private int pidField;
        
        public SkuData sku {
            get {
                return this.skuField;
            }
            set {
                this.skuField = value;
            }
        }
        
        public string firstplay {
            get {
                return this.firstplayField;
            }
            set {
                this.firstplayField = value;
            }
        }
        
        public int amtofunits {
            get {
                return this.amtofunitsField;
            }
            set {
                this.amtofunitsField = value;
            }
        }
        
        public string unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
        
        public int type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public int autodelete {
            get {
                return this.autodeleteField;
            }
            set {
                this.autodeleteField = value;
            }
        }

        public int LicAvailableCSSBurn {
            get {
                return this.licAvailableCSSBurnField;
            }
            set {
                this.licAvailableCSSBurnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int pid {
            get {
                return this.pidField;
            }
            set {
                this.pidField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class LicenseInfo {
        
        private string urlField;
        
        public string url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class AudioInfo {
        
        private string urlField;
        
        private string filenameField;
        
        private string crcField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string filename {
            get {
                return this.filenameField;
            }
            set {
                this.filenameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string crc {
            get {
                return this.crcField;
            }
            set {
                this.crcField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class DownloadInfo {
        
        private string urlField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class FileData {
        
        private DownloadInfo dlField;
        
        private AudioInfo audioField;
        
        private int burnField;
        
        private string filenameField;
        
        private int pidField;
        
        private int bitrateField;
        
        private int audiobitrateField;
        
        private int deviceField;
        
        private int titleidField;
        
        public DownloadInfo dl {
            get {
                return this.dlField;
            }
            set {
                this.dlField = value;
            }
        }
        
        public AudioInfo audio {
            get {
                return this.audioField;
            }
            set {
                this.audioField = value;
            }
        }
        
        public int burn {
            get {
                return this.burnField;
            }
            set {
                this.burnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string filename {
            get {
                return this.filenameField;
            }
            set {
                this.filenameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int pid {
            get {
                return this.pidField;
            }
            set {
                this.pidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int bitrate {
            get {
                return this.bitrateField;
            }
            set {
                this.bitrateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int audiobitrate {
            get {
                return this.audiobitrateField;
            }
            set {
                this.audiobitrateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int device {
            get {
                return this.deviceField;
            }
            set {
                this.deviceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int titleid {
            get {
                return this.titleidField;
            }
            set {
                this.titleidField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class FileInfo {
        
        private FileData fileField;
        
        private LicenseInfo licenseField;
        
        private string renewurlField;
        
        private string purchaseurlField;
        
        private string reportAProblemURLField;
        
        private string storeURLField;
        
        private string friendlystorenameField;
        
        public FileData file {
            get {
                return this.fileField;
            }
            set {
                this.fileField = value;
            }
        }
        
        public LicenseInfo license {
            get {
                return this.licenseField;
            }
            set {
                this.licenseField = value;
            }
        }
        
        public string renewurl {
            get {
                return this.renewurlField;
            }
            set {
                this.renewurlField = value;
            }
        }
        
        public string purchaseurl {
            get {
                return this.purchaseurlField;
            }
            set {
                this.purchaseurlField = value;
            }
        }
        
        public string ReportAProblemURL {
            get {
                return this.reportAProblemURLField;
            }
            set {
                this.reportAProblemURLField = value;
            }
        }
        
        public string StoreURL {
            get {
                return this.storeURLField;
            }
            set {
                this.storeURLField = value;
            }
        }
        
        public string friendlystorename {
            get {
                return this.friendlystorenameField;
            }
            set {
                this.friendlystorenameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class contentitem {
        
        private FileInfo contentField;
        
        private PassInfo passField;
        
        private TitleInfo titleField;
        
        private AlternateFile[] alternateFilesField;
        
        public FileInfo Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
        
        public PassInfo pass {
            get {
                return this.passField;
            }
            set {
                this.passField = value;
            }
        }
        
        public TitleInfo title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public AlternateFile[] AlternateFiles {
            get {
                return this.alternateFilesField;
            }
            set {
                this.alternateFilesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class ProductListing {
        
        private int skuIDField;
        
        private StreamAPIPurchaseType purchaseTypeField;
        
        private decimal priceField;
        
        private FileProfile[] availableAssetsField;
        
        private System.DateTime expireDateField;
        
        public int SkuID {
            get {
                return this.skuIDField;
            }
            set {
                this.skuIDField = value;
            }
        }
        
        public StreamAPIPurchaseType PurchaseType {
            get {
                return this.purchaseTypeField;
            }
            set {
                this.purchaseTypeField = value;
            }
        }
        
        public decimal Price {
            get {
                return this.priceField;
            }
            set {
                this.priceField = value;
            }
        }
        
        public FileProfile[] AvailableAssets {
            get {
                return this.availableAssetsField;
            }
            set {
                this.availableAssetsField = value;
            }
        }
        
        public System.DateTime ExpireDate {
            get {
                return this.expireDateField;
            }
            set {
                this.expireDateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class BonusAsset {
        
        private int bonusAssetIDField;
        
        private FileProfile profileField;
        
        private BonusAssetType bonusTypeField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int BonusAssetID {
            get {
                return this.bonusAssetIDField;
            }
            set {
                this.bonusAssetIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public FileProfile Profile {
            get {
                return this.profileField;
            }
            set {
                this.profileField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public BonusAssetType BonusType {
            get {
                return this.bonusTypeField;
            }
            set {
                this.bonusTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TitleListingPurchased))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TitleListingPurchased_IncludeShortDesc))]
    public partial class TitleListing {
        
        private int titleIDField;
        
        private string titleNameField;
        
        private string boxArtPrefixField;
        
        private short titlePositionField;
        
        private int episodeNumberField;
        
        private BonusAsset[] bonusAssetsField;
        
        private bool isTvListingField;
        
        private string mPAARatingField;
        
        private ProductListing[] availableProductsField;
        
        public int TitleID {
            get {
                return this.titleIDField;
            }
            set {
                this.titleIDField = value;
            }
        }
        
        public string TitleName {
            get {
                return this.titleNameField;
            }
            set {
                this.titleNameField = value;
            }
        }
        
        public string BoxArtPrefix {
            get {
                return this.boxArtPrefixField;
            }
            set {
                this.boxArtPrefixField = value;
            }
        }
        
        public short TitlePosition {
            get {
                return this.titlePositionField;
            }
            set {
                this.titlePositionField = value;
            }
        }
        
        public int EpisodeNumber {
            get {
                return this.episodeNumberField;
            }
            set {
                this.episodeNumberField = value;
            }
        }
        
        public BonusAsset[] BonusAssets {
            get {
                return this.bonusAssetsField;
            }
            set {
                this.bonusAssetsField = value;
            }
        }
        
        public bool IsTvListing {
            get {
                return this.isTvListingField;
            }
            set {
                this.isTvListingField = value;
            }
        }
        
        public string MPAARating {
            get {
                return this.mPAARatingField;
            }
            set {
                this.mPAARatingField = value;
            }
        }
        
        public ProductListing[] AvailableProducts {
            get {
                return this.availableProductsField;
            }
            set {
                this.availableProductsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class TitleListingPurchased : TitleListing {
        
        private int episodeIDField;
        
        private int tvListingTitleIDField;
        
        private StreamAPIPurchaseType purchaseTypeField;
        
        private WatchStatus statusField;
        
        private string rentalPeriodField;
        
        private int passIDField;
        
        private StreamStatus playStatusField;
        
        private int startTimeSecondsField;
        
        public int EpisodeID {
            get {
                return this.episodeIDField;
            }
            set {
                this.episodeIDField = value;
            }
        }
        
        public int TvListingTitleID {
            get {
                return this.tvListingTitleIDField;
            }
            set {
                this.tvListingTitleIDField = value;
            }
        }
        
        public StreamAPIPurchaseType PurchaseType {
            get {
                return this.purchaseTypeField;
            }
            set {
                this.purchaseTypeField = value;
            }
        }
        
        public WatchStatus Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public string RentalPeriod {
            get {
                return this.rentalPeriodField;
            }
            set {
                this.rentalPeriodField = value;
            }
        }
        
        public int PassID {
            get {
                return this.passIDField;
            }
            set {
                this.passIDField = value;
            }
        }
        
        public StreamStatus PlayStatus {
            get {
                return this.playStatusField;
            }
            set {
                this.playStatusField = value;
            }
        }
        
        public int StartTimeSeconds {
            get {
                return this.startTimeSecondsField;
            }
            set {
                this.startTimeSecondsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class TitleListingPurchased_IncludeShortDesc : TitleListing {
        
        private int episodeIDField;
        
        private int tvListingTitleIDField;
        
        private StreamAPIPurchaseType purchaseTypeField;
        
        private WatchStatus statusField;
        
        private string rentalPeriodField;
        
        private int passIDField;
        
        private StreamStatus playStatusField;
        
        private int startTimeSecondsField;
        
        private string shortDescriptionField;
        
        private string runTimeField;
        
        public int EpisodeID {
            get {
                return this.episodeIDField;
            }
            set {
                this.episodeIDField = value;
            }
        }
        
        public int TvListingTitleID {
            get {
                return this.tvListingTitleIDField;
            }
            set {
                this.tvListingTitleIDField = value;
            }
        }
        
        public StreamAPIPurchaseType PurchaseType {
            get {
                return this.purchaseTypeField;
            }
            set {
                this.purchaseTypeField = value;
            }
        }
        
        public WatchStatus Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public string RentalPeriod {
            get {
                return this.rentalPeriodField;
            }
            set {
                this.rentalPeriodField = value;
            }
        }
        
        public int PassID {
            get {
                return this.passIDField;
            }
            set {
                this.passIDField = value;
            }
        }
        
        public StreamStatus PlayStatus {
            get {
                return this.playStatusField;
            }
            set {
                this.playStatusField = value;
            }
        }
        
        public int StartTimeSeconds {
            get {
                return this.startTimeSecondsField;
            }
            set {
                this.startTimeSecondsField = value;
            }
        }
        
        public string ShortDescription {
            get {
                return this.shortDescriptionField;
            }
            set {
                this.shortDescriptionField = value;
            }
        }
        
        public string RunTime {
            get {
                return this.runTimeField;
            }
            set {
                this.runTimeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuthorizeDeviceResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetMyVideosResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetMyVideosResponse_IncludeShortDesc))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetLicenseCountResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WishListActionResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWishlistItemsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GiftCertificateResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PPCardBalanceResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetEmailAddressResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BillingInfoResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(URLForStreamingFileResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SettingsPageInfo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CheckRentalExpirationResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PurchaseResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AssignPassToDownloadDestinationResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ListDownloadsAwaitingDeliveryByDeviceResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReportDownloadStatusResponse))]
    public partial class StandardResponse {
        
        private int responseCodeField;
        
        private string responseMessageField;
        
        public int ResponseCode {
            get {
                return this.responseCodeField;
            }
            set {
                this.responseCodeField = value;
            }
        }
        
        public string ResponseMessage {
            get {
                return this.responseMessageField;
            }
            set {
                this.responseMessageField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class CheckRentalExpirationResponse : StandardResponse {
        
        private bool shouldDisplayField;
        
        private int hoursRemainingField;
        
        public bool ShouldDisplay {
            get {
                return this.shouldDisplayField;
            }
            set {
                this.shouldDisplayField = value;
            }
        }
        
        public int HoursRemaining {
            get {
                return this.hoursRemainingField;
            }
            set {
                this.hoursRemainingField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class ReportDownloadStatusResponse : StandardResponse {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public partial class ListDownloadsAwaitingDeliveryByDeviceResponse : StandardResponse {
        
        private contentitem[] contentItemsField;
        
        public contentitem[] ContentItems {
            get {
                return this.contentItemsField;
            }
            set {
                this.contentItemsField = value;
            }
        }
    }
}
