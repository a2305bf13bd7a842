namespace Welrano.RCPlugin.Venue.CNBrowseAPI {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.moviestore.example/api/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceSettings))]
    public partial class StreamDeviceRequestSettings : System.Web.Services.Protocols.SoapHeader {
        
        private string aPIKeyField;
        
        private string destinationUniqueIDField;
        
        private int destinationTypeIDField;
        
        private string authTokenField;
        
        /// <remarks/>
        public string APIKey {
            get {
                return this.aPIKeyField;
            }
            set {
                this.aPIKeyField = value;
            }
        }

        /// <remarks/>
        public string DestinationUniqueID {
            get {
                return this.destinationUniqueIDField;
            }
            set {
                this.destinationUniqueIDField = value;
            }
        }

        /// <remarks/>
        public int DestinationTypeID {
            get {
                return this.destinationTypeIDField;
            }
            set {
                this.destinationTypeIDField = value;
            }
        }

        /// <remarks/>
        public string AuthToken {
            get {
                return this.authTokenField;
            }
            set {
                this.authTokenField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.moviestore.example/api/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.moviestore.example/api/", IsNullable=false)]
    public partial class DeviceSettings : StreamDeviceRequestSettings {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.moviestore.example/api/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GenreRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TitleListingResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecommendedTitlesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetTitlesResponse))]
    public partial class StandardResponse {
        
        private int responseCodeField;
        
        private string responseMessageField;
        
        /// <remarks/>
        public int ResponseCode {
            get {
                return this.responseCodeField;
            }
            set {
                this.responseCodeField = value;
            }
        }

        /// <remarks/>
        public string ResponseMessage {
            get {
                return this.responseMessageField;
            }
            set {
                this.responseMessageField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.moviestore.example/api/")]
    public partial class GenreRequest : StandardResponse {
        
        private Genre[] genresField;
        
        /// <remarks/>
        public Genre[] Genres {
            get {
                return this.genresField;
            }
            set {
                this.genresField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.moviestore.example/api/")]
    public partial class Genre {
        
        private int idField;
        
        private int parentIdField;
        
        private string nameField;
        
        private bool visibleField;
        
        /// <remarks/>
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        /// <remarks/>
        public int ParentId {
            get {
                return this.parentIdField;
            }
            set {
                this.parentIdField = value;
            }
        }

        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public bool Visible {
            get {
                return this.visibleField;
            }
            set {
                this.visibleField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.moviestore.example/api/")]
    public partial class TitleListingResponse : StandardResponse {
        
        private TitleListing titleField;
        
        private string descriptionField;
        
        /// <remarks/>
        public TitleListing Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }

        /// <remarks/>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }



    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.moviestore.example/api/")]
    public partial class RecommendedTitlesResponse : StandardResponse {
        
        private TitleListing[] titlesField;
        
        /// <remarks/>
        public TitleListing[] Titles {
            get {
                return this.titlesField;
            }
            set {
                this.titlesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.moviestore.example/api/")]
    public partial class GetTitlesResponse : StandardResponse {
        
        private int genreIDField;
        
        private int currentPageNumberField;
        
        private int totalItemsField;
        
        private TitleListing[] titlesField;
        
        /// <remarks/>
        public int GenreID {
            get {
                return this.genreIDField;
            }
            set {
                this.genreIDField = value;
            }
        }

        /// <remarks/>
        public int CurrentPageNumber {
            get {
                return this.currentPageNumberField;
            }
            set {
                this.currentPageNumberField = value;
            }
        }

        /// <remarks/>
        public int TotalItems {
            get {
                return this.totalItemsField;
            }
            set {
                this.totalItemsField = value;
            }
        }

        /// <remarks/>
        public TitleListing[] Titles {
            get {
                return this.titlesField;
            }
            set {
                this.titlesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.moviestore.example/api/")]
    public partial class TitleListing {
        
        private int titleIDField;
        
        private string titleNameField;
        
        private string boxArtPrefixField;
        
        private string mPAARatingField;
        
        private BonusAsset[] bonusAssetsField;
        
        private ProductListing[] availableProductsField;
        
        /// <remarks/>
        public int TitleID {
            get {
                return this.titleIDField;
            }
            set {
                this.titleIDField = value;
            }
        }

        /// <remarks/>
        public string TitleName {
            get {
                return this.titleNameField;
            }
            set {
                this.titleNameField = value;
            }
        }

        /// <remarks/>
        public string BoxArtPrefix {
            get {
                return this.boxArtPrefixField;
            }
            set {
                this.boxArtPrefixField = value;
            }
        }

        /// <remarks/>
        public string MPAARating {
            get {
                return this.mPAARatingField;
            }
            set {
                this.mPAARatingField = value;
            }
        }

        /// <remarks/>
        public BonusAsset[] BonusAssets {
            get {
                return this.bonusAssetsField;
            }
            set {
                this.bonusAssetsField = value;
            }
        }

        /// <remarks/>
        public ProductListing[] AvailableProducts {
            get {
                return this.availableProductsField;
            }
            set {
                this.availableProductsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.moviestore.example/api/")]
    public partial class ProductListing {
        
        private int skuIDField;
        
        private StreamAPIPurchaseType purchaseTypeField;
        
        private decimal priceField;
        
        private FileProfile[] availableAssetsField;
        
        /// <remarks/>
        public int SkuID {
            get {
                return this.skuIDField;
            }
            set {
                this.skuIDField = value;
            }
        }

        /// <remarks/>
        public StreamAPIPurchaseType PurchaseType {
            get {
                return this.purchaseTypeField;
            }
            set {
                this.purchaseTypeField = value;
            }
        }

        /// <remarks/>
        public decimal Price {
            get {
                return this.priceField;
            }
            set {
                this.priceField = value;
            }
        }

        /// <remarks/>
        public FileProfile[] AvailableAssets {
            get {
                return this.availableAssetsField;
            }
            set {
                this.availableAssetsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.moviestore.example/api/")]
    public partial class BonusAsset {
        
        private int bonusAssetIDField;
        
        private BonusAssetType bonusTypeField;
        
        /// <remarks/>
        public int BonusAssetID {
            get {
                return this.bonusAssetIDField;
            }
            set {
                this.bonusAssetIDField = value;
            }
        }

        /// <remarks/>
        public BonusAssetType BonusType {
            get {
                return this.bonusTypeField;
            }
            set {
                this.bonusTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.moviestore.example/api/")]
    public enum StreamAPIPurchaseType {
        
        /// <remarks/>
        rent = 0,
        
        /// <remarks/>
        buy = 1,
        
        /// <remarks/>
        any = 2,
        
        /// <remarks/>
        moviepass = 3,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.moviestore.example/api/")]
    public enum TitleTypeFilter {
        
        /// <remarks/>
        any = 0,
        
        /// <remarks/>
        tv = 1,
        
        /// <remarks/>
        movies = 2,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.moviestore.example/api/")]
    public enum FileProfile {
        
        /// <remarks/>
        UNKNOWN = 0,
        
        /// <remarks/>
        STANDARD = 1,
        
        /// <remarks/>
        HIGH_DEFINITION = 2,
        
        /// <remarks/>
        PORTABLE = 3,
        
        /// <remarks/>
        TEMP1 = 4,
        
        /// <remarks/>
        TEMP5 = 5,
        
        /// <remarks/>
        PORTABLE_WIDE = 6,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.moviestore.example/api/")]
    public enum BonusAssetType {
        
        /// <remarks/>
        bonustrailer = 0,
    }
}
