#pragma warning disable 1591

namespace ZalnoVo.WS_FENROREX_GetOrder {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="getOrders")]
    public class productType {
        
        private int idField;
        
        private bool idFieldSpecified;
        
        private string nameField;
        
        private string codeField;
        
        private string version_nameField;
        
        private string sizeField;
        
        private string size_nameField;
        
        private string product_sizecodeField;
        
        private int stockField;
        
        private bool stockFieldSpecified;
        
        private string serialField;
        
        private float quantityField;
        
        private bool quantityFieldSpecified;
        
        private float weightField;
        
        private bool weightFieldSpecified;
        
        private int vatField;
        
        private bool vatFieldSpecified;
        
        private string vat_freeField;
        
        private float panel_priceField;
        
        private bool panel_priceFieldSpecified;
        
        private float panel_price_netField;
        
        private bool panel_price_netFieldSpecified;
        
        private float order_priceField;
        
        private bool order_priceFieldSpecified;
        
        private float order_price_netField;
        
        private bool order_price_netFieldSpecified;
        
        private additionalListType additional_listField;
        
        private string remarksField;
        
        private sales_modeType sales_modeField;
        
        private bool sales_modeFieldSpecified;
        
        private int bundle_idField;
        
        private bool bundle_idFieldSpecified;
        
        private string productOrderAdditionalField;
        
        private string serial_numberField;
        
        /// <remarks/>
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool idSpecified {
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        /// <remarks/>
        public string version_name {
            get {
                return this.version_nameField;
            }
            set {
                this.version_nameField = value;
            }
        }
        
        /// <remarks/>
        public string size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
        
        /// <remarks/>
        public string size_name {
            get {
                return this.size_nameField;
            }
            set {
                this.size_nameField = value;
            }
        }
        
        /// <remarks/>
        public string product_sizecode {
            get {
                return this.product_sizecodeField;
            }
            set {
                this.product_sizecodeField = value;
            }
        }
        
        /// <remarks/>
        public int stock {
            get {
                return this.stockField;
            }
            set {
                this.stockField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool stockSpecified {
            get {
                return this.stockFieldSpecified;
            }
            set {
                this.stockFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string serial {
            get {
                return this.serialField;
            }
            set {
                this.serialField = value;
            }
        }
        
        /// <remarks/>
        public float quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool quantitySpecified {
            get {
                return this.quantityFieldSpecified;
            }
            set {
                this.quantityFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float weight {
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool weightSpecified {
            get {
                return this.weightFieldSpecified;
            }
            set {
                this.weightFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int vat {
            get {
                return this.vatField;
            }
            set {
                this.vatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool vatSpecified {
            get {
                return this.vatFieldSpecified;
            }
            set {
                this.vatFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string vat_free {
            get {
                return this.vat_freeField;
            }
            set {
                this.vat_freeField = value;
            }
        }
        
        /// <remarks/>
        public float panel_price {
            get {
                return this.panel_priceField;
            }
            set {
                this.panel_priceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool panel_priceSpecified {
            get {
                return this.panel_priceFieldSpecified;
            }
            set {
                this.panel_priceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float panel_price_net {
            get {
                return this.panel_price_netField;
            }
            set {
                this.panel_price_netField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool panel_price_netSpecified {
            get {
                return this.panel_price_netFieldSpecified;
            }
            set {
                this.panel_price_netFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float order_price {
            get {
                return this.order_priceField;
            }
            set {
                this.order_priceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool order_priceSpecified {
            get {
                return this.order_priceFieldSpecified;
            }
            set {
                this.order_priceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float order_price_net {
            get {
                return this.order_price_netField;
            }
            set {
                this.order_price_netField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool order_price_netSpecified {
            get {
                return this.order_price_netFieldSpecified;
            }
            set {
                this.order_price_netFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public additionalListType additional_list {
            get {
                return this.additional_listField;
            }
            set {
                this.additional_listField = value;
            }
        }
        
        /// <remarks/>
        public string remarks {
            get {
                return this.remarksField;
            }
            set {
                this.remarksField = value;
            }
        }
        
        /// <remarks/>
        public sales_modeType sales_mode {
            get {
                return this.sales_modeField;
            }
            set {
                this.sales_modeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool sales_modeSpecified {
            get {
                return this.sales_modeFieldSpecified;
            }
            set {
                this.sales_modeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int bundle_id {
            get {
                return this.bundle_idField;
            }
            set {
                this.bundle_idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool bundle_idSpecified {
            get {
                return this.bundle_idFieldSpecified;
            }
            set {
                this.bundle_idFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string productOrderAdditional {
            get {
                return this.productOrderAdditionalField;
            }
            set {
                this.productOrderAdditionalField = value;
            }
        }
        
        /// <remarks/>
        public string serial_number {
            get {
                return this.serial_numberField;
            }
            set {
                this.serial_numberField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="getOrders")]
    public class dispatchType {
        
        private string deliverer_nameField;
        
        private bool deliverer_webservice_onlyField;
        
        private bool deliverer_webservice_onlyFieldSpecified;
        
        private int deliverer_idField;
        
        private bool deliverer_idFieldSpecified;
        
        private int delivery_numberField;
        
        private bool delivery_numberFieldSpecified;
        
        private string delivery_identifierField;
        
        private packageType[] delivery_packagesField;
        
        private int delivery_weightField;
        
        private bool delivery_weightFieldSpecified;
        
        private string delivery_dateField;
        
        private string delivery_date_additionalField;
        
        private string estimated_delivery_dateField;
        
        /// <remarks/>
        public string deliverer_name {
            get {
                return this.deliverer_nameField;
            }
            set {
                this.deliverer_nameField = value;
            }
        }
        
        /// <remarks/>
        public bool deliverer_webservice_only {
            get {
                return this.deliverer_webservice_onlyField;
            }
            set {
                this.deliverer_webservice_onlyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool deliverer_webservice_onlySpecified {
            get {
                return this.deliverer_webservice_onlyFieldSpecified;
            }
            set {
                this.deliverer_webservice_onlyFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int deliverer_id {
            get {
                return this.deliverer_idField;
            }
            set {
                this.deliverer_idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool deliverer_idSpecified {
            get {
                return this.deliverer_idFieldSpecified;
            }
            set {
                this.deliverer_idFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int delivery_number {
            get {
                return this.delivery_numberField;
            }
            set {
                this.delivery_numberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool delivery_numberSpecified {
            get {
                return this.delivery_numberFieldSpecified;
            }
            set {
                this.delivery_numberFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string delivery_identifier {
            get {
                return this.delivery_identifierField;
            }
            set {
                this.delivery_identifierField = value;
            }
        }
        
        /// <remarks/>
        public packageType[] delivery_packages {
            get {
                return this.delivery_packagesField;
            }
            set {
                this.delivery_packagesField = value;
            }
        }
        
        /// <remarks/>
        public int delivery_weight {
            get {
                return this.delivery_weightField;
            }
            set {
                this.delivery_weightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool delivery_weightSpecified {
            get {
                return this.delivery_weightFieldSpecified;
            }
            set {
                this.delivery_weightFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string delivery_date {
            get {
                return this.delivery_dateField;
            }
            set {
                this.delivery_dateField = value;
            }
        }
        
        /// <remarks/>
        public string delivery_date_additional {
            get {
                return this.delivery_date_additionalField;
            }
            set {
                this.delivery_date_additionalField = value;
            }
        }
        
        /// <remarks/>
        public string estimated_delivery_date {
            get {
                return this.estimated_delivery_dateField;
            }
            set {
                this.estimated_delivery_dateField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="getOrders")]
    public class packageType {
        
        private string[] numbersField;
        
        private string has_numberField;
        
        /// <remarks/>
        public string[] numbers {
            get {
                return this.numbersField;
            }
            set {
                this.numbersField = value;
            }
        }
        
        /// <remarks/>
        public string has_number {
            get {
                return this.has_numberField;
            }
            set {
                this.has_numberField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="getOrders")]
    public class auctionInfoType {
        
        private int auction_client_idField;
        
        private bool auction_client_idFieldSpecified;
        
        private string auction_client_loginField;
        
        private int auction_idField;
        
        private bool auction_idFieldSpecified;
        
        /// <remarks/>
        public int auction_client_id {
            get {
                return this.auction_client_idField;
            }
            set {
                this.auction_client_idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool auction_client_idSpecified {
            get {
                return this.auction_client_idFieldSpecified;
            }
            set {
                this.auction_client_idFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string auction_client_login {
            get {
                return this.auction_client_loginField;
            }
            set {
                this.auction_client_loginField = value;
            }
        }
        
        /// <remarks/>
        public int auction_id {
            get {
                return this.auction_idField;
            }
            set {
                this.auction_idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool auction_idSpecified {
            get {
                return this.auction_idFieldSpecified;
            }
            set {
                this.auction_idFieldSpecified = value;
            }
        }
    }
}

#pragma warning restore 1591
