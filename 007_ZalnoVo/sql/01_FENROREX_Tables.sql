-- ZalnoVo (007): the shop's orders as FENROREXConnector.OrderImport bulk-copies them (columns of its
-- buffer rows; lines point at their order by OrderID), and the ERP items the product export reads:
-- AR_Item with its versions (sizes) and pictures, and FENROREX_Item, the items waiting to go to the shop.
CREATE TABLE FENROREX_Order (
    OrderID uniqueidentifier NOT NULL PRIMARY KEY,
    OrderSN int NULL,
    OrderType bit NULL,
    Status nvarchar(50) NULL,
    ConfirmationType nvarchar(50) NULL,
    OrderDate datetime NULL,
    OrderSourceType nvarchar(50) NULL,
    DeliveryFullName nvarchar(200) NULL,
    DeliveryNumber int NULL,
    DeliveryWeight int NULL,
    PaymentType nvarchar(50) NULL,
    DiscountPercent decimal(9,2) NULL,
    CurrencyID nvarchar(10) NULL,
    ExchangeRate decimal(18,6) NULL,
    CurrencyScale int NULL,
    CurrencyProductsCost decimal(18,2) NULL,
    CurrencyDeliveryCost decimal(18,2) NULL,
    CurrencyPayformCost decimal(18,2) NULL,
    CurrencyInsuranceCost decimal(18,2) NULL,
    StoreID int NULL,
    FENROREXDescription nvarchar(1000) NULL,
    CustomerCode nvarchar(50) NULL,
    CustomerEmail nvarchar(200) NULL,
    CustomerPhone1 nvarchar(50) NULL,
    CustomerPhone2 nvarchar(50) NULL,
    CustomerAdditional nvarchar(200) NULL,
    CustomerCity nvarchar(100) NULL,
    CustomerCountry nvarchar(100) NULL,
    CustomerCountryCode nvarchar(10) NULL,
    CustomerFullName nvarchar(200) NULL,
    CustomerFirstName nvarchar(100) NULL,
    CustomerLastName nvarchar(100) NULL,
    CustomerTRN nvarchar(30) NULL,
    CustomerPhoneCellular nvarchar(50) NULL,
    CustomerLandLine nvarchar(50) NULL,
    CustomerProvince nvarchar(100) NULL,
    CustomerProvinceCode nvarchar(10) NULL,
    CustomerStreet nvarchar(200) NULL,
    CustomerZipCode nvarchar(20) NULL,
    CustomerDescription nvarchar(1000) NULL,
    DeliveryAdditional nvarchar(200) NULL,
    DeliveryCity nvarchar(100) NULL,
    DeliveryCountry nvarchar(100) NULL,
    DeliveryCountryCode nvarchar(10) NULL,
    DeliveryFirstName nvarchar(100) NULL,
    DeliveryLastName nvarchar(100) NULL,
    DeliveryPhoneCellular nvarchar(50) NULL,
    DeliveryPhoneLandLine nvarchar(50) NULL,
    DeliveryProvince nvarchar(100) NULL,
    DeliveryProvinceCode nvarchar(10) NULL,
    DeliveryStreet nvarchar(200) NULL,
    DeliveryZipCode nvarchar(20) NULL,
    CREDATE datetime NULL,
    ImportDate datetime NULL
)
GO

-- OrderLineID is the shop's product id, so it repeats across orders: no key on it.
CREATE TABLE FENROREX_OrderLine (
    OrderLineID int NULL,
    OrderID uniqueidentifier NOT NULL,
    ItemIndex nvarchar(50) NULL,
    ItemName nvarchar(200) NULL,
    ItemPriceGross decimal(18,2) NULL,
    ItemPriceNetto decimal(18,2) NULL,
    TaxID int NULL,
    TaxFree nvarchar(10) NULL,
    QTY decimal(18,3) NULL,
    StoreID int NULL,
    BundleID int NULL,
    Size nvarchar(50) NULL,
    Remarks nvarchar(1000) NULL,
    Version nvarchar(100) NULL,
    ImportDate datetime NULL,
    OrderSN int NULL,
    FENROREX_ItemID int NULL
)
GO

-- FENROREX_ItemID is the item's product id in the shop (set after its first export).
CREATE TABLE AR_Item (
    ItemID nvarchar(50) NOT NULL PRIMARY KEY,
    ItemIndex nvarchar(50) NULL,
    ItemName nvarchar(200) NULL,
    Description nvarchar(4000) NULL,
    PKWIU nvarchar(20) NULL,
    FENROREX_ItemID int NULL,
    ItemPrice decimal(18,2) NULL,
    PriceWholesale decimal(18,2) NULL,
    PriceSuggest decimal(18,2) NULL,
    PriceBoutiq decimal(18,2) NULL,
    ManufacturerID nvarchar(50) NULL,
    ManufacturerName nvarchar(200) NULL,
    ItemGroupID nvarchar(50) NULL,
    SizeGroupID int NULL,
    UOM int NULL,
    FENROREXCategoryID int NULL,
    ColorID int NULL,
    Season nvarchar(50) NULL,
    Withdrawn bit NOT NULL DEFAULT 0,
    UPDDATE datetime NULL
)
GO

CREATE TABLE AR_ItemVersion (
    ItemVersionID nvarchar(50) NOT NULL PRIMARY KEY,
    ItemID nvarchar(50) NOT NULL,
    ItemVersionName nvarchar(100) NULL,
    Size nvarchar(50) NULL,
    SizeID nvarchar(50) NULL,
    Ean nvarchar(20) NULL,
    AtributeAll nvarchar(200) NULL,
    ItemPrice decimal(18,2) NULL,
    ItemPriceCurrency nvarchar(3) NULL,
    PriceWholesale decimal(18,2) NULL,
    PurchasePrice decimal(18,2) NULL,
    PurchasePriceCurrency nvarchar(3) NULL,
    PricePurchasePLN decimal(18,2) NULL,
    ItemMin decimal(18,3) NULL,
    ItemMax decimal(18,3) NULL,
    TaxID nvarchar(10) NULL,
    PkWiU nvarchar(20) NULL,
    QTY decimal(18,3) NULL
)
GO

CREATE TABLE AR_ItemIMG (
    ItemIMGID nvarchar(50) NOT NULL PRIMARY KEY,
    ItemID nvarchar(50) NOT NULL,
    Ord int NOT NULL DEFAULT 1,
    IsDefault bit NOT NULL DEFAULT 0,
    img varbinary(max) NOT NULL
)
GO

-- Items changed since they last went to the shop (ChangeDate = when the change was queued).
CREATE TABLE FENROREX_Item (
    ItemID nvarchar(50) NOT NULL PRIMARY KEY,
    ChangeDate datetime NOT NULL DEFAULT GETDATE()
)
GO
