namespace ZalnoVo.WS_FENROREX_Images {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ApiProductsBinding", Namespace="ApiProducts")]
    public partial class ApiProductsService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public ApiProductsService() {
            this.Url = global::ZalnoVo.Properties.Settings.Default.ZalnoVo_WS_FENROREX_Images_ApiProductsService;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#insertImages", RequestNamespace="ApiProducts", ResponseNamespace="ApiProducts")]
        [return: System.Xml.Serialization.SoapElementAttribute("insertImagesResponse")]
        public responseType insertImages(requestType insertImagesRequest) {
            object[] results = this.Invoke("insertImages", new object[] {
                        insertImagesRequest});
            return ((responseType)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="ApiProducts")]
    public partial class requestType {
        
        private authenticateType authenticateField;
        
        private paramsType paramsField;
        
        /// <remarks/>
        public authenticateType authenticate {
            get {
                return this.authenticateField;
            }
            set {
                this.authenticateField = value;
            }
        }
        
        /// <remarks/>
        public paramsType @params {
            get {
                return this.paramsField;
            }
            set {
                this.paramsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="ApiProducts")]
    public partial class authenticateType {
        
        private string userLoginField;
        
        private string authenticateKeyField;
        
        /// <remarks/>
        public string userLogin {
            get {
                return this.userLoginField;
            }
            set {
                this.userLoginField = value;
            }
        }
        
        /// <remarks/>
        public string authenticateKey {
            get {
                return this.authenticateKeyField;
            }
            set {
                this.authenticateKeyField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="ApiProducts")]
    public partial class paramsType {
        
        private productsImagesSettingsType productsImagesSettingsField;
        
        private imagesType[] productsImagesField;
        
        /// <remarks/>
        public productsImagesSettingsType productsImagesSettings {
            get {
                return this.productsImagesSettingsField;
            }
            set {
                this.productsImagesSettingsField = value;
            }
        }
        
        /// <remarks/>
        public imagesType[] productsImages {
            get {
                return this.productsImagesField;
            }
            set {
                this.productsImagesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="ApiProducts")]
    public partial class productsImagesSettingsType {
        
        private productsImagesSourceTypeType productsImagesSourceTypeField;
        
        private bool productsImagesApplyMacroField;
        
        private bool productsImagesApplyMacroFieldSpecified;
        
        /// <remarks/>
        public productsImagesSourceTypeType productsImagesSourceType {
            get {
                return this.productsImagesSourceTypeField;
            }
            set {
                this.productsImagesSourceTypeField = value;
            }
        }
        
        /// <remarks/>
        public bool productsImagesApplyMacro {
            get {
                return this.productsImagesApplyMacroField;
            }
            set {
                this.productsImagesApplyMacroField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productsImagesApplyMacroSpecified {
            get {
                return this.productsImagesApplyMacroFieldSpecified;
            }
            set {
                this.productsImagesApplyMacroFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="ApiProducts")]
    public enum productsImagesSourceTypeType {
        
        /// <remarks/>
        base64,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="ApiProducts")]
    public partial class imagesType {
        
        private productIdentType productIdentField;
        
        private productImageType[] productImagesField;
        
        private iconType[] productIconsField;
        
        private productImagesSettingsType productImagesSettingsField;
        
        /// <remarks/>
        public productIdentType productIdent {
            get {
                return this.productIdentField;
            }
            set {
                this.productIdentField = value;
            }
        }
        
        /// <remarks/>
        public productImageType[] productImages {
            get {
                return this.productImagesField;
            }
            set {
                this.productImagesField = value;
            }
        }
        
        /// <remarks/>
        public iconType[] productIcons {
            get {
                return this.productIconsField;
            }
            set {
                this.productIconsField = value;
            }
        }
        
        /// <remarks/>
        public productImagesSettingsType productImagesSettings {
            get {
                return this.productImagesSettingsField;
            }
            set {
                this.productImagesSettingsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="ApiProducts")]
    public partial class productIdentType {
        
        private string identValueField;
        
        private productIdentTypeType productIdentType1Field;
        
        /// <remarks/>
        public string identValue {
            get {
                return this.identValueField;
            }
            set {
                this.identValueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute("productIdentType")]
        public productIdentTypeType productIdentType1 {
            get {
                return this.productIdentType1Field;
            }
            set {
                this.productIdentType1Field = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="ApiProducts")]
    public enum productIdentTypeType {
        
        /// <remarks/>
        id,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="ApiProducts")]
    public partial class productImageType {
        
        private string productImageSourceField;
        
        private int productImageNumberField;
        
        private int productImagePriorityField;
        
        private bool deleteProductImageField;
        
        private bool deleteProductImageFieldSpecified;
        
        /// <remarks/>
        public string productImageSource {
            get {
                return this.productImageSourceField;
            }
            set {
                this.productImageSourceField = value;
            }
        }
        
        /// <remarks/>
        public int productImageNumber {
            get {
                return this.productImageNumberField;
            }
            set {
                this.productImageNumberField = value;
            }
        }
        
        /// <remarks/>
        public int productImagePriority {
            get {
                return this.productImagePriorityField;
            }
            set {
                this.productImagePriorityField = value;
            }
        }
        
        /// <remarks/>
        public bool deleteProductImage {
            get {
                return this.deleteProductImageField;
            }
            set {
                this.deleteProductImageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool deleteProductImageSpecified {
            get {
                return this.deleteProductImageFieldSpecified;
            }
            set {
                this.deleteProductImageFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="ApiProducts")]
    public partial class iconType {
        
        private string productIconSourceField;
        
        private bool deleteProductIconField;
        
        private bool deleteProductIconFieldSpecified;
        
        private productIconTypeType productIconTypeField;
        
        /// <remarks/>
        public string productIconSource {
            get {
                return this.productIconSourceField;
            }
            set {
                this.productIconSourceField = value;
            }
        }
        
        /// <remarks/>
        public bool deleteProductIcon {
            get {
                return this.deleteProductIconField;
            }
            set {
                this.deleteProductIconField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool deleteProductIconSpecified {
            get {
                return this.deleteProductIconFieldSpecified;
            }
            set {
                this.deleteProductIconFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public productIconTypeType productIconType {
            get {
                return this.productIconTypeField;
            }
            set {
                this.productIconTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="ApiProducts")]
    public enum productIconTypeType {
        
        /// <remarks/>
        shop,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="ApiProducts")]
    public partial class productImagesSettingsType {
        
        private productImagesSourceTypeType productImagesSourceTypeField;
        
        private bool productImagesApplyMacroField;
        
        private bool productImagesApplyMacroFieldSpecified;
        
        /// <remarks/>
        public productImagesSourceTypeType productImagesSourceType {
            get {
                return this.productImagesSourceTypeField;
            }
            set {
                this.productImagesSourceTypeField = value;
            }
        }
        
        /// <remarks/>
        public bool productImagesApplyMacro {
            get {
                return this.productImagesApplyMacroField;
            }
            set {
                this.productImagesApplyMacroField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productImagesApplyMacroSpecified {
            get {
                return this.productImagesApplyMacroFieldSpecified;
            }
            set {
                this.productImagesApplyMacroFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="ApiProducts")]
    public enum productImagesSourceTypeType {
        
        /// <remarks/>
        base64,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="ApiProducts")]
    public partial class responseType {
        
        private resultsType resultsField;
        
        /// <remarks/>
        public resultsType results {
            get {
                return this.resultsField;
            }
            set {
                this.resultsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="ApiProducts")]
    public partial class resultsType {
    }
}
