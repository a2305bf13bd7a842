namespace Valletra.Venue.CNDownloadAPI {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public enum AccessType {
        
        /// <remarks/>
        UNKNOWN = 0,
        
        /// <remarks/>
        DOWNLOAD = 1,
        
        /// <remarks/>
        STREAM = 2,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public enum BonusAssetType {
        
        /// <remarks/>
        Trailer = 0,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public enum DRMProvider {
        
        /// <remarks/>
        UNKNOWN = 0,
        
        /// <remarks/>
        WMDRM_10 = 1,
        
        /// <remarks/>
        TIVO_DRM = 2,
        
        /// <remarks/>
        WIDEVINE = 3,
        
        /// <remarks/>
        WMDRM_7 = 4,
        
        /// <remarks/>
        WMDRM_9 = 5,
        
        /// <remarks/>
        FLUX = 6,
        
        /// <remarks/>
        DIVX = 7,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public enum FileExtension {
        
        /// <remarks/>
        AUTOPOPULATE = 0,
        
        /// <remarks/>
        UNKNOWN = 1,
        
        /// <remarks/>
        WMV = 2,
        
        /// <remarks/>
        MPEG = 3,
        
        /// <remarks/>
        MP4 = 4,
        
        /// <remarks/>
        FLUX = 5,
        
        /// <remarks/>
        AVI = 6,
        
        /// <remarks/>
        QT = 7,
        
        /// <remarks/>
        FLV = 8,
        
        /// <remarks/>
        RM = 9,
        
        /// <remarks/>
        DIVX = 10,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public enum StreamAPIPurchaseType {
        
        /// <remarks/>
        rent = 0,
        
        /// <remarks/>
        buy = 1,
        
        /// <remarks/>
        any = 2,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public enum StreamStatus {
        
        /// <remarks/>
        play = 0,
        
        /// <remarks/>
        stopped = 1,
        
        /// <remarks/>
        paused = 2,
        
        /// <remarks/>
        resumeplay = 3,
        
        /// <remarks/>
        errorinplayback = 4,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public enum VideoFormat {
        
        /// <remarks/>
        UNKNOWN = 0,
        
        /// <remarks/>
        WMV9 = 1,
        
        /// <remarks/>
        MPEG2_TIVO = 2,
        
        /// <remarks/>
        MPEG2_Standard = 3,
        
        /// <remarks/>
        VC1 = 4,
        
        /// <remarks/>
        DIVX = 5,
        
        /// <remarks/>
        H264 = 6,
        
        /// <remarks/>
        FLUX = 7,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4926")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cinemanow.com/api/")]
    public enum WatchStatus {
        
        /// <remarks/>
        WatchNow = 0,
        
        /// <remarks/>
        RentAgain = 1,
        
        /// <remarks/>
        NotAvailable = 2,
        
        /// <remarks/>
        Undefined = 3,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void getSettingsPageInfoCompletedEventHandler(object sender, getSettingsPageInfoCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void setUserPasswordCompletedEventHandler(object sender, setUserPasswordCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void addItemToWishlistCompletedEventHandler(object sender, addItemToWishlistCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void getWishlistItemsCompletedEventHandler(object sender, getWishlistItemsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void removeAllItemsFromWishListCompletedEventHandler(object sender, removeAllItemsFromWishListCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void removeItemFromWishListCompletedEventHandler(object sender, removeItemFromWishListCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void checkForPurchasedTitleCompletedEventHandler(object sender, checkForPurchasedTitleCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void getBonusAssetURLCompletedEventHandler(object sender, getBonusAssetURLCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void getLicenseCountCompletedEventHandler(object sender, getLicenseCountCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void getLicenseCountsCompletedEventHandler(object sender, getLicenseCountsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void getMyVideosCompletedEventHandler(object sender, getMyVideosCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void getMyVideos_IncludeShortDescCompletedEventHandler(object sender, getMyVideos_IncludeShortDescCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void pollForDownloadsCompletedEventHandler(object sender, pollForDownloadsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void queueDownloadCompletedEventHandler(object sender, queueDownloadCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void sendDownloadStatusUpdateCompletedEventHandler(object sender, sendDownloadStatusUpdateCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void assignGiftCertificateToUserCompletedEventHandler(object sender, assignGiftCertificateToUserCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void checkAuthTokenCompletedEventHandler(object sender, checkAuthTokenCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void checkRentalExpirationCompletedEventHandler(object sender, checkRentalExpirationCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void doPurchaseSavedbillingCompletedEventHandler(object sender, doPurchaseSavedbillingCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void emailPasswordCompletedEventHandler(object sender, emailPasswordCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void getBillingInfoCompletedEventHandler(object sender, getBillingInfoCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void getEmailAddressCompletedEventHandler(object sender, getEmailAddressCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void loginUserCompletedEventHandler(object sender, loginUserCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void registerUserCompletedEventHandler(object sender, registerUserCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void setUserBillingInfoCompletedEventHandler(object sender, setUserBillingInfoCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void showPrePaidCardBalanceCompletedEventHandler(object sender, showPrePaidCardBalanceCompletedEventArgs e);
}
