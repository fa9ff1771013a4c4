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
    public class detailsType {
        
        private string typeField;
        
        private string subtypeField;
        
        private int type_idField;

        private bool type_idFieldSpecified;

        private int subtype_idField;

        private bool subtype_idFieldSpecified;

        /// <remarks/>
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public string subtype {
            get {
                return this.subtypeField;
            }
            set {
                this.subtypeField = value;
            }
        }
        
        /// <remarks/>
        public int type_id {
            get {
                return this.type_idField;
            }
            set {
                this.type_idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool type_idSpecified {
            get {
                return this.type_idFieldSpecified;
            }
            set {
                this.type_idFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int subtype_id {
            get {
                return this.subtype_idField;
            }
            set {
                this.subtype_idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool subtype_idSpecified {
            get {
                return this.subtype_idFieldSpecified;
            }
            set {
                this.subtype_idFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="getOrders")]
    public class orderSourceType {
        
        private string typeField;

        private int shopField;

        private bool shopFieldSpecified;

        private string auctionField;
        
        private detailsType detailsField;
        
        /// <remarks/>
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public int shop {
            get {
                return this.shopField;
            }
            set {
                this.shopField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool shopSpecified {
            get {
                return this.shopFieldSpecified;
            }
            set {
                this.shopFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string auction {
            get {
                return this.auctionField;
            }
            set {
                this.auctionField = value;
            }
        }
        
        /// <remarks/>
        public detailsType details {
            get {
                return this.detailsField;
            }
            set {
                this.detailsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="getOrders")]
    public class prepaidType {
        
        private int idField;

        private bool idFieldSpecified;

        private int ordinal_numberField;

        private bool ordinal_numberFieldSpecified;

        private string prepaid_numberField;

        private string prepaid_dateField;

        private string client_modified_dateField;

        private string shop_modified_dateField;
        
        private string statusField;
        
        private paymentType typeField;

        private bool typeFieldSpecified;

        private int payform_idField;

        private bool payform_idFieldSpecified;
        
        private string payform_nameField;
        
        private string payform_accountField;

        private float valueField;

        private bool valueFieldSpecified;

        private string currencyField;
        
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
        public int ordinal_number {
            get {
                return this.ordinal_numberField;
            }
            set {
                this.ordinal_numberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool ordinal_numberSpecified {
            get {
                return this.ordinal_numberFieldSpecified;
            }
            set {
                this.ordinal_numberFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string prepaid_number {
            get {
                return this.prepaid_numberField;
            }
            set {
                this.prepaid_numberField = value;
            }
        }
        
        /// <remarks/>
        public string prepaid_date {
            get {
                return this.prepaid_dateField;
            }
            set {
                this.prepaid_dateField = value;
            }
        }
        
        /// <remarks/>
        public string client_modified_date {
            get {
                return this.client_modified_dateField;
            }
            set {
                this.client_modified_dateField = value;
            }
        }
        
        /// <remarks/>
        public string shop_modified_date {
            get {
                return this.shop_modified_dateField;
            }
            set {
                this.shop_modified_dateField = value;
            }
        }
        
        /// <remarks/>
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        public paymentType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool typeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int payform_id {
            get {
                return this.payform_idField;
            }
            set {
                this.payform_idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool payform_idSpecified {
            get {
                return this.payform_idFieldSpecified;
            }
            set {
                this.payform_idFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string payform_name {
            get {
                return this.payform_nameField;
            }
            set {
                this.payform_nameField = value;
            }
        }
        
        /// <remarks/>
        public string payform_account {
            get {
                return this.payform_accountField;
            }
            set {
                this.payform_accountField = value;
            }
        }
        
        /// <remarks/>
        public float value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool valueSpecified {
            get {
                return this.valueFieldSpecified;
            }
            set {
                this.valueFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string currency {
            get {
                return this.currencyField;
            }
            set {
                this.currencyField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="getOrders")]
    public class baseCurrencyType {
        
        private string currencyField;

        private float products_costField;

        private bool products_costFieldSpecified;

        private float delivery_costField;

        private bool delivery_costFieldSpecified;

        private float delivery_vatField;

        private bool delivery_vatFieldSpecified;

        private float payform_costField;

        private bool payform_costFieldSpecified;

        private float payform_vatField;

        private bool payform_vatFieldSpecified;

        private float insurance_costField;

        private bool insurance_costFieldSpecified;

        private float insurance_vatField;

        private bool insurance_vatFieldSpecified;
        
        /// <remarks/>
        public string currency {
            get {
                return this.currencyField;
            }
            set {
                this.currencyField = value;
            }
        }
        
        /// <remarks/>
        public float products_cost {
            get {
                return this.products_costField;
            }
            set {
                this.products_costField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool products_costSpecified {
            get {
                return this.products_costFieldSpecified;
            }
            set {
                this.products_costFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float delivery_cost {
            get {
                return this.delivery_costField;
            }
            set {
                this.delivery_costField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool delivery_costSpecified {
            get {
                return this.delivery_costFieldSpecified;
            }
            set {
                this.delivery_costFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float delivery_vat {
            get {
                return this.delivery_vatField;
            }
            set {
                this.delivery_vatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool delivery_vatSpecified {
            get {
                return this.delivery_vatFieldSpecified;
            }
            set {
                this.delivery_vatFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float payform_cost {
            get {
                return this.payform_costField;
            }
            set {
                this.payform_costField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool payform_costSpecified {
            get {
                return this.payform_costFieldSpecified;
            }
            set {
                this.payform_costFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float payform_vat {
            get {
                return this.payform_vatField;
            }
            set {
                this.payform_vatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool payform_vatSpecified {
            get {
                return this.payform_vatFieldSpecified;
            }
            set {
                this.payform_vatFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float insurance_cost {
            get {
                return this.insurance_costField;
            }
            set {
                this.insurance_costField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool insurance_costSpecified {
            get {
                return this.insurance_costFieldSpecified;
            }
            set {
                this.insurance_costFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float insurance_vat {
            get {
                return this.insurance_vatField;
            }
            set {
                this.insurance_vatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool insurance_vatSpecified {
            get {
                return this.insurance_vatFieldSpecified;
            }
            set {
                this.insurance_vatFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="getOrders")]
    public class orderCurrencyType {
        
        private string currencyField;

        private float currency_valueField;

        private bool currency_valueFieldSpecified;

        private int currency_scaleField;

        private bool currency_scaleFieldSpecified;

        private float currency_panel_rateField;

        private bool currency_panel_rateFieldSpecified;

        private float products_costField;

        private bool products_costFieldSpecified;

        private float delivery_costField;

        private bool delivery_costFieldSpecified;

        private float payform_costField;

        private bool payform_costFieldSpecified;

        private float insurance_costField;

        private bool insurance_costFieldSpecified;
        
        /// <remarks/>
        public string currency {
            get {
                return this.currencyField;
            }
            set {
                this.currencyField = value;
            }
        }
        
        /// <remarks/>
        public float currency_value {
            get {
                return this.currency_valueField;
            }
            set {
                this.currency_valueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool currency_valueSpecified {
            get {
                return this.currency_valueFieldSpecified;
            }
            set {
                this.currency_valueFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int currency_scale {
            get {
                return this.currency_scaleField;
            }
            set {
                this.currency_scaleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool currency_scaleSpecified {
            get {
                return this.currency_scaleFieldSpecified;
            }
            set {
                this.currency_scaleFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float currency_panel_rate {
            get {
                return this.currency_panel_rateField;
            }
            set {
                this.currency_panel_rateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool currency_panel_rateSpecified {
            get {
                return this.currency_panel_rateFieldSpecified;
            }
            set {
                this.currency_panel_rateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float products_cost {
            get {
                return this.products_costField;
            }
            set {
                this.products_costField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool products_costSpecified {
            get {
                return this.products_costFieldSpecified;
            }
            set {
                this.products_costFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float delivery_cost {
            get {
                return this.delivery_costField;
            }
            set {
                this.delivery_costField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool delivery_costSpecified {
            get {
                return this.delivery_costFieldSpecified;
            }
            set {
                this.delivery_costFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float payform_cost {
            get {
                return this.payform_costField;
            }
            set {
                this.payform_costField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool payform_costSpecified {
            get {
                return this.payform_costFieldSpecified;
            }
            set {
                this.payform_costFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float insurance_cost {
            get {
                return this.insurance_costField;
            }
            set {
                this.insurance_costField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool insurance_costSpecified {
            get {
                return this.insurance_costFieldSpecified;
            }
            set {
                this.insurance_costFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="getOrders")]
    public class paymentsType {
        
        private string payment_typeField;

        private float rebate_percentField;

        private bool rebate_percentFieldSpecified;

        private orderCurrencyType order_currencyField;
        
        private baseCurrencyType base_currencyField;

        private orderWorthCalculateType order_worth_calculate_typeField;

        private bool order_worth_calculate_typeFieldSpecified;
        
        private string order_vat_existsField;
        
        /// <remarks/>
        public string payment_type {
            get {
                return this.payment_typeField;
            }
            set {
                this.payment_typeField = value;
            }
        }
        
        /// <remarks/>
        public float rebate_percent {
            get {
                return this.rebate_percentField;
            }
            set {
                this.rebate_percentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool rebate_percentSpecified {
            get {
                return this.rebate_percentFieldSpecified;
            }
            set {
                this.rebate_percentFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public orderCurrencyType order_currency {
            get {
                return this.order_currencyField;
            }
            set {
                this.order_currencyField = value;
            }
        }
        
        /// <remarks/>
        public baseCurrencyType base_currency {
            get {
                return this.base_currencyField;
            }
            set {
                this.base_currencyField = value;
            }
        }
        
        /// <remarks/>
        public orderWorthCalculateType order_worth_calculate_type {
            get {
                return this.order_worth_calculate_typeField;
            }
            set {
                this.order_worth_calculate_typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool order_worth_calculate_typeSpecified {
            get {
                return this.order_worth_calculate_typeFieldSpecified;
            }
            set {
                this.order_worth_calculate_typeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string order_vat_exists {
            get {
                return this.order_vat_existsField;
            }
            set {
                this.order_vat_existsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="getOrders")]
    public class orderDetailsType {
        
        private apiFlagType api_flagField;

        private bool api_flagFieldSpecified;

        private string statusField;

        private string confirmationField;

        private string order_timeField;

        private string order_dispatch_timeField;

        private string order_prepare_timeField;
        
        private string client_noteField;
        
        private string deliverer_noteField;
        
        private paymentsType paymentsField;
        
        private prepaidType[] prepaidsField;

        private orderSourceType order_sourceField;
        
        private auctionInfoType auction_infoField;
        
        private dispatchType dispatchField;
        
        private productType[] productsField;
        
        private wrapperType[] wrappersField;

        private enumType stock_removedField;

        private bool stock_removedFieldSpecified;

        private int stockField;

        private bool stockFieldSpecified;

        private bool invoice_requestedField;

        private bool invoice_requestedFieldSpecified;

        private int address_idField;

        private bool address_idFieldSpecified;
        
        private string order_noteField;
        
        private discountCodeType discount_codeField;
        
        private discountCardType rebate_cardField;
        
        private string operatorField;
        
        private string person_packingField;
        
        /// <remarks/>
        public apiFlagType api_flag {
            get {
                return this.api_flagField;
            }
            set {
                this.api_flagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool api_flagSpecified {
            get {
                return this.api_flagFieldSpecified;
            }
            set {
                this.api_flagFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        public string confirmation {
            get {
                return this.confirmationField;
            }
            set {
                this.confirmationField = value;
            }
        }
        
        /// <remarks/>
        public string order_time {
            get {
                return this.order_timeField;
            }
            set {
                this.order_timeField = value;
            }
        }
        
        /// <remarks/>
        public string order_dispatch_time {
            get {
                return this.order_dispatch_timeField;
            }
            set {
                this.order_dispatch_timeField = value;
            }
        }
        
        /// <remarks/>
        public string order_prepare_time {
            get {
                return this.order_prepare_timeField;
            }
            set {
                this.order_prepare_timeField = value;
            }
        }
        
        /// <remarks/>
        public string client_note {
            get {
                return this.client_noteField;
            }
            set {
                this.client_noteField = value;
            }
        }
        
        /// <remarks/>
        public string deliverer_note {
            get {
                return this.deliverer_noteField;
            }
            set {
                this.deliverer_noteField = value;
            }
        }
        
        /// <remarks/>
        public paymentsType payments {
            get {
                return this.paymentsField;
            }
            set {
                this.paymentsField = value;
            }
        }
        
        /// <remarks/>
        public prepaidType[] prepaids {
            get {
                return this.prepaidsField;
            }
            set {
                this.prepaidsField = value;
            }
        }
        
        /// <remarks/>
        public orderSourceType order_source {
            get {
                return this.order_sourceField;
            }
            set {
                this.order_sourceField = value;
            }
        }
        
        /// <remarks/>
        public auctionInfoType auction_info {
            get {
                return this.auction_infoField;
            }
            set {
                this.auction_infoField = value;
            }
        }
        
        /// <remarks/>
        public dispatchType dispatch {
            get {
                return this.dispatchField;
            }
            set {
                this.dispatchField = value;
            }
        }
        
        /// <remarks/>
        public productType[] products {
            get {
                return this.productsField;
            }
            set {
                this.productsField = value;
            }
        }
        
        /// <remarks/>
        public wrapperType[] wrappers {
            get {
                return this.wrappersField;
            }
            set {
                this.wrappersField = value;
            }
        }
        
        /// <remarks/>
        public enumType stock_removed {
            get {
                return this.stock_removedField;
            }
            set {
                this.stock_removedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool stock_removedSpecified {
            get {
                return this.stock_removedFieldSpecified;
            }
            set {
                this.stock_removedFieldSpecified = value;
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
        public bool invoice_requested {
            get {
                return this.invoice_requestedField;
            }
            set {
                this.invoice_requestedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool invoice_requestedSpecified {
            get {
                return this.invoice_requestedFieldSpecified;
            }
            set {
                this.invoice_requestedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int address_id {
            get {
                return this.address_idField;
            }
            set {
                this.address_idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool address_idSpecified {
            get {
                return this.address_idFieldSpecified;
            }
            set {
                this.address_idFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string order_note {
            get {
                return this.order_noteField;
            }
            set {
                this.order_noteField = value;
            }
        }
        
        /// <remarks/>
        public discountCodeType discount_code {
            get {
                return this.discount_codeField;
            }
            set {
                this.discount_codeField = value;
            }
        }
        
        /// <remarks/>
        public discountCardType rebate_card {
            get {
                return this.rebate_cardField;
            }
            set {
                this.rebate_cardField = value;
            }
        }
        
        /// <remarks/>
        public string @operator {
            get {
                return this.operatorField;
            }
            set {
                this.operatorField = value;
            }
        }
        
        /// <remarks/>
        public string person_packing {
            get {
                return this.person_packingField;
            }
            set {
                this.person_packingField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="getOrders")]
    public class accountType {
        
        private int client_numberField;

        private bool client_numberFieldSpecified;
        
        private string loginField;
        
        private string emailField;
        
        private string phone1Field;
        
        private string phone2Field;
        
        private string code_externField;
        
        /// <remarks/>
        public int client_number {
            get {
                return this.client_numberField;
            }
            set {
                this.client_numberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool client_numberSpecified {
            get {
                return this.client_numberFieldSpecified;
            }
            set {
                this.client_numberFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string login {
            get {
                return this.loginField;
            }
            set {
                this.loginField = value;
            }
        }
        
        /// <remarks/>
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        /// <remarks/>
        public string phone1 {
            get {
                return this.phone1Field;
            }
            set {
                this.phone1Field = value;
            }
        }
        
        /// <remarks/>
        public string phone2 {
            get {
                return this.phone2Field;
            }
            set {
                this.phone2Field = value;
            }
        }
        
        /// <remarks/>
        public string code_extern {
            get {
                return this.code_externField;
            }
            set {
                this.code_externField = value;
            }
        }
    }
}
