namespace Valletra.Venue.CNDownloadAPI {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DownloadAuthenticateSoap", Namespace="http://www.cinemanow.com/api/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TitleListing))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StreamDeviceRequestSettings))]
    public class DownloadAuthenticate : Microsoft.Web.Services3.WebServicesClientProtocol {
        
        private DeviceSettings deviceSettingsValueField;
        
        private System.Threading.SendOrPostCallback loginUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback registerUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback setUserBillingInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback emailPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback setUserPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback doPurchaseSavedbillingOperationCompleted;
        
        private System.Threading.SendOrPostCallback getMyVideos_IncludeShortDescOperationCompleted;
        
        private System.Threading.SendOrPostCallback getMyVideosOperationCompleted;
        
        private System.Threading.SendOrPostCallback checkForPurchasedTitleOperationCompleted;
        
        private System.Threading.SendOrPostCallback getBillingInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback showPrePaidCardBalanceOperationCompleted;
        
        private System.Threading.SendOrPostCallback getEmailAddressOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSettingsPageInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback assignGiftCertificateToUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback getBonusAssetURLOperationCompleted;
        
        private System.Threading.SendOrPostCallback getWishlistItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback removeItemFromWishListOperationCompleted;
        
        private System.Threading.SendOrPostCallback removeAllItemsFromWishListOperationCompleted;
        
        private System.Threading.SendOrPostCallback addItemToWishlistOperationCompleted;
        
        private System.Threading.SendOrPostCallback queueDownloadOperationCompleted;
        
        private System.Threading.SendOrPostCallback pollForDownloadsOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendDownloadStatusUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback checkRentalExpirationOperationCompleted;
        
        private System.Threading.SendOrPostCallback checkAuthTokenOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLicenseCountsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLicenseCountOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public DownloadAuthenticate() {
            this.Url = Valletra.Venue.Properties.Settings.Default.AuthenticationService_CNDownloadAPI_DownloadAuthenticate;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        /// <remarks/>
        public DeviceSettings DeviceSettingsValue {
            get {
                return this.deviceSettingsValueField;
            }
            set {
                this.deviceSettingsValueField = value;
            }
        }

        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event loginUserCompletedEventHandler loginUserCompleted;
        
        /// <remarks/>
        public event registerUserCompletedEventHandler registerUserCompleted;
        
        /// <remarks/>
        public event setUserBillingInfoCompletedEventHandler setUserBillingInfoCompleted;
        
        /// <remarks/>
        public event emailPasswordCompletedEventHandler emailPasswordCompleted;
        
        /// <remarks/>
        public event setUserPasswordCompletedEventHandler setUserPasswordCompleted;
        
        /// <remarks/>
        public event doPurchaseSavedbillingCompletedEventHandler doPurchaseSavedbillingCompleted;
        
        /// <remarks/>
        public event getMyVideos_IncludeShortDescCompletedEventHandler getMyVideos_IncludeShortDescCompleted;
        
        /// <remarks/>
        public event getMyVideosCompletedEventHandler getMyVideosCompleted;
        
        /// <remarks/>
        public event checkForPurchasedTitleCompletedEventHandler checkForPurchasedTitleCompleted;
        
        /// <remarks/>
        public event getBillingInfoCompletedEventHandler getBillingInfoCompleted;
        
        /// <remarks/>
        public event showPrePaidCardBalanceCompletedEventHandler showPrePaidCardBalanceCompleted;
        
        /// <remarks/>
        public event getEmailAddressCompletedEventHandler getEmailAddressCompleted;
        
        /// <remarks/>
        public event getSettingsPageInfoCompletedEventHandler getSettingsPageInfoCompleted;
        
        /// <remarks/>
        public event assignGiftCertificateToUserCompletedEventHandler assignGiftCertificateToUserCompleted;
        
        /// <remarks/>
        public event getBonusAssetURLCompletedEventHandler getBonusAssetURLCompleted;
        
        /// <remarks/>
        public event getWishlistItemsCompletedEventHandler getWishlistItemsCompleted;
        
        /// <remarks/>
        public event removeItemFromWishListCompletedEventHandler removeItemFromWishListCompleted;
        
        /// <remarks/>
        public event removeAllItemsFromWishListCompletedEventHandler removeAllItemsFromWishListCompleted;
        
        /// <remarks/>
        public event addItemToWishlistCompletedEventHandler addItemToWishlistCompleted;
        
        /// <remarks/>
        public event queueDownloadCompletedEventHandler queueDownloadCompleted;
        
        /// <remarks/>
        public event pollForDownloadsCompletedEventHandler pollForDownloadsCompleted;
        
        /// <remarks/>
        public event sendDownloadStatusUpdateCompletedEventHandler sendDownloadStatusUpdateCompleted;
        
        /// <remarks/>
        public event checkRentalExpirationCompletedEventHandler checkRentalExpirationCompleted;
        
        /// <remarks/>
        public event checkAuthTokenCompletedEventHandler checkAuthTokenCompleted;
        
        /// <remarks/>
        public event getLicenseCountsCompletedEventHandler getLicenseCountsCompleted;
        
        /// <remarks/>
        public event getLicenseCountCompletedEventHandler getLicenseCountCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/loginUser", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AuthorizeDeviceResponse loginUser(string Username, string Password, string ClientName, string AppVersion) {
            object[] results = this.Invoke("loginUser", new object[] {
                        Username,
                        Password,
                        ClientName,
                        AppVersion});
            return ((AuthorizeDeviceResponse)(results[0]));
        }
        
        /// <remarks/>
        public void loginUserAsync(string Username, string Password, string ClientName, string AppVersion) {
            this.loginUserAsync(Username, Password, ClientName, AppVersion, null);
        }
        
        /// <remarks/>
        public void loginUserAsync(string Username, string Password, string ClientName, string AppVersion, object userState) {
            if ((this.loginUserOperationCompleted == null)) {
                this.loginUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnloginUserOperationCompleted);
            }
            this.InvokeAsync("loginUser", new object[] {
                        Username,
                        Password,
                        ClientName,
                        AppVersion}, this.loginUserOperationCompleted, userState);
        }
        
        private void OnloginUserOperationCompleted(object arg) {
            if ((this.loginUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.loginUserCompleted(this, new loginUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/registerUser", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AuthorizeDeviceResponse registerUser(string UserName, string Password, string FirstName, string LastName, string Gender, string Age, string Email, string ClientName, string AppVersion) {
            object[] results = this.Invoke("registerUser", new object[] {
                        UserName,
                        Password,
                        FirstName,
                        LastName,
                        Gender,
                        Age,
                        Email,
                        ClientName,
                        AppVersion});
            return ((AuthorizeDeviceResponse)(results[0]));
        }
        
        /// <remarks/>
        public void registerUserAsync(string UserName, string Password, string FirstName, string LastName, string Gender, string Age, string Email, string ClientName, string AppVersion) {
            this.registerUserAsync(UserName, Password, FirstName, LastName, Gender, Age, Email, ClientName, AppVersion, null);
        }
        
        /// <remarks/>
        public void registerUserAsync(string UserName, string Password, string FirstName, string LastName, string Gender, string Age, string Email, string ClientName, string AppVersion, object userState) {
            if ((this.registerUserOperationCompleted == null)) {
                this.registerUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnregisterUserOperationCompleted);
            }
            this.InvokeAsync("registerUser", new object[] {
                        UserName,
                        Password,
                        FirstName,
                        LastName,
                        Gender,
                        Age,
                        Email,
                        ClientName,
                        AppVersion}, this.registerUserOperationCompleted, userState);
        }
        
        private void OnregisterUserOperationCompleted(object arg) {
            if ((this.registerUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.registerUserCompleted(this, new registerUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/setUserBillingInfo", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public StandardResponse setUserBillingInfo(string CCNum, string CCExp, string FullName, string Address, string Address2, string City, string State, string Country, string Zip, string Email) {
            object[] results = this.Invoke("setUserBillingInfo", new object[] {
                        CCNum,
                        CCExp,
                        FullName,
                        Address,
                        Address2,
                        City,
                        State,
                        Country,
                        Zip,
                        Email});
            return ((StandardResponse)(results[0]));
        }
        
        /// <remarks/>
        public void setUserBillingInfoAsync(string CCNum, string CCExp, string FullName, string Address, string Address2, string City, string State, string Country, string Zip, string Email) {
            this.setUserBillingInfoAsync(CCNum, CCExp, FullName, Address, Address2, City, State, Country, Zip, Email, null);
        }
        
        /// <remarks/>
        public void setUserBillingInfoAsync(string CCNum, string CCExp, string FullName, string Address, string Address2, string City, string State, string Country, string Zip, string Email, object userState) {
            if ((this.setUserBillingInfoOperationCompleted == null)) {
                this.setUserBillingInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetUserBillingInfoOperationCompleted);
            }
            this.InvokeAsync("setUserBillingInfo", new object[] {
                        CCNum,
                        CCExp,
                        FullName,
                        Address,
                        Address2,
                        City,
                        State,
                        Country,
                        Zip,
                        Email}, this.setUserBillingInfoOperationCompleted, userState);
        }
        
        private void OnsetUserBillingInfoOperationCompleted(object arg) {
            if ((this.setUserBillingInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setUserBillingInfoCompleted(this, new setUserBillingInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/emailPassword", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public StandardResponse emailPassword(string Email, string StoreURL, string StoreName) {
            object[] results = this.Invoke("emailPassword", new object[] {
                        Email,
                        StoreURL,
                        StoreName});
            return ((StandardResponse)(results[0]));
        }
        
        /// <remarks/>
        public void emailPasswordAsync(string Email, string StoreURL, string StoreName) {
            this.emailPasswordAsync(Email, StoreURL, StoreName, null);
        }
        
        /// <remarks/>
        public void emailPasswordAsync(string Email, string StoreURL, string StoreName, object userState) {
            if ((this.emailPasswordOperationCompleted == null)) {
                this.emailPasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnemailPasswordOperationCompleted);
            }
            this.InvokeAsync("emailPassword", new object[] {
                        Email,
                        StoreURL,
                        StoreName}, this.emailPasswordOperationCompleted, userState);
        }
        
        private void OnemailPasswordOperationCompleted(object arg) {
            if ((this.emailPasswordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.emailPasswordCompleted(this, new emailPasswordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/setUserPassword", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public StandardResponse setUserPassword(string CurrentPassword, string NewPassword) {
            object[] results = this.Invoke("setUserPassword", new object[] {
                        CurrentPassword,
                        NewPassword});
            return ((StandardResponse)(results[0]));
        }
        
        /// <remarks/>
        public void setUserPasswordAsync(string CurrentPassword, string NewPassword) {
            this.setUserPasswordAsync(CurrentPassword, NewPassword, null);
        }
        
        /// <remarks/>
        public void setUserPasswordAsync(string CurrentPassword, string NewPassword, object userState) {
            if ((this.setUserPasswordOperationCompleted == null)) {
                this.setUserPasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetUserPasswordOperationCompleted);
            }
            this.InvokeAsync("setUserPassword", new object[] {
                        CurrentPassword,
                        NewPassword}, this.setUserPasswordOperationCompleted, userState);
        }
        
        private void OnsetUserPasswordOperationCompleted(object arg) {
            if ((this.setUserPasswordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setUserPasswordCompleted(this, new setUserPasswordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/doPurchaseSavedbilling", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PurchaseResponse doPurchaseSavedbilling(int SkuID, string IPAddress, string UsePrePaidFunds) {
            object[] results = this.Invoke("doPurchaseSavedbilling", new object[] {
                        SkuID,
                        IPAddress,
                        UsePrePaidFunds});
            return ((PurchaseResponse)(results[0]));
        }
        
        /// <remarks/>
        public void doPurchaseSavedbillingAsync(int SkuID, string IPAddress, string UsePrePaidFunds) {
            this.doPurchaseSavedbillingAsync(SkuID, IPAddress, UsePrePaidFunds, null);
        }
        
        /// <remarks/>
        public void doPurchaseSavedbillingAsync(int SkuID, string IPAddress, string UsePrePaidFunds, object userState) {
            if ((this.doPurchaseSavedbillingOperationCompleted == null)) {
                this.doPurchaseSavedbillingOperationCompleted = new System.Threading.SendOrPostCallback(this.OndoPurchaseSavedbillingOperationCompleted);
            }
            this.InvokeAsync("doPurchaseSavedbilling", new object[] {
                        SkuID,
                        IPAddress,
                        UsePrePaidFunds}, this.doPurchaseSavedbillingOperationCompleted, userState);
        }
        
        private void OndoPurchaseSavedbillingOperationCompleted(object arg) {
            if ((this.doPurchaseSavedbillingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.doPurchaseSavedbillingCompleted(this, new doPurchaseSavedbillingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/getMyVideos_IncludeShortDesc", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetMyVideosResponse_IncludeShortDesc getMyVideos_IncludeShortDesc(int CurrentPageNumber, int ItemsPerPage, StreamAPIPurchaseType PurchaseType, TitleTypeFilter TitleType, WatchStatus WatchStatusFilter) {
            object[] results = this.Invoke("getMyVideos_IncludeShortDesc", new object[] {
                        CurrentPageNumber,
                        ItemsPerPage,
                        PurchaseType,
                        TitleType,
                        WatchStatusFilter});
            return ((GetMyVideosResponse_IncludeShortDesc)(results[0]));
        }
        
        /// <remarks/>
        public void getMyVideos_IncludeShortDescAsync(int CurrentPageNumber, int ItemsPerPage, StreamAPIPurchaseType PurchaseType, TitleTypeFilter TitleType, WatchStatus WatchStatusFilter) {
            this.getMyVideos_IncludeShortDescAsync(CurrentPageNumber, ItemsPerPage, PurchaseType, TitleType, WatchStatusFilter, null);
        }
        
        /// <remarks/>
        public void getMyVideos_IncludeShortDescAsync(int CurrentPageNumber, int ItemsPerPage, StreamAPIPurchaseType PurchaseType, TitleTypeFilter TitleType, WatchStatus WatchStatusFilter, object userState) {
            if ((this.getMyVideos_IncludeShortDescOperationCompleted == null)) {
                this.getMyVideos_IncludeShortDescOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMyVideos_IncludeShortDescOperationCompleted);
            }
            this.InvokeAsync("getMyVideos_IncludeShortDesc", new object[] {
                        CurrentPageNumber,
                        ItemsPerPage,
                        PurchaseType,
                        TitleType,
                        WatchStatusFilter}, this.getMyVideos_IncludeShortDescOperationCompleted, userState);
        }
        
        private void OngetMyVideos_IncludeShortDescOperationCompleted(object arg) {
            if ((this.getMyVideos_IncludeShortDescCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMyVideos_IncludeShortDescCompleted(this, new getMyVideos_IncludeShortDescCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/getMyVideos", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetMyVideosResponse getMyVideos(int CurrentPageNumber, int ItemsPerPage, StreamAPIPurchaseType PurchaseType, TitleTypeFilter TitleType, WatchStatus WatchStatusFilter) {
            object[] results = this.Invoke("getMyVideos", new object[] {
                        CurrentPageNumber,
                        ItemsPerPage,
                        PurchaseType,
                        TitleType,
                        WatchStatusFilter});
            return ((GetMyVideosResponse)(results[0]));
        }
        
        /// <remarks/>
        public void getMyVideosAsync(int CurrentPageNumber, int ItemsPerPage, StreamAPIPurchaseType PurchaseType, TitleTypeFilter TitleType, WatchStatus WatchStatusFilter) {
            this.getMyVideosAsync(CurrentPageNumber, ItemsPerPage, PurchaseType, TitleType, WatchStatusFilter, null);
        }
        
        /// <remarks/>
        public void getMyVideosAsync(int CurrentPageNumber, int ItemsPerPage, StreamAPIPurchaseType PurchaseType, TitleTypeFilter TitleType, WatchStatus WatchStatusFilter, object userState) {
            if ((this.getMyVideosOperationCompleted == null)) {
                this.getMyVideosOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMyVideosOperationCompleted);
            }
            this.InvokeAsync("getMyVideos", new object[] {
                        CurrentPageNumber,
                        ItemsPerPage,
                        PurchaseType,
                        TitleType,
                        WatchStatusFilter}, this.getMyVideosOperationCompleted, userState);
        }
        
        private void OngetMyVideosOperationCompleted(object arg) {
            if ((this.getMyVideosCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMyVideosCompleted(this, new getMyVideosCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/checkForPurchasedTitle", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool checkForPurchasedTitle(int TitleID) {
            object[] results = this.Invoke("checkForPurchasedTitle", new object[] {
                        TitleID});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void checkForPurchasedTitleAsync(int TitleID) {
            this.checkForPurchasedTitleAsync(TitleID, null);
        }
        
        /// <remarks/>
        public void checkForPurchasedTitleAsync(int TitleID, object userState) {
            if ((this.checkForPurchasedTitleOperationCompleted == null)) {
                this.checkForPurchasedTitleOperationCompleted = new System.Threading.SendOrPostCallback(this.OncheckForPurchasedTitleOperationCompleted);
            }
            this.InvokeAsync("checkForPurchasedTitle", new object[] {
                        TitleID}, this.checkForPurchasedTitleOperationCompleted, userState);
        }
        
        private void OncheckForPurchasedTitleOperationCompleted(object arg) {
            if ((this.checkForPurchasedTitleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.checkForPurchasedTitleCompleted(this, new checkForPurchasedTitleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/getBillingInfo", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BillingInfoResponse getBillingInfo() {
            object[] results = this.Invoke("getBillingInfo", new object[0]);
            return ((BillingInfoResponse)(results[0]));
        }
        
        /// <remarks/>
        public void getBillingInfoAsync() {
            this.getBillingInfoAsync(null);
        }
        
        /// <remarks/>
        public void getBillingInfoAsync(object userState) {
            if ((this.getBillingInfoOperationCompleted == null)) {
                this.getBillingInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetBillingInfoOperationCompleted);
            }
            this.InvokeAsync("getBillingInfo", new object[0], this.getBillingInfoOperationCompleted, userState);
        }
        
        private void OngetBillingInfoOperationCompleted(object arg) {
            if ((this.getBillingInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getBillingInfoCompleted(this, new getBillingInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/showPrePaidCardBalance", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PPCardBalanceResponse showPrePaidCardBalance() {
            object[] results = this.Invoke("showPrePaidCardBalance", new object[0]);
            return ((PPCardBalanceResponse)(results[0]));
        }
        
        /// <remarks/>
        public void showPrePaidCardBalanceAsync() {
            this.showPrePaidCardBalanceAsync(null);
        }
        
        /// <remarks/>
        public void showPrePaidCardBalanceAsync(object userState) {
            if ((this.showPrePaidCardBalanceOperationCompleted == null)) {
                this.showPrePaidCardBalanceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnshowPrePaidCardBalanceOperationCompleted);
            }
            this.InvokeAsync("showPrePaidCardBalance", new object[0], this.showPrePaidCardBalanceOperationCompleted, userState);
        }
        
        private void OnshowPrePaidCardBalanceOperationCompleted(object arg) {
            if ((this.showPrePaidCardBalanceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.showPrePaidCardBalanceCompleted(this, new showPrePaidCardBalanceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/getEmailAddress", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetEmailAddressResponse getEmailAddress() {
            object[] results = this.Invoke("getEmailAddress", new object[0]);
            return ((GetEmailAddressResponse)(results[0]));
        }
        
        /// <remarks/>
        public void getEmailAddressAsync() {
            this.getEmailAddressAsync(null);
        }
        
        /// <remarks/>
        public void getEmailAddressAsync(object userState) {
            if ((this.getEmailAddressOperationCompleted == null)) {
                this.getEmailAddressOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetEmailAddressOperationCompleted);
            }
            this.InvokeAsync("getEmailAddress", new object[0], this.getEmailAddressOperationCompleted, userState);
        }
        
        private void OngetEmailAddressOperationCompleted(object arg) {
            if ((this.getEmailAddressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getEmailAddressCompleted(this, new getEmailAddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/getSettingsPageInfo", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SettingsPageInfo getSettingsPageInfo() {
            object[] results = this.Invoke("getSettingsPageInfo", new object[0]);
            return ((SettingsPageInfo)(results[0]));
        }
        
        /// <remarks/>
        public void getSettingsPageInfoAsync() {
            this.getSettingsPageInfoAsync(null);
        }
        
        /// <remarks/>
        public void getSettingsPageInfoAsync(object userState) {
            if ((this.getSettingsPageInfoOperationCompleted == null)) {
                this.getSettingsPageInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSettingsPageInfoOperationCompleted);
            }
            this.InvokeAsync("getSettingsPageInfo", new object[0], this.getSettingsPageInfoOperationCompleted, userState);
        }
        
        private void OngetSettingsPageInfoOperationCompleted(object arg) {
            if ((this.getSettingsPageInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSettingsPageInfoCompleted(this, new getSettingsPageInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/assignGiftCertificateToUser", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GiftCertificateResponse assignGiftCertificateToUser(string GiftCertificateCode) {
            object[] results = this.Invoke("assignGiftCertificateToUser", new object[] {
                        GiftCertificateCode});
            return ((GiftCertificateResponse)(results[0]));
        }
        
        /// <remarks/>
        public void assignGiftCertificateToUserAsync(string GiftCertificateCode) {
            this.assignGiftCertificateToUserAsync(GiftCertificateCode, null);
        }
        
        /// <remarks/>
        public void assignGiftCertificateToUserAsync(string GiftCertificateCode, object userState) {
            if ((this.assignGiftCertificateToUserOperationCompleted == null)) {
                this.assignGiftCertificateToUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnassignGiftCertificateToUserOperationCompleted);
            }
            this.InvokeAsync("assignGiftCertificateToUser", new object[] {
                        GiftCertificateCode}, this.assignGiftCertificateToUserOperationCompleted, userState);
        }
        
        private void OnassignGiftCertificateToUserOperationCompleted(object arg) {
            if ((this.assignGiftCertificateToUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.assignGiftCertificateToUserCompleted(this, new assignGiftCertificateToUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/getBonusAssetURL", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public URLForStreamingFileResponse getBonusAssetURL(int BonusAssetID) {
            object[] results = this.Invoke("getBonusAssetURL", new object[] {
                        BonusAssetID});
            return ((URLForStreamingFileResponse)(results[0]));
        }
        
        /// <remarks/>
        public void getBonusAssetURLAsync(int BonusAssetID) {
            this.getBonusAssetURLAsync(BonusAssetID, null);
        }
        
        /// <remarks/>
        public void getBonusAssetURLAsync(int BonusAssetID, object userState) {
            if ((this.getBonusAssetURLOperationCompleted == null)) {
                this.getBonusAssetURLOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetBonusAssetURLOperationCompleted);
            }
            this.InvokeAsync("getBonusAssetURL", new object[] {
                        BonusAssetID}, this.getBonusAssetURLOperationCompleted, userState);
        }
        
        private void OngetBonusAssetURLOperationCompleted(object arg) {
            if ((this.getBonusAssetURLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getBonusAssetURLCompleted(this, new getBonusAssetURLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/getWishlistItems", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetWishlistItemsResponse getWishlistItems(int sortOrder, int CurrentPageNumber, int ItemsPerPage, TitleTypeFilter TitleType) {
            object[] results = this.Invoke("getWishlistItems", new object[] {
                        sortOrder,
                        CurrentPageNumber,
                        ItemsPerPage,
                        TitleType});
            return ((GetWishlistItemsResponse)(results[0]));
        }
        
        /// <remarks/>
        public void getWishlistItemsAsync(int sortOrder, int CurrentPageNumber, int ItemsPerPage, TitleTypeFilter TitleType) {
            this.getWishlistItemsAsync(sortOrder, CurrentPageNumber, ItemsPerPage, TitleType, null);
        }
        
        /// <remarks/>
        public void getWishlistItemsAsync(int sortOrder, int CurrentPageNumber, int ItemsPerPage, TitleTypeFilter TitleType, object userState) {
            if ((this.getWishlistItemsOperationCompleted == null)) {
                this.getWishlistItemsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetWishlistItemsOperationCompleted);
            }
            this.InvokeAsync("getWishlistItems", new object[] {
                        sortOrder,
                        CurrentPageNumber,
                        ItemsPerPage,
                        TitleType}, this.getWishlistItemsOperationCompleted, userState);
        }
        
        private void OngetWishlistItemsOperationCompleted(object arg) {
            if ((this.getWishlistItemsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getWishlistItemsCompleted(this, new getWishlistItemsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/removeItemFromWishList", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public WishListActionResponse removeItemFromWishList(int TitleID) {
            object[] results = this.Invoke("removeItemFromWishList", new object[] {
                        TitleID});
            return ((WishListActionResponse)(results[0]));
        }
        
        /// <remarks/>
        public void removeItemFromWishListAsync(int TitleID) {
            this.removeItemFromWishListAsync(TitleID, null);
        }
        
        /// <remarks/>
        public void removeItemFromWishListAsync(int TitleID, object userState) {
            if ((this.removeItemFromWishListOperationCompleted == null)) {
                this.removeItemFromWishListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnremoveItemFromWishListOperationCompleted);
            }
            this.InvokeAsync("removeItemFromWishList", new object[] {
                        TitleID}, this.removeItemFromWishListOperationCompleted, userState);
        }
        
        private void OnremoveItemFromWishListOperationCompleted(object arg) {
            if ((this.removeItemFromWishListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.removeItemFromWishListCompleted(this, new removeItemFromWishListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/removeAllItemsFromWishList", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public WishListActionResponse removeAllItemsFromWishList() {
            object[] results = this.Invoke("removeAllItemsFromWishList", new object[0]);
            return ((WishListActionResponse)(results[0]));
        }
        
        /// <remarks/>
        public void removeAllItemsFromWishListAsync() {
            this.removeAllItemsFromWishListAsync(null);
        }
        
        /// <remarks/>
        public void removeAllItemsFromWishListAsync(object userState) {
            if ((this.removeAllItemsFromWishListOperationCompleted == null)) {
                this.removeAllItemsFromWishListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnremoveAllItemsFromWishListOperationCompleted);
            }
            this.InvokeAsync("removeAllItemsFromWishList", new object[0], this.removeAllItemsFromWishListOperationCompleted, userState);
        }
        
        private void OnremoveAllItemsFromWishListOperationCompleted(object arg) {
            if ((this.removeAllItemsFromWishListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.removeAllItemsFromWishListCompleted(this, new removeAllItemsFromWishListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/addItemToWishlist", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public WishListActionResponse addItemToWishlist(int TitleID) {
            object[] results = this.Invoke("addItemToWishlist", new object[] {
                        TitleID});
            return ((WishListActionResponse)(results[0]));
        }
        
        /// <remarks/>
        public void addItemToWishlistAsync(int TitleID) {
            this.addItemToWishlistAsync(TitleID, null);
        }
        
        /// <remarks/>
        public void addItemToWishlistAsync(int TitleID, object userState) {
            if ((this.addItemToWishlistOperationCompleted == null)) {
                this.addItemToWishlistOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddItemToWishlistOperationCompleted);
            }
            this.InvokeAsync("addItemToWishlist", new object[] {
                        TitleID}, this.addItemToWishlistOperationCompleted, userState);
        }
        
        private void OnaddItemToWishlistOperationCompleted(object arg) {
            if ((this.addItemToWishlistCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addItemToWishlistCompleted(this, new addItemToWishlistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/queueDownload", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AssignPassToDownloadDestinationResponse queueDownload(int PassID) {
            object[] results = this.Invoke("queueDownload", new object[] {
                        PassID});
            return ((AssignPassToDownloadDestinationResponse)(results[0]));
        }
        
        /// <remarks/>
        public void queueDownloadAsync(int PassID) {
            this.queueDownloadAsync(PassID, null);
        }
        
        /// <remarks/>
        public void queueDownloadAsync(int PassID, object userState) {
            if ((this.queueDownloadOperationCompleted == null)) {
                this.queueDownloadOperationCompleted = new System.Threading.SendOrPostCallback(this.OnqueueDownloadOperationCompleted);
            }
            this.InvokeAsync("queueDownload", new object[] {
                        PassID}, this.queueDownloadOperationCompleted, userState);
        }
        
        private void OnqueueDownloadOperationCompleted(object arg) {
            if ((this.queueDownloadCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.queueDownloadCompleted(this, new queueDownloadCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/pollForDownloads", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ListDownloadsAwaitingDeliveryByDeviceResponse pollForDownloads() {
            object[] results = this.Invoke("pollForDownloads", new object[0]);
            return ((ListDownloadsAwaitingDeliveryByDeviceResponse)(results[0]));
        }
        
        /// <remarks/>
        public void pollForDownloadsAsync() {
            this.pollForDownloadsAsync(null);
        }
        
        /// <remarks/>
        public void pollForDownloadsAsync(object userState) {
            if ((this.pollForDownloadsOperationCompleted == null)) {
                this.pollForDownloadsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnpollForDownloadsOperationCompleted);
            }
            this.InvokeAsync("pollForDownloads", new object[0], this.pollForDownloadsOperationCompleted, userState);
        }
        
        private void OnpollForDownloadsOperationCompleted(object arg) {
            if ((this.pollForDownloadsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.pollForDownloadsCompleted(this, new pollForDownloadsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/sendDownloadStatusUpdate", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReportDownloadStatusResponse sendDownloadStatusUpdate(int DownloadQueueID, int StatusID) {
            object[] results = this.Invoke("sendDownloadStatusUpdate", new object[] {
                        DownloadQueueID,
                        StatusID});
            return ((ReportDownloadStatusResponse)(results[0]));
        }
        
        /// <remarks/>
        public void sendDownloadStatusUpdateAsync(int DownloadQueueID, int StatusID) {
            this.sendDownloadStatusUpdateAsync(DownloadQueueID, StatusID, null);
        }
        
        /// <remarks/>
        public void sendDownloadStatusUpdateAsync(int DownloadQueueID, int StatusID, object userState) {
            if ((this.sendDownloadStatusUpdateOperationCompleted == null)) {
                this.sendDownloadStatusUpdateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendDownloadStatusUpdateOperationCompleted);
            }
            this.InvokeAsync("sendDownloadStatusUpdate", new object[] {
                        DownloadQueueID,
                        StatusID}, this.sendDownloadStatusUpdateOperationCompleted, userState);
        }
        
        private void OnsendDownloadStatusUpdateOperationCompleted(object arg) {
            if ((this.sendDownloadStatusUpdateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendDownloadStatusUpdateCompleted(this, new sendDownloadStatusUpdateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/checkRentalExpiration", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CheckRentalExpirationResponse checkRentalExpiration(int PassId) {
            object[] results = this.Invoke("checkRentalExpiration", new object[] {
                        PassId});
            return ((CheckRentalExpirationResponse)(results[0]));
        }
        
        /// <remarks/>
        public void checkRentalExpirationAsync(int PassId) {
            this.checkRentalExpirationAsync(PassId, null);
        }
        
        /// <remarks/>
        public void checkRentalExpirationAsync(int PassId, object userState) {
            if ((this.checkRentalExpirationOperationCompleted == null)) {
                this.checkRentalExpirationOperationCompleted = new System.Threading.SendOrPostCallback(this.OncheckRentalExpirationOperationCompleted);
            }
            this.InvokeAsync("checkRentalExpiration", new object[] {
                        PassId}, this.checkRentalExpirationOperationCompleted, userState);
        }
        
        private void OncheckRentalExpirationOperationCompleted(object arg) {
            if ((this.checkRentalExpirationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.checkRentalExpirationCompleted(this, new checkRentalExpirationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/checkAuthToken", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool checkAuthToken() {
            object[] results = this.Invoke("checkAuthToken", new object[0]);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void checkAuthTokenAsync() {
            this.checkAuthTokenAsync(null);
        }
        
        /// <remarks/>
        public void checkAuthTokenAsync(object userState) {
            if ((this.checkAuthTokenOperationCompleted == null)) {
                this.checkAuthTokenOperationCompleted = new System.Threading.SendOrPostCallback(this.OncheckAuthTokenOperationCompleted);
            }
            this.InvokeAsync("checkAuthToken", new object[0], this.checkAuthTokenOperationCompleted, userState);
        }
        
        private void OncheckAuthTokenOperationCompleted(object arg) {
            if ((this.checkAuthTokenCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.checkAuthTokenCompleted(this, new checkAuthTokenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/getLicenseCounts", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetLicenseCountResponse[] getLicenseCounts(int[] passIDs) {
            object[] results = this.Invoke("getLicenseCounts", new object[] {
                        passIDs});
            return ((GetLicenseCountResponse[])(results[0]));
        }
        
        /// <remarks/>
        public void getLicenseCountsAsync(int[] passIDs) {
            this.getLicenseCountsAsync(passIDs, null);
        }
        
        /// <remarks/>
        public void getLicenseCountsAsync(int[] passIDs, object userState) {
            if ((this.getLicenseCountsOperationCompleted == null)) {
                this.getLicenseCountsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetLicenseCountsOperationCompleted);
            }
            this.InvokeAsync("getLicenseCounts", new object[] {
                        passIDs}, this.getLicenseCountsOperationCompleted, userState);
        }
        
        private void OngetLicenseCountsOperationCompleted(object arg) {
            if ((this.getLicenseCountsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getLicenseCountsCompleted(this, new getLicenseCountsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cinemanow.com/api/getLicenseCount", RequestNamespace="http://www.cinemanow.com/api/", ResponseNamespace="http://www.cinemanow.com/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetLicenseCountResponse getLicenseCount(int passID) {
            object[] results = this.Invoke("getLicenseCount", new object[] {
                        passID});
            return ((GetLicenseCountResponse)(results[0]));
        }
        
        /// <remarks/>
        public void getLicenseCountAsync(int passID) {
            this.getLicenseCountAsync(passID, null);
        }
        
        /// <remarks/>
        public void getLicenseCountAsync(int passID, object userState) {
            if ((this.getLicenseCountOperationCompleted == null)) {
                this.getLicenseCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetLicenseCountOperationCompleted);
            }
            this.InvokeAsync("getLicenseCount", new object[] {
                        passID}, this.getLicenseCountOperationCompleted, userState);
        }
        
        private void OngetLicenseCountOperationCompleted(object arg) {
            if ((this.getLicenseCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getLicenseCountCompleted(this, new getLicenseCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
