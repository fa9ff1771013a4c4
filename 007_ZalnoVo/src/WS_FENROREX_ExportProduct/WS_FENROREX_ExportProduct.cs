namespace ZalnoVo.WS_FENROREX_ExportProduct {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="ApiProducts")]
    public partial class productType {
        
        private int productIdField;
        
        private bool productIdFieldSpecified;
        
        private string productSizeCodeExternalField;
        
        private string productDisplayedCodeField;
        
        private string productTaxCodeField;
        
        private int productInWrapperField;
        
        private bool productInWrapperFieldSpecified;
        
        private float productSellByRetailField;
        
        private bool productSellByRetailFieldSpecified;
        
        private float productSellByWholesaleField;
        
        private bool productSellByWholesaleFieldSpecified;
        
        private int categoryIdField;
        
        private bool categoryIdFieldSpecified;
        
        private string categoryNameField;
        
        private int producerIdField;
        
        private bool producerIdFieldSpecified;
        
        private string producerNameField;
        
        private int unitIdField;
        
        private bool unitIdFieldSpecified;
        
        private int seriesIdField;
        
        private bool seriesIdFieldSpecified;
        
        private string seriesPanelNameField;
        
        private int sizesGroupIdField;
        
        private bool sizesGroupIdFieldSpecified;
        
        private string priceChangeModeField;
        
        private float productRetailPriceField;
        
        private bool productRetailPriceFieldSpecified;
        
        private float productWholesalePriceField;
        
        private bool productWholesalePriceFieldSpecified;
        
        private float productMinimalPriceField;
        
        private bool productMinimalPriceFieldSpecified;
        
        private float productPosPriceField;
        
        private bool productPosPriceFieldSpecified;
        
        private float productVatField;
        
        private bool productVatFieldSpecified;
        
        private string productVatFreeField;
        
        private productPriceComparisonSitesPriceType[] productPriceComparisonSitesPricesField;
        
        private string productEnableInPosField;
        
        private float productAdvancePriceField;
        
        private bool productAdvancePriceFieldSpecified;
        
        private string productNoteField;
        
        private float productProfitPointsField;
        
        private bool productProfitPointsFieldSpecified;
        
        private int productWeightField;
        
        private bool productWeightFieldSpecified;
        
        private string productInVisibleField;
        
        private string productInPersistentField;
        
        private int shopsMaskField;
        
        private bool shopsMaskFieldSpecified;
        
        private int productComplexNotesField;
        
        private bool productComplexNotesFieldSpecified;
        
        private string productInExportToPriceComparisonSitesField;
        
        private string productInExportToAmazonMarketplaceField;
        
        private int availableProfileField;
        
        private bool availableProfileFieldSpecified;
        
        private int productRebateField;
        
        private bool productRebateFieldSpecified;
        
        private int warrantyIdField;
        
        private bool warrantyIdFieldSpecified;
        
        private int productPriorityField;
        
        private bool productPriorityFieldSpecified;
        
        private string productIconField;
        
        private int productWatermarkIdField;
        
        private bool productWatermarkIdFieldSpecified;
        
        private string productWatermarkUrlField;
        
        private string[] productPicturesField;
        
        private string[] productDescriptionPicturesField;
        
        private productPromotionType productPromotionField;
        
        private productDiscountType productDiscountField;
        
        private productDistinguishedType productDistinguishedField;
        
        private productSpecialType productSpecialField;
        
        private productParameterDistinctionType[] productParametersDistinctionField;
        
        private associatedProductType[] associatedProductsField;
        
        private productSizeType[] productSizesField;
        
        private productShopsAttributeType[] productShopsAttributesField;
        
        private productSizeCodeDependentDataType productSizeCodeDependentDataField;
        
        private productNamesType productNamesField;
        
        private productDescriptionsType productDescriptionsField;
        
        private ndlType productLongDescriptionsField;
        
        private productMetaTitlesType productMetaTitlesField;
        
        private productMetaDescriptionsType productMetaDescriptionsField;
        
        private productMetaKeywordsType productMetaKeywordsField;
        
        private productVersionType productVersionField;
        
        private string currencyIdField;
        
        private int delivererIdField;
        
        private bool delivererIdFieldSpecified;
        
        private productParametersDistinctionChangeModeType productParametersDistinctionChangeModeField;
        
        private bool productParametersDistinctionChangeModeFieldSpecified;
        
        private productDeliveryTimeType productDeliveryTimeField;
        
        private string productSumInBasketField;
        
        /// <remarks/>
        public int productId {
            get {
                return this.productIdField;
            }
            set {
                this.productIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productIdSpecified {
            get {
                return this.productIdFieldSpecified;
            }
            set {
                this.productIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string productSizeCodeExternal {
            get {
                return this.productSizeCodeExternalField;
            }
            set {
                this.productSizeCodeExternalField = value;
            }
        }
        
        /// <remarks/>
        public string productDisplayedCode {
            get {
                return this.productDisplayedCodeField;
            }
            set {
                this.productDisplayedCodeField = value;
            }
        }
        
        /// <remarks/>
        public string productTaxCode {
            get {
                return this.productTaxCodeField;
            }
            set {
                this.productTaxCodeField = value;
            }
        }
        
        /// <remarks/>
        public int productInWrapper {
            get {
                return this.productInWrapperField;
            }
            set {
                this.productInWrapperField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productInWrapperSpecified {
            get {
                return this.productInWrapperFieldSpecified;
            }
            set {
                this.productInWrapperFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float productSellByRetail {
            get {
                return this.productSellByRetailField;
            }
            set {
                this.productSellByRetailField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productSellByRetailSpecified {
            get {
                return this.productSellByRetailFieldSpecified;
            }
            set {
                this.productSellByRetailFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float productSellByWholesale {
            get {
                return this.productSellByWholesaleField;
            }
            set {
                this.productSellByWholesaleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productSellByWholesaleSpecified {
            get {
                return this.productSellByWholesaleFieldSpecified;
            }
            set {
                this.productSellByWholesaleFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int categoryId {
            get {
                return this.categoryIdField;
            }
            set {
                this.categoryIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool categoryIdSpecified {
            get {
                return this.categoryIdFieldSpecified;
            }
            set {
                this.categoryIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string categoryName {
            get {
                return this.categoryNameField;
            }
            set {
                this.categoryNameField = value;
            }
        }
        
        /// <remarks/>
        public int producerId {
            get {
                return this.producerIdField;
            }
            set {
                this.producerIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool producerIdSpecified {
            get {
                return this.producerIdFieldSpecified;
            }
            set {
                this.producerIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string producerName {
            get {
                return this.producerNameField;
            }
            set {
                this.producerNameField = value;
            }
        }
        
        /// <remarks/>
        public int unitId {
            get {
                return this.unitIdField;
            }
            set {
                this.unitIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool unitIdSpecified {
            get {
                return this.unitIdFieldSpecified;
            }
            set {
                this.unitIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int seriesId {
            get {
                return this.seriesIdField;
            }
            set {
                this.seriesIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool seriesIdSpecified {
            get {
                return this.seriesIdFieldSpecified;
            }
            set {
                this.seriesIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string seriesPanelName {
            get {
                return this.seriesPanelNameField;
            }
            set {
                this.seriesPanelNameField = value;
            }
        }
        
        /// <remarks/>
        public int sizesGroupId {
            get {
                return this.sizesGroupIdField;
            }
            set {
                this.sizesGroupIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool sizesGroupIdSpecified {
            get {
                return this.sizesGroupIdFieldSpecified;
            }
            set {
                this.sizesGroupIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string priceChangeMode {
            get {
                return this.priceChangeModeField;
            }
            set {
                this.priceChangeModeField = value;
            }
        }
        
        /// <remarks/>
        public float productRetailPrice {
            get {
                return this.productRetailPriceField;
            }
            set {
                this.productRetailPriceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productRetailPriceSpecified {
            get {
                return this.productRetailPriceFieldSpecified;
            }
            set {
                this.productRetailPriceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float productWholesalePrice {
            get {
                return this.productWholesalePriceField;
            }
            set {
                this.productWholesalePriceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productWholesalePriceSpecified {
            get {
                return this.productWholesalePriceFieldSpecified;
            }
            set {
                this.productWholesalePriceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float productMinimalPrice {
            get {
                return this.productMinimalPriceField;
            }
            set {
                this.productMinimalPriceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productMinimalPriceSpecified {
            get {
                return this.productMinimalPriceFieldSpecified;
            }
            set {
                this.productMinimalPriceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float productPosPrice {
            get {
                return this.productPosPriceField;
            }
            set {
                this.productPosPriceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productPosPriceSpecified {
            get {
                return this.productPosPriceFieldSpecified;
            }
            set {
                this.productPosPriceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float productVat {
            get {
                return this.productVatField;
            }
            set {
                this.productVatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productVatSpecified {
            get {
                return this.productVatFieldSpecified;
            }
            set {
                this.productVatFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string productVatFree {
            get {
                return this.productVatFreeField;
            }
            set {
                this.productVatFreeField = value;
            }
        }
        
        /// <remarks/>
        public productPriceComparisonSitesPriceType[] productPriceComparisonSitesPrices {
            get {
                return this.productPriceComparisonSitesPricesField;
            }
            set {
                this.productPriceComparisonSitesPricesField = value;
            }
        }
        
        /// <remarks/>
        public string productEnableInPos {
            get {
                return this.productEnableInPosField;
            }
            set {
                this.productEnableInPosField = value;
            }
        }
        
        /// <remarks/>
        public float productAdvancePrice {
            get {
                return this.productAdvancePriceField;
            }
            set {
                this.productAdvancePriceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productAdvancePriceSpecified {
            get {
                return this.productAdvancePriceFieldSpecified;
            }
            set {
                this.productAdvancePriceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string productNote {
            get {
                return this.productNoteField;
            }
            set {
                this.productNoteField = value;
            }
        }
        
        /// <remarks/>
        public float productProfitPoints {
            get {
                return this.productProfitPointsField;
            }
            set {
                this.productProfitPointsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productProfitPointsSpecified {
            get {
                return this.productProfitPointsFieldSpecified;
            }
            set {
                this.productProfitPointsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int productWeight {
            get {
                return this.productWeightField;
            }
            set {
                this.productWeightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productWeightSpecified {
            get {
                return this.productWeightFieldSpecified;
            }
            set {
                this.productWeightFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string productInVisible {
            get {
                return this.productInVisibleField;
            }
            set {
                this.productInVisibleField = value;
            }
        }
        
        /// <remarks/>
        public string productInPersistent {
            get {
                return this.productInPersistentField;
            }
            set {
                this.productInPersistentField = value;
            }
        }
        
        /// <remarks/>
        public int shopsMask {
            get {
                return this.shopsMaskField;
            }
            set {
                this.shopsMaskField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool shopsMaskSpecified {
            get {
                return this.shopsMaskFieldSpecified;
            }
            set {
                this.shopsMaskFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int productComplexNotes {
            get {
                return this.productComplexNotesField;
            }
            set {
                this.productComplexNotesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productComplexNotesSpecified {
            get {
                return this.productComplexNotesFieldSpecified;
            }
            set {
                this.productComplexNotesFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string productInExportToPriceComparisonSites {
            get {
                return this.productInExportToPriceComparisonSitesField;
            }
            set {
                this.productInExportToPriceComparisonSitesField = value;
            }
        }
        
        /// <remarks/>
        public string productInExportToAmazonMarketplace {
            get {
                return this.productInExportToAmazonMarketplaceField;
            }
            set {
                this.productInExportToAmazonMarketplaceField = value;
            }
        }
        
        /// <remarks/>
        public int availableProfile {
            get {
                return this.availableProfileField;
            }
            set {
                this.availableProfileField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool availableProfileSpecified {
            get {
                return this.availableProfileFieldSpecified;
            }
            set {
                this.availableProfileFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int productRebate {
            get {
                return this.productRebateField;
            }
            set {
                this.productRebateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productRebateSpecified {
            get {
                return this.productRebateFieldSpecified;
            }
            set {
                this.productRebateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int warrantyId {
            get {
                return this.warrantyIdField;
            }
            set {
                this.warrantyIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool warrantyIdSpecified {
            get {
                return this.warrantyIdFieldSpecified;
            }
            set {
                this.warrantyIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int productPriority {
            get {
                return this.productPriorityField;
            }
            set {
                this.productPriorityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productPrioritySpecified {
            get {
                return this.productPriorityFieldSpecified;
            }
            set {
                this.productPriorityFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string productIcon {
            get {
                return this.productIconField;
            }
            set {
                this.productIconField = value;
            }
        }
        
        /// <remarks/>
        public int productWatermarkId {
            get {
                return this.productWatermarkIdField;
            }
            set {
                this.productWatermarkIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productWatermarkIdSpecified {
            get {
                return this.productWatermarkIdFieldSpecified;
            }
            set {
                this.productWatermarkIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string productWatermarkUrl {
            get {
                return this.productWatermarkUrlField;
            }
            set {
                this.productWatermarkUrlField = value;
            }
        }
        
        /// <remarks/>
        public string[] productPictures {
            get {
                return this.productPicturesField;
            }
            set {
                this.productPicturesField = value;
            }
        }
        
        /// <remarks/>
        public string[] productDescriptionPictures {
            get {
                return this.productDescriptionPicturesField;
            }
            set {
                this.productDescriptionPicturesField = value;
            }
        }
        
        /// <remarks/>
        public productPromotionType productPromotion {
            get {
                return this.productPromotionField;
            }
            set {
                this.productPromotionField = value;
            }
        }
        
        /// <remarks/>
        public productDiscountType productDiscount {
            get {
                return this.productDiscountField;
            }
            set {
                this.productDiscountField = value;
            }
        }
        
        /// <remarks/>
        public productDistinguishedType productDistinguished {
            get {
                return this.productDistinguishedField;
            }
            set {
                this.productDistinguishedField = value;
            }
        }
        
        /// <remarks/>
        public productSpecialType productSpecial {
            get {
                return this.productSpecialField;
            }
            set {
                this.productSpecialField = value;
            }
        }
        
        /// <remarks/>
        public productParameterDistinctionType[] productParametersDistinction {
            get {
                return this.productParametersDistinctionField;
            }
            set {
                this.productParametersDistinctionField = value;
            }
        }
        
        /// <remarks/>
        public associatedProductType[] associatedProducts {
            get {
                return this.associatedProductsField;
            }
            set {
                this.associatedProductsField = value;
            }
        }
        
        /// <remarks/>
        public productSizeType[] productSizes {
            get {
                return this.productSizesField;
            }
            set {
                this.productSizesField = value;
            }
        }
        
        /// <remarks/>
        public productShopsAttributeType[] productShopsAttributes {
            get {
                return this.productShopsAttributesField;
            }
            set {
                this.productShopsAttributesField = value;
            }
        }
        
        /// <remarks/>
        public productSizeCodeDependentDataType productSizeCodeDependentData {
            get {
                return this.productSizeCodeDependentDataField;
            }
            set {
                this.productSizeCodeDependentDataField = value;
            }
        }
        
        /// <remarks/>
        public productNamesType productNames {
            get {
                return this.productNamesField;
            }
            set {
                this.productNamesField = value;
            }
        }
        
        /// <remarks/>
        public productDescriptionsType productDescriptions {
            get {
                return this.productDescriptionsField;
            }
            set {
                this.productDescriptionsField = value;
            }
        }
        
        /// <remarks/>
        public ndlType productLongDescriptions {
            get {
                return this.productLongDescriptionsField;
            }
            set {
                this.productLongDescriptionsField = value;
            }
        }
        
        /// <remarks/>
        public productMetaTitlesType productMetaTitles {
            get {
                return this.productMetaTitlesField;
            }
            set {
                this.productMetaTitlesField = value;
            }
        }
        
        /// <remarks/>
        public productMetaDescriptionsType productMetaDescriptions {
            get {
                return this.productMetaDescriptionsField;
            }
            set {
                this.productMetaDescriptionsField = value;
            }
        }
        
        /// <remarks/>
        public productMetaKeywordsType productMetaKeywords {
            get {
                return this.productMetaKeywordsField;
            }
            set {
                this.productMetaKeywordsField = value;
            }
        }
        
        /// <remarks/>
        public productVersionType productVersion {
            get {
                return this.productVersionField;
            }
            set {
                this.productVersionField = value;
            }
        }
        
        /// <remarks/>
        public string currencyId {
            get {
                return this.currencyIdField;
            }
            set {
                this.currencyIdField = value;
            }
        }
        
        /// <remarks/>
        public int delivererId {
            get {
                return this.delivererIdField;
            }
            set {
                this.delivererIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool delivererIdSpecified {
            get {
                return this.delivererIdFieldSpecified;
            }
            set {
                this.delivererIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public productParametersDistinctionChangeModeType productParametersDistinctionChangeMode {
            get {
                return this.productParametersDistinctionChangeModeField;
            }
            set {
                this.productParametersDistinctionChangeModeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productParametersDistinctionChangeModeSpecified {
            get {
                return this.productParametersDistinctionChangeModeFieldSpecified;
            }
            set {
                this.productParametersDistinctionChangeModeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public productDeliveryTimeType productDeliveryTime {
            get {
                return this.productDeliveryTimeField;
            }
            set {
                this.productDeliveryTimeField = value;
            }
        }
        
        /// <remarks/>
        public string productSumInBasket {
            get {
                return this.productSumInBasketField;
            }
            set {
                this.productSumInBasketField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="ApiProducts")]
    public partial class picturesSettingsType {
        
        private string picturesSettingInitialUrlPartField;
        
        private string picturesSettingInputTypeField;
        
        private string picturesSettingOverwriteField;
        
        private string picturesSettingScalingField;
        
        /// <remarks/>
        public string picturesSettingInitialUrlPart {
            get {
                return this.picturesSettingInitialUrlPartField;
            }
            set {
                this.picturesSettingInitialUrlPartField = value;
            }
        }
        
        /// <remarks/>
        public string picturesSettingInputType {
            get {
                return this.picturesSettingInputTypeField;
            }
            set {
                this.picturesSettingInputTypeField = value;
            }
        }
        
        /// <remarks/>
        public string picturesSettingOverwrite {
            get {
                return this.picturesSettingOverwriteField;
            }
            set {
                this.picturesSettingOverwriteField = value;
            }
        }
        
        /// <remarks/>
        public string picturesSettingScaling {
            get {
                return this.picturesSettingScalingField;
            }
            set {
                this.picturesSettingScalingField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="ApiProducts")]
    public partial class defaultValueType {
        
        private int categoryIdField;
        
        private bool categoryIdFieldSpecified;
        
        private string categoryNameField;
        
        /// <remarks/>
        public int categoryId {
            get {
                return this.categoryIdField;
            }
            set {
                this.categoryIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool categoryIdSpecified {
            get {
                return this.categoryIdFieldSpecified;
            }
            set {
                this.categoryIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string categoryName {
            get {
                return this.categoryNameField;
            }
            set {
                this.categoryNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="ApiProducts")]
    public partial class settingsType {
        
        private string settingPriceFormatField;
        
        private string settingAddingCategoryAllowedField;
        
        private string settingAddingSizeAllowedField;
        
        private string settingAddingProducerAllowedField;
        
        private string settingAddingSeriesAllowedField;
        
        private defaultValueType settingDefaultCategoryField;
        
        /// <remarks/>
        public string settingPriceFormat {
            get {
                return this.settingPriceFormatField;
            }
            set {
                this.settingPriceFormatField = value;
            }
        }
        
        /// <remarks/>
        public string settingAddingCategoryAllowed {
            get {
                return this.settingAddingCategoryAllowedField;
            }
            set {
                this.settingAddingCategoryAllowedField = value;
            }
        }
        
        /// <remarks/>
        public string settingAddingSizeAllowed {
            get {
                return this.settingAddingSizeAllowedField;
            }
            set {
                this.settingAddingSizeAllowedField = value;
            }
        }
        
        /// <remarks/>
        public string settingAddingProducerAllowed {
            get {
                return this.settingAddingProducerAllowedField;
            }
            set {
                this.settingAddingProducerAllowedField = value;
            }
        }
        
        /// <remarks/>
        public string settingAddingSeriesAllowed {
            get {
                return this.settingAddingSeriesAllowedField;
            }
            set {
                this.settingAddingSeriesAllowedField = value;
            }
        }
        
        /// <remarks/>
        public defaultValueType settingDefaultCategory {
            get {
                return this.settingDefaultCategoryField;
            }
            set {
                this.settingDefaultCategoryField = value;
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
        
        private settingsType settingsField;
        
        private picturesSettingsType picturesSettingsField;
        
        private productType[] productsField;
        
        /// <remarks/>
        public settingsType settings {
            get {
                return this.settingsField;
            }
            set {
                this.settingsField = value;
            }
        }
        
        /// <remarks/>
        public picturesSettingsType picturesSettings {
            get {
                return this.picturesSettingsField;
            }
            set {
                this.picturesSettingsField = value;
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
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class insertCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal insertCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public responseType Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((responseType)(this.results[0]));
            }
        }
    }
}
