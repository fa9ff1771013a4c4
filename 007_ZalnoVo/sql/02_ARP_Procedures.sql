-- ZalnoVo (007): procedures of the product export (FENROREXConnector2.UpInsertProduct and
-- FENROREXConnector1.ExportProduct), with the columns they read.

-- Items queued in FENROREX_Item since @Date (the last export date) that are not withdrawn.
CREATE PROCEDURE ARP_ItemGetByWebService
    @Date datetime
AS
BEGIN
    SELECT i.ItemID, i.PKWIU, i.FENROREX_ItemID, i.ItemIndex, i.ItemName, i.Description, i.PriceWholesale, i.PriceSuggest,
        i.PriceBoutiq, i.ManufacturerID, i.ManufacturerName, i.ItemGroupID, i.SizeGroupID, i.UOM, i.ItemPrice,
        i.FENROREXCategoryID, i.ColorID, i.Season
    FROM AR_Item i INNER JOIN FENROREX_Item q ON q.ItemID = i.ItemID
    WHERE q.ChangeDate >= @Date AND i.Withdrawn = 0
    ORDER BY q.ChangeDate
END
GO

-- The versions (sizes) of an item. All of them, whatever @Date: the shop's product gets its whole
-- size list each time it is sent.
CREATE PROCEDURE ARP_ItemVersionGet
    @ItemID nvarchar(50),
    @Date datetime
AS
BEGIN
    SELECT ItemVersionName, ItemPrice, ItemPriceCurrency, ItemMin, ItemMax, PurchasePrice, PurchasePriceCurrency, TaxID,
        PkWiU, Ean, Size, AtributeAll, SizeID, QTY, PriceWholesale, PricePurchasePLN, ItemVersionID
    FROM AR_ItemVersion
    WHERE ItemID = @ItemID
    ORDER BY ItemVersionID
END
GO

-- Keeps the shop's product id of an item once the shop has taken it.
CREATE PROCEDURE ARP_Item_Set_FENROREX_ItemID
    @ItemID nvarchar(50),
    @FENROREX_ItemID int
AS
BEGIN
    UPDATE AR_Item SET FENROREX_ItemID = @FENROREX_ItemID WHERE ItemID = @ItemID
END
GO

-- The pictures of an item in their order; IsDefault marks the shop icon.
CREATE PROCEDURE ARP_ItemIMGGetByWebService
    @ItemID nvarchar(50)
AS
BEGIN
    SELECT img, IsDefault FROM AR_ItemIMG WHERE ItemID = @ItemID ORDER BY Ord
END
GO

-- The item went to the shop: it leaves the queue.
CREATE PROCEDURE ARP_Item_Delete_FENROREX_Item
    @ItemID nvarchar(50)
AS
BEGIN
    DELETE FROM FENROREX_Item WHERE ItemID = @ItemID
END
GO

-- One withdrawn item still in the shop (the caller deletes one product per run): its shop id,
-- which is cleared here so that the next run takes the next one.
CREATE PROCEDURE ARP_ItemDelGetByWebService
AS
BEGIN
    DECLARE @ItemID nvarchar(50)
    SELECT TOP 1 @ItemID = ItemID FROM AR_Item WHERE Withdrawn = 1 AND FENROREX_ItemID IS NOT NULL ORDER BY UPDDATE, ItemID
    SELECT FENROREX_ItemID FROM AR_Item WHERE ItemID = @ItemID
    UPDATE AR_Item SET FENROREX_ItemID = NULL WHERE ItemID = @ItemID
END
GO
