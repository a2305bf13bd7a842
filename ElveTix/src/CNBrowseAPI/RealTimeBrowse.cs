namespace Welrano.RCPlugin.Venue.CNBrowseAPI {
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
    [System.Web.Services.WebServiceBindingAttribute(Name="RealTimeBrowseSoap", Namespace="http://www.moviestore.example/api/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StreamDeviceRequestSettings))]
    public class RealTimeBrowse : Microsoft.Web.Services3.WebServicesClientProtocol {
        
        private DeviceSettings deviceSettingsValueField;
        
        private System.Threading.SendOrPostCallback getTitlesByNavigationOperationCompleted;
        
        private System.Threading.SendOrPostCallback searchForTitleDetailOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public RealTimeBrowse() {
            this.Url = Welrano.RCPlugin.Venue.Properties.Settings.Default.ElveTix_CNBrowseAPI_RealTimeBrowse;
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
        public event getTitlesByNavigationCompletedEventHandler getTitlesByNavigationCompleted;
        
        /// <remarks/>
        public event searchForTitleDetailCompletedEventHandler searchForTitleDetailCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.moviestore.example/api/getNavigation", RequestNamespace="http://www.moviestore.example/api/", ResponseNamespace="http://www.moviestore.example/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GenreRequest getNavigation() {
            object[] results = this.Invoke("getNavigation", new object[0]);
            return ((GenreRequest)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.moviestore.example/api/getTitleListing", RequestNamespace="http://www.moviestore.example/api/", ResponseNamespace="http://www.moviestore.example/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TitleListingResponse getTitleListing(int TitleID) {
            object[] results = this.Invoke("getTitleListing", new object[] {
                        TitleID});
            return ((TitleListingResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.moviestore.example/api/getRecommendedTitles", RequestNamespace="http://www.moviestore.example/api/", ResponseNamespace="http://www.moviestore.example/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RecommendedTitlesResponse getRecommendedTitles(int TitleID) {
            object[] results = this.Invoke("getRecommendedTitles", new object[] {
                        TitleID});
            return ((RecommendedTitlesResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.moviestore.example/api/getTitlesByNavigation", RequestNamespace="http://www.moviestore.example/api/", ResponseNamespace="http://www.moviestore.example/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetTitlesResponse getTitlesByNavigation(int NavigationID, int CurrentPageNumber, int ItemsPerPage, StreamAPIPurchaseType PurchaseType) {
            object[] results = this.Invoke("getTitlesByNavigation", new object[] {
                        NavigationID,
                        CurrentPageNumber,
                        ItemsPerPage,
                        PurchaseType});
            return ((GetTitlesResponse)(results[0]));
        }
        
        /// <remarks/>
        public void getTitlesByNavigationAsync(int NavigationID, int CurrentPageNumber, int ItemsPerPage, StreamAPIPurchaseType PurchaseType) {
            this.getTitlesByNavigationAsync(NavigationID, CurrentPageNumber, ItemsPerPage, PurchaseType, null);
        }
        
        /// <remarks/>
        public void getTitlesByNavigationAsync(int NavigationID, int CurrentPageNumber, int ItemsPerPage, StreamAPIPurchaseType PurchaseType, object userState) {
            if ((this.getTitlesByNavigationOperationCompleted == null)) {
                this.getTitlesByNavigationOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTitlesByNavigationOperationCompleted);
            }
            this.InvokeAsync("getTitlesByNavigation", new object[] {
                        NavigationID,
                        CurrentPageNumber,
                        ItemsPerPage,
                        PurchaseType}, this.getTitlesByNavigationOperationCompleted, userState);
        }
        
        private void OngetTitlesByNavigationOperationCompleted(object arg) {
            if ((this.getTitlesByNavigationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTitlesByNavigationCompleted(this, new getTitlesByNavigationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("DeviceSettingsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.moviestore.example/api/searchForTitleDetail", RequestNamespace="http://www.moviestore.example/api/", ResponseNamespace="http://www.moviestore.example/api/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetTitlesResponse searchForTitleDetail(string SearchText, int ItemsPerPage, int CurrentPageNumber, StreamAPIPurchaseType PurchaseType, TitleTypeFilter TitleType) {
            object[] results = this.Invoke("searchForTitleDetail", new object[] {
                        SearchText,
                        ItemsPerPage,
                        CurrentPageNumber,
                        PurchaseType,
                        TitleType});
            return ((GetTitlesResponse)(results[0]));
        }
        
        /// <remarks/>
        public void searchForTitleDetailAsync(string SearchText, int ItemsPerPage, int CurrentPageNumber, StreamAPIPurchaseType PurchaseType, TitleTypeFilter TitleType) {
            this.searchForTitleDetailAsync(SearchText, ItemsPerPage, CurrentPageNumber, PurchaseType, TitleType, null);
        }
        
        /// <remarks/>
        public void searchForTitleDetailAsync(string SearchText, int ItemsPerPage, int CurrentPageNumber, StreamAPIPurchaseType PurchaseType, TitleTypeFilter TitleType, object userState) {
            if ((this.searchForTitleDetailOperationCompleted == null)) {
                this.searchForTitleDetailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsearchForTitleDetailOperationCompleted);
            }
            this.InvokeAsync("searchForTitleDetail", new object[] {
                        SearchText,
                        ItemsPerPage,
                        CurrentPageNumber,
                        PurchaseType,
                        TitleType}, this.searchForTitleDetailOperationCompleted, userState);
        }
        
        private void OnsearchForTitleDetailOperationCompleted(object arg) {
            if ((this.searchForTitleDetailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.searchForTitleDetailCompleted(this, new searchForTitleDetailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void getTitlesByNavigationCompletedEventHandler(object sender, getTitlesByNavigationCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getTitlesByNavigationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getTitlesByNavigationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetTitlesResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetTitlesResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    public delegate void searchForTitleDetailCompletedEventHandler(object sender, searchForTitleDetailCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4926")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class searchForTitleDetailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal searchForTitleDetailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetTitlesResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetTitlesResponse)(this.results[0]));
            }
        }
    }
}
