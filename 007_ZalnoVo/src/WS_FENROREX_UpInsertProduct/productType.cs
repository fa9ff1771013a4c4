namespace ZalnoVo.WS_FENROREX_UpInsertProduct {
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
        
        private string productIndexField;
        
        private string productSizeCodeExternalField;
        
        private string productSizeCodeProducerField;
        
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
        
        private float productRetailPriceNetField;
        
        private bool productRetailPriceNetFieldSpecified;
        
        private float productWholesalePriceField;
        
        private bool productWholesalePriceFieldSpecified;
        
        private float productWholesalePriceNetField;
        
        private bool productWholesalePriceNetFieldSpecified;
        
        private float productMinimalPriceField;
        
        private bool productMinimalPriceFieldSpecified;
        
        private float productMinimalPriceNetField;
        
        private bool productMinimalPriceNetFieldSpecified;
        
        private float productPosPriceField;
        
        private bool productPosPriceFieldSpecified;
        
        private float productPosPriceNetField;
        
        private bool productPosPriceNetFieldSpecified;
        
        private float productSuggestedPriceField;
        
        private bool productSuggestedPriceFieldSpecified;
        
        private float productSuggestedPriceNetField;
        
        private bool productSuggestedPriceNetFieldSpecified;
        
        private float productStrikethroughRetailPriceField;
        
        private bool productStrikethroughRetailPriceFieldSpecified;
        
        private float productStrikethroughRetailPriceNetField;
        
        private bool productStrikethroughRetailPriceNetFieldSpecified;
        
        private float productStrikethroughWholesalePriceField;
        
        private bool productStrikethroughWholesalePriceFieldSpecified;
        
        private float productStrikethroughWholesalePriceNetField;
        
        private bool productStrikethroughWholesalePriceNetFieldSpecified;
        
        private float productVatField;
        
        private bool productVatFieldSpecified;
        
        private string productVatFreeField;
        
        private productPriceComparisonSitesPriceType[] productPriceComparisonSitesPricesField;
        
        private string productEnableInPosField;
        
        private float productAdvancePriceField;
        
        private bool productAdvancePriceFieldSpecified;
        
        private string productNoteField;
        
        private productHotspotsZonesType productHotspotsZonesField;
        
        private priceInPointsType priceInPointsField;
        
        private loyaltyPointsItemType[] loyaltyPointsField;
        
        private int productWeightField;
        
        private bool productWeightFieldSpecified;
        
        private string productInVisibleField;
        
        private int shopsMaskField;
        
        private bool shopsMaskFieldSpecified;
        
        private int productComplexNotesField;
        
        private bool productComplexNotesFieldSpecified;
        
        private string productInExportToPriceComparisonSitesField;
        
        private string productInExportToAmazonMarketplaceField;
        
        private string productInExportToStrefaMarekAllegroField;
        
        private int productInExportToSmaPresetField;
        
        private bool productInExportToSmaPresetFieldSpecified;
        
        private int availableProfileField;
        
        private bool availableProfileFieldSpecified;
        
        private int productRebateField;
        
        private bool productRebateFieldSpecified;
        
        private int warrantyIdField;
        
        private bool warrantyIdFieldSpecified;
        
        private string warrantyNameField;
        
        private int sizeChartIdField;
        
        private bool sizeChartIdFieldSpecified;
        
        private string sizeChartNameField;
        
        private int productPriorityField;
        
        private bool productPriorityFieldSpecified;
        
        private productPriorityInMenuNodeType[] productPriorityInMenuNodesField;
        
        private string productIconLinkField;
        
        private string productAuctionIconLinkField;
        
        private string productGroupIconLinkField;
        
        private string[] productPicturesField;
        
        private productPictureReplaceType[] productPicturesReplaceField;
        
        private productPromotionType productPromotionField;
        
        private productDiscountType productDiscountField;
        
        private productDistinguishedType productDistinguishedField;
        
        private productSpecialType productSpecialField;
        
        private productParameterDistinctionType[] productParametersDistinctionField;
        
        private associatedProductType[] associatedProductsField;
        
        private productSizeType[] productSizesField;
        
        private attachmentType[] attachmentsField;
        
        private attachmentLangIdType[] removeAttachmentsField;
        
        private bool virtualAttachmentsToRemoveField;
        
        private bool virtualAttachmentsToRemoveFieldSpecified;
        
        private virtualAttachmentType[] virtualAttachmentsField;
        
        private attachmentOperationValuesType attachmentOperationValuesField;
        
        private bool attachmentOperationValuesFieldSpecified;
        
        private productShopsAttributeType[] productShopsAttributesField;
        
        private productSizeCodeDependentDataType productSizeCodeDependentDataField;
        
        private productNamesType productNamesField;
        
        private productNamesInAuctionType productNamesInAuctionField;
        
        private productNamesInPriceComparerType productNamesInPriceComparerField;
        
        private productParamDescriptionsType productParamDescriptionsField;
        
        private productLongDescriptionsType productLongDescriptionsField;
        
        private productLongDescriptionsInAuctionType productLongDescriptionsInAuctionField;
        
        private productMetaTitlesType productMetaTitlesField;
        
        private productMetaDescriptionsType productMetaDescriptionsField;
        
        private productMetaKeywordsType productMetaKeywordsField;
        
        private productVersionType productVersionField;
        
        private string currencyIdField;
        
        private productCurrenciesShopType[] productCurrenciesShopsField;
        
        private int delivererIdField;
        
        private bool delivererIdFieldSpecified;
        
        private productParametersDistinctionChangeModeType productParametersDistinctionChangeModeField;
        
        private bool productParametersDistinctionChangeModeFieldSpecified;
        
        private productDeliveryTimeType productDeliveryTimeField;
        
        private productParameterType[] productParametersField;
        
        private bool clearProductParametersField;
        
        private bool clearProductParametersFieldSpecified;
        
        private changeParameterType[] changeParametersDistinctionField;
        
        private productPriceVatChangeModeType productPriceVatChangeModeField;
        
        private bool productPriceVatChangeModeFieldSpecified;
        
        private productMenuItemType[] productMenuItemsField;
        
        private removeAllProductsAssignedToMenuType removeAllProductsAssignedToMenuField;
        
        private string productSumInBasketField;
        
        private productShopsPricesConfigType productShopsPricesConfigField;
        
        private bool productShopsPricesConfigFieldSpecified;
        
        private productPosPricesConfigType productPosPricesConfigField;
        
        private bool productPosPricesConfigFieldSpecified;
        
        private productTypeType productType1Field;
        
        private bool productType1FieldSpecified;
        
        private priceRoundModeType priceRoundModeField;
        
        private bool priceRoundModeFieldSpecified;
        
        private productAvailabilityManagementTypeType productAvailabilityManagementTypeField;
        
        private bool productAvailabilityManagementTypeFieldSpecified;
        
        private string[] removeChooseSizesValuesField;
        
        private bool removeAllUnusedProductSizesField;
        
        private bool removeAllUnusedProductSizesFieldSpecified;
        
        private int productShipmentProfileIdField;
        
        private bool productShipmentProfileIdFieldSpecified;
        
        private producerCodesStandardType producerCodesStandardField;
        
        private bool producerCodesStandardFieldSpecified;
        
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
        public string productIndex {
            get {
                return this.productIndexField;
            }
            set {
                this.productIndexField = value;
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
        public string productSizeCodeProducer {
            get {
                return this.productSizeCodeProducerField;
            }
            set {
                this.productSizeCodeProducerField = value;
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
        public float productRetailPriceNet {
            get {
                return this.productRetailPriceNetField;
            }
            set {
                this.productRetailPriceNetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productRetailPriceNetSpecified {
            get {
                return this.productRetailPriceNetFieldSpecified;
            }
            set {
                this.productRetailPriceNetFieldSpecified = value;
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
        public float productWholesalePriceNet {
            get {
                return this.productWholesalePriceNetField;
            }
            set {
                this.productWholesalePriceNetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productWholesalePriceNetSpecified {
            get {
                return this.productWholesalePriceNetFieldSpecified;
            }
            set {
                this.productWholesalePriceNetFieldSpecified = value;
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
        public float productMinimalPriceNet {
            get {
                return this.productMinimalPriceNetField;
            }
            set {
                this.productMinimalPriceNetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productMinimalPriceNetSpecified {
            get {
                return this.productMinimalPriceNetFieldSpecified;
            }
            set {
                this.productMinimalPriceNetFieldSpecified = value;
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
        public float productPosPriceNet {
            get {
                return this.productPosPriceNetField;
            }
            set {
                this.productPosPriceNetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productPosPriceNetSpecified {
            get {
                return this.productPosPriceNetFieldSpecified;
            }
            set {
                this.productPosPriceNetFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float productSuggestedPrice {
            get {
                return this.productSuggestedPriceField;
            }
            set {
                this.productSuggestedPriceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productSuggestedPriceSpecified {
            get {
                return this.productSuggestedPriceFieldSpecified;
            }
            set {
                this.productSuggestedPriceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float productSuggestedPriceNet {
            get {
                return this.productSuggestedPriceNetField;
            }
            set {
                this.productSuggestedPriceNetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productSuggestedPriceNetSpecified {
            get {
                return this.productSuggestedPriceNetFieldSpecified;
            }
            set {
                this.productSuggestedPriceNetFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float productStrikethroughRetailPrice {
            get {
                return this.productStrikethroughRetailPriceField;
            }
            set {
                this.productStrikethroughRetailPriceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productStrikethroughRetailPriceSpecified {
            get {
                return this.productStrikethroughRetailPriceFieldSpecified;
            }
            set {
                this.productStrikethroughRetailPriceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float productStrikethroughRetailPriceNet {
            get {
                return this.productStrikethroughRetailPriceNetField;
            }
            set {
                this.productStrikethroughRetailPriceNetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productStrikethroughRetailPriceNetSpecified {
            get {
                return this.productStrikethroughRetailPriceNetFieldSpecified;
            }
            set {
                this.productStrikethroughRetailPriceNetFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float productStrikethroughWholesalePrice {
            get {
                return this.productStrikethroughWholesalePriceField;
            }
            set {
                this.productStrikethroughWholesalePriceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productStrikethroughWholesalePriceSpecified {
            get {
                return this.productStrikethroughWholesalePriceFieldSpecified;
            }
            set {
                this.productStrikethroughWholesalePriceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float productStrikethroughWholesalePriceNet {
            get {
                return this.productStrikethroughWholesalePriceNetField;
            }
            set {
                this.productStrikethroughWholesalePriceNetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productStrikethroughWholesalePriceNetSpecified {
            get {
                return this.productStrikethroughWholesalePriceNetFieldSpecified;
            }
            set {
                this.productStrikethroughWholesalePriceNetFieldSpecified = value;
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
        public productHotspotsZonesType productHotspotsZones {
            get {
                return this.productHotspotsZonesField;
            }
            set {
                this.productHotspotsZonesField = value;
            }
        }
        
        /// <remarks/>
        public priceInPointsType priceInPoints {
            get {
                return this.priceInPointsField;
            }
            set {
                this.priceInPointsField = value;
            }
        }
        
        /// <remarks/>
        public loyaltyPointsItemType[] loyaltyPoints {
            get {
                return this.loyaltyPointsField;
            }
            set {
                this.loyaltyPointsField = value;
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
        public string productInExportToStrefaMarekAllegro {
            get {
                return this.productInExportToStrefaMarekAllegroField;
            }
            set {
                this.productInExportToStrefaMarekAllegroField = value;
            }
        }
        
        /// <remarks/>
        public int productInExportToSmaPreset {
            get {
                return this.productInExportToSmaPresetField;
            }
            set {
                this.productInExportToSmaPresetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productInExportToSmaPresetSpecified {
            get {
                return this.productInExportToSmaPresetFieldSpecified;
            }
            set {
                this.productInExportToSmaPresetFieldSpecified = value;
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
        public string warrantyName {
            get {
                return this.warrantyNameField;
            }
            set {
                this.warrantyNameField = value;
            }
        }
        
        /// <remarks/>
        public int sizeChartId {
            get {
                return this.sizeChartIdField;
            }
            set {
                this.sizeChartIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool sizeChartIdSpecified {
            get {
                return this.sizeChartIdFieldSpecified;
            }
            set {
                this.sizeChartIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string sizeChartName {
            get {
                return this.sizeChartNameField;
            }
            set {
                this.sizeChartNameField = value;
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
        public productPriorityInMenuNodeType[] productPriorityInMenuNodes {
            get {
                return this.productPriorityInMenuNodesField;
            }
            set {
                this.productPriorityInMenuNodesField = value;
            }
        }
        
        /// <remarks/>
        public string productIconLink {
            get {
                return this.productIconLinkField;
            }
            set {
                this.productIconLinkField = value;
            }
        }
        
        /// <remarks/>
        public string productAuctionIconLink {
            get {
                return this.productAuctionIconLinkField;
            }
            set {
                this.productAuctionIconLinkField = value;
            }
        }
        
        /// <remarks/>
        public string productGroupIconLink {
            get {
                return this.productGroupIconLinkField;
            }
            set {
                this.productGroupIconLinkField = value;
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
        public productPictureReplaceType[] productPicturesReplace {
            get {
                return this.productPicturesReplaceField;
            }
            set {
                this.productPicturesReplaceField = value;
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
        public attachmentType[] attachments {
            get {
                return this.attachmentsField;
            }
            set {
                this.attachmentsField = value;
            }
        }
        
        /// <remarks/>
        public attachmentLangIdType[] removeAttachments {
            get {
                return this.removeAttachmentsField;
            }
            set {
                this.removeAttachmentsField = value;
            }
        }
        
        /// <remarks/>
        public bool virtualAttachmentsToRemove {
            get {
                return this.virtualAttachmentsToRemoveField;
            }
            set {
                this.virtualAttachmentsToRemoveField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool virtualAttachmentsToRemoveSpecified {
            get {
                return this.virtualAttachmentsToRemoveFieldSpecified;
            }
            set {
                this.virtualAttachmentsToRemoveFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public virtualAttachmentType[] virtualAttachments {
            get {
                return this.virtualAttachmentsField;
            }
            set {
                this.virtualAttachmentsField = value;
            }
        }
        
        /// <remarks/>
        public attachmentOperationValuesType attachmentOperationValues {
            get {
                return this.attachmentOperationValuesField;
            }
            set {
                this.attachmentOperationValuesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool attachmentOperationValuesSpecified {
            get {
                return this.attachmentOperationValuesFieldSpecified;
            }
            set {
                this.attachmentOperationValuesFieldSpecified = value;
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
        public productNamesInAuctionType productNamesInAuction {
            get {
                return this.productNamesInAuctionField;
            }
            set {
                this.productNamesInAuctionField = value;
            }
        }
        
        /// <remarks/>
        public productNamesInPriceComparerType productNamesInPriceComparer {
            get {
                return this.productNamesInPriceComparerField;
            }
            set {
                this.productNamesInPriceComparerField = value;
            }
        }
        
        /// <remarks/>
        public productParamDescriptionsType productParamDescriptions {
            get {
                return this.productParamDescriptionsField;
            }
            set {
                this.productParamDescriptionsField = value;
            }
        }
        
        /// <remarks/>
        public productLongDescriptionsType productLongDescriptions {
            get {
                return this.productLongDescriptionsField;
            }
            set {
                this.productLongDescriptionsField = value;
            }
        }
        
        /// <remarks/>
        public productLongDescriptionsInAuctionType productLongDescriptionsInAuction {
            get {
                return this.productLongDescriptionsInAuctionField;
            }
            set {
                this.productLongDescriptionsInAuctionField = value;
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
        public productCurrenciesShopType[] productCurrenciesShops {
            get {
                return this.productCurrenciesShopsField;
            }
            set {
                this.productCurrenciesShopsField = value;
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
        public productParameterType[] productParameters {
            get {
                return this.productParametersField;
            }
            set {
                this.productParametersField = value;
            }
        }
        
        /// <remarks/>
        public bool clearProductParameters {
            get {
                return this.clearProductParametersField;
            }
            set {
                this.clearProductParametersField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool clearProductParametersSpecified {
            get {
                return this.clearProductParametersFieldSpecified;
            }
            set {
                this.clearProductParametersFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public changeParameterType[] changeParametersDistinction {
            get {
                return this.changeParametersDistinctionField;
            }
            set {
                this.changeParametersDistinctionField = value;
            }
        }
        
        /// <remarks/>
        public productPriceVatChangeModeType productPriceVatChangeMode {
            get {
                return this.productPriceVatChangeModeField;
            }
            set {
                this.productPriceVatChangeModeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productPriceVatChangeModeSpecified {
            get {
                return this.productPriceVatChangeModeFieldSpecified;
            }
            set {
                this.productPriceVatChangeModeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public productMenuItemType[] productMenuItems {
            get {
                return this.productMenuItemsField;
            }
            set {
                this.productMenuItemsField = value;
            }
        }
        
        /// <remarks/>
        public removeAllProductsAssignedToMenuType removeAllProductsAssignedToMenu {
            get {
                return this.removeAllProductsAssignedToMenuField;
            }
            set {
                this.removeAllProductsAssignedToMenuField = value;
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
        
        /// <remarks/>
        public productShopsPricesConfigType productShopsPricesConfig {
            get {
                return this.productShopsPricesConfigField;
            }
            set {
                this.productShopsPricesConfigField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productShopsPricesConfigSpecified {
            get {
                return this.productShopsPricesConfigFieldSpecified;
            }
            set {
                this.productShopsPricesConfigFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public productPosPricesConfigType productPosPricesConfig {
            get {
                return this.productPosPricesConfigField;
            }
            set {
                this.productPosPricesConfigField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productPosPricesConfigSpecified {
            get {
                return this.productPosPricesConfigFieldSpecified;
            }
            set {
                this.productPosPricesConfigFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute("productType")]
        public productTypeType productType1 {
            get {
                return this.productType1Field;
            }
            set {
                this.productType1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productType1Specified {
            get {
                return this.productType1FieldSpecified;
            }
            set {
                this.productType1FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public priceRoundModeType priceRoundMode {
            get {
                return this.priceRoundModeField;
            }
            set {
                this.priceRoundModeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool priceRoundModeSpecified {
            get {
                return this.priceRoundModeFieldSpecified;
            }
            set {
                this.priceRoundModeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public productAvailabilityManagementTypeType productAvailabilityManagementType {
            get {
                return this.productAvailabilityManagementTypeField;
            }
            set {
                this.productAvailabilityManagementTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productAvailabilityManagementTypeSpecified {
            get {
                return this.productAvailabilityManagementTypeFieldSpecified;
            }
            set {
                this.productAvailabilityManagementTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string[] removeChooseSizesValues {
            get {
                return this.removeChooseSizesValuesField;
            }
            set {
                this.removeChooseSizesValuesField = value;
            }
        }
        
        /// <remarks/>
        public bool removeAllUnusedProductSizes {
            get {
                return this.removeAllUnusedProductSizesField;
            }
            set {
                this.removeAllUnusedProductSizesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool removeAllUnusedProductSizesSpecified {
            get {
                return this.removeAllUnusedProductSizesFieldSpecified;
            }
            set {
                this.removeAllUnusedProductSizesFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int productShipmentProfileId {
            get {
                return this.productShipmentProfileIdField;
            }
            set {
                this.productShipmentProfileIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool productShipmentProfileIdSpecified {
            get {
                return this.productShipmentProfileIdFieldSpecified;
            }
            set {
                this.productShipmentProfileIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public producerCodesStandardType producerCodesStandard {
            get {
                return this.producerCodesStandardField;
            }
            set {
                this.producerCodesStandardField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        public bool producerCodesStandardSpecified {
            get {
                return this.producerCodesStandardFieldSpecified;
            }
            set {
                this.producerCodesStandardFieldSpecified = value;
            }
        }
    }
}
