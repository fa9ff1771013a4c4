/*
 * Pushes changed items from a SQL Server database to a remote product store through three SOAP
 * services: product update, image insert and product delete. UpInsertProduct points all three
 * clients at one server with one login and a derived key, then reads the items changed since a
 * date through stored procedures. For each item it builds one update request from the item row and
 * its version rows. When every required field is present, it sends the update, writes the returned
 * store product number back to the database, uploads the item's images by that number and runs a
 * follow-up procedure for the item. After the item loop it sends at most one delete request and
 * returns the XML of the last service result or a status message.
 */
using ZalnoVo.WS_FENROREX_UpInsertProduct;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace ZalnoVo
{
    /// <summary>
    /// Outer holder with no state of its own; the work is done by the nested connector class.
    /// </summary>
    public class FENROREXUpdateInsertProduct
    {
        public FENROREXUpdateInsertProduct()
        {
        }

        /// <summary>
        /// Keeps one client and one credential object per SOAP service. The field initializers
        /// create these objects, and the constructors or UpInsertProduct then fill in the URL and
        /// login. ConnectionString must be set before UpInsertProduct runs, because every database
        /// call in it is built on that string.
        /// </summary>
        public class FENROREXConnector2
        {
            public string ConnectionString { get; set; }

            public string UserID { get; set; }

            /// <summary>
            /// Client for the product update call; its URL is replaced with the full gate address
            /// just before each update.
            /// </summary>
            private WS_FENROREX_UpInsertProduct.ApiProductsService service = new ApiProductsService();

            private WS_FENROREX_UpInsertProduct.authenticateType auth = new authenticateType();

            /// <summary>
            /// Client for the image upload call, with its own credential object below.
            /// </summary>
            private WS_FENROREX_Images.ApiProductsService service2 = new WS_FENROREX_Images.ApiProductsService();

            private WS_FENROREX_Images.authenticateType auth2 = new WS_FENROREX_Images.authenticateType();

            /// <summary>
            /// Client for the delete call. Its URL is extended with the gate path, so it has to
            /// hold the bare server address before that happens.
            /// </summary>
            private WS_FENROREX_DeleteProduct.ApiProductsService serviceDel = new WS_FENROREX_DeleteProduct.ApiProductsService();

            private WS_FENROREX_DeleteProduct.authenticateType authDel = new WS_FENROREX_DeleteProduct.authenticateType();

            /// <summary>
            /// Leaves every URL and credential empty. UpInsertProduct sets all of them from its own
            /// arguments, so this form works as long as those arguments are supplied.
            /// </summary>
            public FENROREXConnector2()
            {
                service = new ApiProductsService();
            }

            /// <summary>
            /// Points the three clients at the same base URL and gives each its own credential
            /// object. Each object holds the same login and a key derived by hashing _key and
            /// passing the hash to GenerateKey.
            /// </summary>
            public FENROREXConnector2(string _URL, string _login, string _key)
            {
                service = new ApiProductsService();
                service.Url = _URL;
                auth.userLogin = _login;
                auth.authenticateKey = Tools.GenerateKey(Tools.HashPassword(_key));
                service2 = new WS_FENROREX_Images.ApiProductsService();
                service2.Url = _URL;
                auth2.userLogin = _login;
                auth2.authenticateKey = Tools.GenerateKey(Tools.HashPassword(_key));
                serviceDel = new WS_FENROREX_DeleteProduct.ApiProductsService();
                serviceDel.Url = _URL;
                authDel.userLogin = _login;
                authDel.authenticateKey = Tools.GenerateKey(Tools.HashPassword(_key));
            }

            /// <summary>
            /// Runs one full sync pass and returns a string. That string is the serialized results
            /// of the last service call made, a status message for an item with missing data, or
            /// empty when no item and no delete were processed. Exceptions from SQL, parsing or the
            /// services are not caught here; they leave the method, and the finally block still
            /// disposes the connection.
            /// </summary>
            public string UpInsertProduct(ref DateTime ImportDate, string user, string pass, string server)
            {
                // server is only the base address; the gate path for each service is added right
                // before that service is called.
                service.Url = server;
                auth.userLogin = user;
                // The arguments replace whatever the constructor set. Each client keeps its own
                // credential object, and all three get the same login and a key derived from pass
                // in the same way as in the constructor.
                auth.authenticateKey = Tools.GenerateKey(Tools.HashPassword(pass));
                
                service2.Url = server;
                auth2.userLogin = user;
                auth2.authenticateKey = Tools.GenerateKey(Tools.HashPassword(pass));
                
                serviceDel.Url = server;
                authDel.userLogin = user;
                authDel.authenticateKey = Tools.GenerateKey(Tools.HashPassword(pass));

                // Declared once, outside the item loop, so every version row of every item read so
                // far is added to it and it keeps growing from item to item.
                System.Collections.ArrayList dict2 = new System.Collections.ArrayList();
                // The adapters open and close the connection themselves when it is closed. The
                // explicit Open below keeps it open for every later call in this method until the
                // Dispose in the finally at the end.
                SqlConnection connectionTemp = new SqlConnection(ConnectionString);
                SqlDataAdapter adapter = new SqlDataAdapter("ARP_ItemGetByWebService", connectionTemp);
                // The date selects which items are read, and the same value goes to the version
                // query for each item.
                adapter.SelectCommand.Parameters.Add("Date", SqlDbType.DateTime).Value = ImportDate;
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                DataTable table = new DataTable();
                adapter.Fill(table);
                connectionTemp.Open();
                try
                {
                DataRow[] OrdersRow = table.Select();
                Dictionary<string, object> dict = new Dictionary<string, object>();
                string serializedAsString = "";
                if (OrdersRow.Length > 0)
                {
                    for (int p = 0; p < OrdersRow.Length; p++)
                    {
                        // Cleared at the start of each item because the keys are added again with
                        // Add, which throws on a key that is already present.
                        dict.Clear();
                        dict.Add("ItemID", OrdersRow[p]["ItemID"]);
                        // A fresh request and response for each item; each request carries exactly
                        // one product.
                        requestType reqType = new requestType();
                        responseType restype = new responseType();
                        string itemId = OrdersRow[p]["ItemID"].ToString().Trim();

                        // Version rows for this item; each row becomes one size entry of the
                        // single product in the request.
                        SqlDataAdapter adapter2 = new SqlDataAdapter("ARP_ItemVersionGet", connectionTemp);
                        adapter2.SelectCommand.Parameters.Add("@ItemID", SqlDbType.NVarChar).Value = (OrdersRow[p]["ItemID"]).ToString();
                        adapter2.SelectCommand.Parameters.Add("Date", SqlDbType.DateTime).Value = ImportDate;
                        adapter2.SelectCommand.CommandType = CommandType.StoredProcedure;
                        DataTable table2 = new DataTable();
                        adapter2.Fill(table2);

                        DataRow[] Row = table2.Select();
                        reqType.@params = new WS_FENROREX_UpInsertProduct.paramsType();
                        reqType.@params.settings = new WS_FENROREX_UpInsertProduct.settingsType();
                        reqType.@params.products = new productType[1];
                        reqType.@params.products[0] = new productType();
                        // The sizes array is sized to the version count. An item with no versions
                        // is sent with an empty size list and an empty productSizeCodeProducer.
                        reqType.@params.products[0].productSizes = new productSizeType[Row.Length];
                        string sizePanelName_ = "";

                        if (Row.Length > 0)
                        {
                            for (int i = 0; i < Row.Length; i++)
                            {
                                Dictionary<string, object> dict12 = new Dictionary<string, object>();
                                dict12.Add("ItemVersionName", Row[i]["ItemVersionName"]);
                                dict12.Add("ItemPrice", Row[i]["ItemPrice"]);
                                dict12.Add("ItemPriceCurrency", Row[i]["ItemPriceCurrency"]);
                                dict12.Add("ItemMin", Row[i]["ItemMin"]);
                                dict12.Add("ItemMax", Row[i]["ItemMax"]);
                                dict12.Add("PurchasePrice", Row[i]["PurchasePrice"]);
                                dict12.Add("PurchasePriceCurrency", Row[i]["PurchasePriceCurrency"]);
                                dict12.Add("TaxID", Row[i]["TaxID"]);
                                dict12.Add("PkWiU", Row[i]["PkWiU"]);
                                dict12.Add("Ean", Row[i]["Ean"]);
                                dict12.Add("Size", Row[i]["Size"]);
                                dict12.Add("AtributeAll", Row[i]["AtributeAll"]);
                                dict12.Add("SizeID", Row[i]["SizeID"]);
                                dict12.Add("QTY", Row[i]["QTY"]);
                                dict12.Add("PriceWholesale", Row[i]["PriceWholesale"]);
                                dict12.Add("PricePurchasePLN", Row[i]["PricePurchasePLN"]);

                                dict2.Add(dict12);
                                string version_id = (Row[i]["ItemVersionID"]).ToString();
                                // Overwritten on each pass, so the item-level
                                // productSizeCodeProducer ends up with the last version's name.
                                sizePanelName_ = dict12["ItemVersionName"].ToString();
                                
                                reqType.@params.products[0].productSizes[i] = new productSizeType();
                                // A DBNull column becomes an empty string through ToString, so
                                // these text fields are sent empty rather than left out.
                                reqType.@params.products[0].productSizes[i].sizeId = dict12["SizeID"].ToString() ?? "";
                                reqType.@params.products[0].productSizes[i].sizePanelName = dict12["Size"].ToString() ?? "";
                                reqType.@params.products[0].productSizes[i].productWeight = 0;
                                // XmlSerializer leaves out any field whose Specified flag is
                                // false, so the zero weight is never sent.
                                reqType.@params.products[0].productSizes[i].productWeightSpecified = false;
                                // An empty price stays unspecified. Otherwise a comma decimal
                                // separator is swapped for a dot and the value is parsed with the
                                // invariant culture, so 12,50 becomes 12.5 whatever the thread
                                // culture is.
                                if (dict12["ItemPrice"].ToString() == "")
                                {
                                    reqType.@params.products[0].productSizes[i].productRetailPrice = 0;
                                    reqType.@params.products[0].productSizes[i].productRetailPriceSpecified = false; ;
                                }
                                else
                                {
                                    reqType.@params.products[0].productSizes[i].productRetailPrice = float.Parse(dict12["ItemPrice"].ToString().Replace(',', '.'), CultureInfo.InvariantCulture);
                                    reqType.@params.products[0].productSizes[i].productRetailPriceSpecified = true;
                                }
                                if (dict12["PriceWholesale"].ToString() == "")
                                {
                                    reqType.@params.products[0].productSizes[i].productWholesalePrice = 0;
                                    reqType.@params.products[0].productSizes[i].productWholesalePriceSpecified = false;
                                }
                                else
                                {
                                    reqType.@params.products[0].productSizes[i].productWholesalePrice = float.Parse(dict12["PriceWholesale"].ToString().Replace(',', '.'), CultureInfo.InvariantCulture);
                                    reqType.@params.products[0].productSizes[i].productWholesalePriceSpecified = true;
                                }
                                if (dict12["PricePurchasePLN"].ToString() == "")
                                {
                                    reqType.@params.products[0].productSizes[i].productPurchasePriceGrossLast = 0;
                                    reqType.@params.products[0].productSizes[i].productPurchasePriceGrossLastSpecified = false;
                                }
                                else
                                {
                                    reqType.@params.products[0].productSizes[i].productPurchasePriceGrossLast = float.Parse(dict12["PricePurchasePLN"].ToString().Replace(',', '.'), CultureInfo.InvariantCulture);
                                    reqType.@params.products[0].productSizes[i].productPurchasePriceGrossLastSpecified = true;
                                }
                                reqType.@params.products[0].productSizes[i].productSizeCodeExternal = dict12["Ean"].ToString() ?? "";
                                reqType.@params.products[0].productSizes[i].productStocksData = new productStocksDataType();
                                reqType.@params.products[0].productSizes[i].productStocksData.productStocksQuantities = new productStockQuantitiesType[1];
                                reqType.@params.products[0].productSizes[i].productStocksData.productStocksQuantities[0] = new productStockQuantitiesType();
                                // Each size carries exactly one stock entry, and that entry always
                                // uses stock id 2.
                                reqType.@params.products[0].productSizes[i].productStocksData.productStocksQuantities[0].stockId = 2;
                                if (dict12["QTY"].ToString() == "")
                                {
                                    reqType.@params.products[0].productSizes[i].productStocksData.productStocksQuantities[0].productSizeQuantity = 0;
                                    reqType.@params.products[0].productSizes[i].productStocksData.productStocksQuantities[0].productSizeQuantitySpecified = false;
                                }
                                else
                                {
                                    // Unlike the prices, the quantity is parsed without replacing
                                    // commas and follows the current thread culture.
                                    reqType.@params.products[0].productSizes[i].productStocksData.productStocksQuantities[0].productSizeQuantity = decimal.Parse(dict12["QTY"].ToString());
                                    reqType.@params.products[0].productSizes[i].productStocksData.productStocksQuantities[0].productSizeQuantitySpecified = true;
                                }
                                // The add and subtract amounts are sent as explicit zeros, so only
                                // the absolute quantity set above changes the stock.
                                reqType.@params.products[0].productSizes[i].productStocksData.productStocksQuantities[0].productSizeQuantityToAdd = 0;
                                reqType.@params.products[0].productSizes[i].productStocksData.productStocksQuantities[0].productSizeQuantityToAddSpecified = true;
                                reqType.@params.products[0].productSizes[i].productStocksData.productStocksQuantities[0].productSizeQuantityToSubstract = 0;
                                reqType.@params.products[0].productSizes[i].productStocksData.productStocksQuantities[0].productSizeQuantityToSubstractSpecified = true;
                            }
                        }
                        adapter2.Dispose();

                        
                        // These item fields feed the request below through dict; a value counts as
                        // missing only when its ToString result is an empty string.
                        dict.Add("PKWIU", OrdersRow[p]["PKWIU"]);
                        dict.Add("FENROREX_ItemID", OrdersRow[p]["FENROREX_ItemID"] ?? "0");
                        dict.Add("ItemIndex", OrdersRow[p]["ItemIndex"]);
                        dict.Add("ItemName", OrdersRow[p]["ItemName"]);
                        dict.Add("Description", OrdersRow[p]["Description"]);
                        dict.Add("PriceWholesale", OrdersRow[p]["PriceWholesale"]);
                        dict.Add("PriceSuggest", OrdersRow[p]["PriceSuggest"]);
                        dict.Add("ManufacturerID", OrdersRow[p]["ManufacturerID"]);
                        dict.Add("ManufacturerName", OrdersRow[p]["ManufacturerName"]);
                        dict.Add("ItemGroupID", OrdersRow[p]["ItemGroupID"]);
                        dict.Add("SizeGroupID", OrdersRow[p]["SizeGroupID"]);
                        dict.Add("UOM", OrdersRow[p]["UOM"]);
                        dict.Add("ItemPrice", OrdersRow[p]["ItemPrice"]);
                        dict.Add("FENROREXCategoryID", OrdersRow[p]["FENROREXCategoryID"]);
                        dict.Add("ColorID", OrdersRow[p]["ColorID"]);
                        dict.Add("Season", OrdersRow[p]["Season"]);
                        // dict2 holds the version data of every item handled so far in this run,
                        // not only the current item.
                        dict.Add("ItemVer", dict2);
                        // isEmpty counts missing required fields: category id, unit, size group,
                        // retail price, wholesale price, suggested price and color. Any count
                        // above zero skips every service call for this item.
                        int isEmpty = 0;
                        string productId = "";

                        //request

                        reqType.authenticate = auth;
                        // Each adding flag is set to y, and the request uses full modification
                        // mode.
                        reqType.@params.settings.settingModificationType = "all";
                        reqType.@params.settings.settingAddingCategoryAllowed = "y";
                        reqType.@params.settings.settingAddingSizeAllowed = "y";
                        reqType.@params.settings.settingAddingProducerAllowed = "y";
                        reqType.@params.settings.settingAddingSeriesAllowed = "y";
                        reqType.@params.settings.settingAddingSizeschartAllowed = "y";
                        // The default category gets a fixed name and id 1 with its id marked
                        // unspecified, so only the name goes out.
                        reqType.@params.settings.settingDefaultCategory = new settingDefaultCategoryType();
                        reqType.@params.settings.settingDefaultCategory.categoryId = 1;
                        reqType.@params.settings.settingDefaultCategory.categoryIdSpecified = false;
                        reqType.@params.settings.settingDefaultCategory.categoryName = "categoryName";
                        reqType.@params.settings.settingIgnoreRetailPricesInCaseOfPromotion = "n";
                        reqType.@params.settings.returnPromotionStatus = "n";

                        // A null FENROREX_ItemID from the database arrives as DBNull, whose ToString is
                        // empty. The ?? "0" above never applies to it. An empty value leaves
                        // productId unspecified, so the store treats the request as a new product
                        // rather than an update.
                        if (dict["FENROREX_ItemID"].ToString() == "")
                        {
                            reqType.@params.products[0].productId = 0;
                            reqType.@params.products[0].productIdSpecified = false;
                        }
                        else
                        {
                            // int.Parse throws on a non-numeric id, which ends the whole run with
                            // an exception.
                            reqType.@params.products[0].productId = int.Parse(dict["FENROREX_ItemID"].ToString());
                            reqType.@params.products[0].productIdSpecified = true;
                        }
                        reqType.@params.products[0].productSizeCodeProducer = sizePanelName_;
                        reqType.@params.products[0].productDisplayedCode = dict["ItemIndex"].ToString() ?? "";
                        reqType.@params.products[0].productTaxCode = dict["PKWIU"].ToString() ?? "";
                        // Fixed values with a false Specified flag are not sent. This covers
                        // productInWrapper here and producerId, seriesId, the minimal price and
                        // the POS price below. Values flagged true are sent.
                        reqType.@params.products[0].productInWrapper = 1;
                        reqType.@params.products[0].productInWrapperSpecified = false;
                        reqType.@params.products[0].productSellByRetail = 1;
                        reqType.@params.products[0].productSellByRetailSpecified = true;
                        reqType.@params.products[0].productSellByWholesale = 1;
                        reqType.@params.products[0].productSellByWholesaleSpecified = true;
                        // A missing category id only adds to isEmpty; the category name from
                        // ItemGroupID is still filled in below.
                        if (dict["FENROREXCategoryID"].ToString() == "")
                        {
                            isEmpty++;
                        }
                        else
                        {
                            reqType.@params.products[0].categoryId = int.Parse(dict["FENROREXCategoryID"].ToString());
                            reqType.@params.products[0].categoryIdSpecified = true;
                        }
                        reqType.@params.products[0].categoryName = dict["ItemGroupID"].ToString() ?? "";
                        reqType.@params.products[0].producerId = 7;
                        reqType.@params.products[0].producerIdSpecified = false;
                        reqType.@params.products[0].producerName = dict["ManufacturerName"].ToString() ?? "";
                        if (dict["UOM"].ToString() == "")
                        {
                            isEmpty++;
                        }
                        else
                        {

                            reqType.@params.products[0].unitId = int.Parse(dict["UOM"].ToString());
                            reqType.@params.products[0].unitIdSpecified = true;
                        }
                        reqType.@params.products[0].seriesId = 9;
                        reqType.@params.products[0].seriesIdSpecified = false;
                        reqType.@params.products[0].seriesPanelName = dict["Season"].ToString() ?? "";
                        if (dict["SizeGroupID"].ToString() == "")
                        {
                            isEmpty++;
                        }
                        else
                        {
                            // The ?? never applies here, because this branch runs only for a
                            // non-empty string.
                            reqType.@params.products[0].sizesGroupId = int.Parse(dict["SizeGroupID"].ToString() ?? "");
                            reqType.@params.products[0].sizesGroupIdSpecified = true;
                        }
                        reqType.@params.products[0].priceChangeMode = "amount_set";
                        if (dict["ItemPrice"].ToString() == "")
                        {
                            isEmpty++;
                        }
                        else
                        {
                            // Item-level prices use the same comma-to-dot parsing as the size
                            // prices. Here, though, an empty value counts as missing data instead
                            // of being left unspecified.
                            reqType.@params.products[0].productRetailPrice = float.Parse(dict["ItemPrice"].ToString().Replace(',', '.'), CultureInfo.InvariantCulture);
                            reqType.@params.products[0].productRetailPriceSpecified = true;
                            
                        }
                        if (dict["PriceWholesale"].ToString() == "")
                        {
                            isEmpty++;
                        }
                        else
                        {
                            reqType.@params.products[0].productWholesalePrice = float.Parse(dict["PriceWholesale"].ToString().Replace(',', '.'), CultureInfo.InvariantCulture);
                            reqType.@params.products[0].productWholesalePriceSpecified = true;
                        }
                        if (dict["PriceSuggest"].ToString() == "")
                        {
                            isEmpty++;
                        }
                        else
                        {
                            reqType.@params.products[0].productSuggestedPrice = float.Parse(dict["PriceSuggest"].ToString().Replace(',', '.'), CultureInfo.InvariantCulture);
                            reqType.@params.products[0].productSuggestedPriceSpecified = true;
                        }
                        reqType.@params.products[0].productMinimalPrice = 13;
                        reqType.@params.products[0].productMinimalPriceSpecified = false;
                        reqType.@params.products[0].productPosPrice = 14;
                        reqType.@params.products[0].productPosPriceSpecified = false;
                        // VAT is fixed at 23 and sent for every item.
                        reqType.@params.products[0].productVat = 23;
                        reqType.@params.products[0].productVatSpecified = true;
                        reqType.@params.products[0].productVatFree = "n";
                        reqType.@params.products[0].productNames = new productNamesType();
                        reqType.@params.products[0].productNames.productNamesLangData = new productNameLangDataType[1];
                        reqType.@params.products[0].productNames.productNamesLangData[0] = new productNameLangDataType();
                        reqType.@params.products[0].productNames.productNamesLangData[0].langId = "pol";
                        // The fallback name is never used, because ToString on a DBNull gives an
                        // empty string, not null. An item without a name is therefore sent with an
                        // empty name.
                        reqType.@params.products[0].productNames.productNamesLangData[0].productName = dict["ItemName"].ToString() ?? "Brak Nazwy Produktu";

                        reqType.@params.products[0].productParamDescriptions = new productParamDescriptionsType();
                        reqType.@params.products[0].productParamDescriptions.productParamDescriptionsLangData = new productParamDescriptionLangDataType[1];
                        reqType.@params.products[0].productParamDescriptions.productParamDescriptionsLangData[0] = new productParamDescriptionLangDataType();
                        reqType.@params.products[0].productParamDescriptions.productParamDescriptionsLangData[0].langId = "pol";
                        reqType.@params.products[0].productParamDescriptions.productParamDescriptionsLangData[0].productParamDescriptions = dict["Description"].ToString();

                        // Exactly one distinction parameter is sent, and it holds the color id.
                        // Without a color id the entry keeps id 0, stays unspecified and isEmpty
                        // goes up.
                        reqType.@params.products[0].productParametersDistinction = new productParameterDistinctionType[1];
                        reqType.@params.products[0].productParametersDistinction[0] = new productParameterDistinctionType();
                        if (dict["ColorID"].ToString() == "")
                        {
                            reqType.@params.products[0].productParametersDistinction[0].parameterId = 0;
                            reqType.@params.products[0].productParametersDistinction[0].parameterIdSpecified = false;
                            isEmpty++;
                        }
                        else
                        {
                            reqType.@params.products[0].productParametersDistinction[0].parameterId = int.Parse(dict["ColorID"].ToString());
                            reqType.@params.products[0].productParametersDistinction[0].parameterIdSpecified = true;
                        }

                        // The shop mask is fixed at 2 and sent for every item.
                        reqType.@params.products[0].shopsMask = 2;
                        reqType.@params.products[0].shopsMaskSpecified = true;

                        // The update gate path is appended to the base server address; for a
                        // server S this gives S/api/?gate=products/update/59/soap.
                        service.Url = server + "/api/?gate=products/update/59/soap";
                        
                        // With any missing field the update is not sent, and productId stays
                        // empty.
                        if (isEmpty > 0)
                        {
                            serializedAsString = "W produkcie brakuje danych";
                        }
                        else
                        {
                            restype = service.update(reqType);
                            // A null results returns at once, leaving the remaining products
                            // unsent. It also skips saving the store's product
                            // number for this product.
                            if (restype.results == null)
                                return "brak produktów";

                            // The results object is serialized back to XML text and returned to
                            // the caller as a record of the reply; each later successful call
                            // overwrites it.
                            XmlSerializer deserializer = new XmlSerializer(restype.results.GetType());
                            using (StringWriter sw = new StringWriter())
                            {
                                deserializer.Serialize(sw, restype.results);
                                serializedAsString = sw.ToString();
                            }
                            // Only the first result is read, which matches the single product in
                            // the request. For a new product this is the number the store
                            // assigned.
                            productId = restype.results.productsResults[0].productId.ToString();

                            // Saving the number back means the next run for this item finds a
                            // FENROREX_ItemID and sends it with productIdSpecified true.
                            SqlDataAdapter adapter4 = new SqlDataAdapter("ARP_Item_Set_FENROREX_ItemID", connectionTemp);
                            adapter4.SelectCommand.Parameters.Add("@ItemID", SqlDbType.NVarChar).Value = (OrdersRow[p]["ItemID"]).ToString();
                            adapter4.SelectCommand.Parameters.Add("@FENROREX_ItemID", SqlDbType.Int).Value = productId;
                            adapter4.SelectCommand.CommandType = CommandType.StoredProcedure;
                            DataTable table4 = new DataTable();
                            adapter4.Fill(table4);
                        }

                        // Tests isEmpty again so the image upload runs only when the update above
                        // was sent and productId holds its result.
                        if (isEmpty > 0)
                        {
                            serializedAsString = "W produkcie brakuje danych";
                        }
                        else
                        {
                            WS_FENROREX_Images.requestType reqType2 = new WS_FENROREX_Images.requestType();

                            reqType2.authenticate = new WS_FENROREX_Images.authenticateType();
                            reqType2.authenticate = auth2;
                            reqType2.@params = new WS_FENROREX_Images.paramsType();
                            reqType2.@params.productsImagesSettings = new WS_FENROREX_Images.productsImagesSettingsType();
                            // Images are sent as base64 text built from the database bytes. This
                            // source type and the macro flag are set once for the whole request
                            // here and again per product after the loop.
                            reqType2.@params.productsImagesSettings.productsImagesSourceType = WS_FENROREX_Images.productsImagesSourceTypeType.base64;
                            reqType2.@params.productsImagesSettings.productsImagesApplyMacro = true;
                            reqType2.@params.productsImagesSettings.productsImagesApplyMacroSpecified = true;
                            reqType2.@params.productsImages = new WS_FENROREX_Images.imagesType[1];
                            reqType2.@params.productsImages[0] = new WS_FENROREX_Images.imagesType();
                            reqType2.@params.productsImages[0].productIdent = new WS_FENROREX_Images.productIdentType();
                            // Images are matched to the product by the store's numeric id from the
                            // update reply.
                            reqType2.@params.productsImages[0].productIdent.identValue = productId;
                            reqType2.@params.productsImages[0].productIdent.productIdentType1 = WS_FENROREX_Images.productIdentTypeType.id;

                            SqlDataAdapter adapter3 = new SqlDataAdapter("ARP_ItemIMGGetByWebService", connectionTemp);
                            adapter3.SelectCommand.Parameters.Add("@ItemID", SqlDbType.NVarChar).Value = (OrdersRow[p]["ItemID"]).ToString();
                            adapter3.SelectCommand.CommandType = CommandType.StoredProcedure;
                            DataTable table3 = new DataTable();
                            adapter3.Fill(table3);
                            DataRow[] RowTable3 = table3.Select();
                            // Both arrays get one slot per image row. Icon slots are filled only
                            // for rows marked IsDefault, so the other slots stay null.
                            reqType2.@params.productsImages[0].productImages = new WS_FENROREX_Images.productImageType[RowTable3.Length];
                            reqType2.@params.productsImages[0].productIcons = new WS_FENROREX_Images.iconType[RowTable3.Length];

                            // With no image rows the request is built but never sent, and
                            // serializedAsString keeps the update XML.
                            if (RowTable3.Length > 0)
                            {
                                for (int i = 0; i < RowTable3.Length; i++)
                                {
                                    byte[] buffer = (byte[])RowTable3[i]["img"];
                                    // IsDefault is read through its string form. Convert.ToBoolean
                                    // accepts True or False text and throws on an empty string, so
                                    // a DBNull here stops the run.
                                    bool isDefault = Convert.ToBoolean(RowTable3[i]["IsDefault"].ToString());
                                    string base64String = Convert.ToBase64String(buffer);

                                    reqType2.@params.productsImages[0].productImages[i] = new WS_FENROREX_Images.productImageType();
                                    reqType2.@params.productsImages[0].productImages[i].productImageSource = base64String;
                                    // Number and priority both follow the row order from the
                                    // procedure, starting at 1; the third row gets 3 for both.
                                    reqType2.@params.productsImages[0].productImages[i].productImageNumber = i + 1;
                                    reqType2.@params.productsImages[0].productImages[i].productImagePriority = i + 1;
                                    reqType2.@params.productsImages[0].productImages[i].deleteProductImage = false;
                                    reqType2.@params.productsImages[0].productImages[i].deleteProductImageSpecified = true;
                                    if (isDefault == true)
                                    {
                                        reqType2.@params.productsImages[0].productIcons[i] = new WS_FENROREX_Images.iconType();
                                        reqType2.@params.productsImages[0].productIcons[i].productIconSource = base64String;
                                        reqType2.@params.productsImages[0].productIcons[i].deleteProductIcon = false;
                                        reqType2.@params.productsImages[0].productIcons[i].deleteProductIconSpecified = true;
                                        reqType2.@params.productsImages[0].productIcons[i].productIconType = WS_FENROREX_Images.productIconTypeType.shop;

                                    }

                                }// end for
                                reqType2.@params.productsImages[0].productImagesSettings = new WS_FENROREX_Images.productImagesSettingsType(); 
                                //Dodane ustawienie 
                                reqType2.@params.productsImages[0].productImagesSettings.productImagesSourceType = WS_FENROREX_Images.productImagesSourceTypeType.base64; 
                                reqType2.@params.productsImages[0].productImagesSettings.productImagesApplyMacro = true;
                                reqType2.@params.productsImages[0].productImagesSettings.productImagesApplyMacroSpecified = true;

                                // Same pattern as the update: the images gate path is appended to
                                // the base server address.
                                service2.Url = server + "/api/?gate=products/insertImages/64/soap";

                                WS_FENROREX_Images.responseType resType2 = new WS_FENROREX_Images.responseType();
                                resType2 = service2.insertImages(reqType2);
                                // As with the update, a null results ends the run at once. This
                                // happens before the follow-up procedure for this item, before any
                                // remaining items and before the delete step.
                                if (resType2.results == null)
                                    return "brak produktów";

                                XmlSerializer deserializer2 = new XmlSerializer(resType2.results.GetType());
                                using (StringWriter sw2 = new StringWriter())
                                {
                                    deserializer2.Serialize(sw2, resType2.results);
                                    serializedAsString = sw2.ToString();
                                }
                            }//endIf

                        }


                        // For an item with missing data, this message replaces the one set twice
                        // above. The caller sees it only if this was the last item and no delete
                        // follows.
                        if (isEmpty > 0)
                        {
                            serializedAsString = "Produkt niewysłany";
                        }
                        else
                        {
                            // Runs only for an item whose update was sent, after its image step;
                            // the procedure takes only the item id.
                            SqlDataAdapter adapter5 = new SqlDataAdapter("ARP_Item_Delete_FENROREX_Item", connectionTemp);
                            adapter5.SelectCommand.Parameters.Add("@ItemID", SqlDbType.NVarChar).Value = (OrdersRow[p]["ItemID"]).ToString();
                            adapter5.SelectCommand.CommandType = CommandType.StoredProcedure;
                            DataTable table5 = new DataTable();
                            adapter5.Fill(table5);
                            dict.Clear();
                        }
                    }
                }
                
                // Runs once after the item loop, even when no items were found, and reads rows
                // from a procedure called with no parameters.
                SqlDataAdapter adapter6 = new SqlDataAdapter("ARP_ItemDelGetByWebService", connectionTemp);
                adapter6.SelectCommand.CommandType = CommandType.StoredProcedure;
                DataTable table6 = new DataTable();
                adapter6.Fill(table6);
                string productIdDel = "";
                
                DataRow[] RowTable6 = table6.Select();

                if (RowTable6.Length > 0)
                {
                    // The loop keeps only the last row's FENROREX_ItemID. Only that one product is sent
                    // to the delete gate; earlier rows are read and then dropped.
                    for (int i6 = 0; i6 < RowTable6.Length; i6++)
                    {
                        productIdDel = RowTable6[i6]["FENROREX_ItemID"].ToString();
                    }
                }

                // An empty FENROREX_ItemID on the last row, or no rows at all, skips the delete call. A
                // non-numeric value makes int.Parse below throw.
                if(productIdDel !="")
                {
                    // The delete request carries a single product, identified by the store number
                    // taken from the last row read.
                    WS_FENROREX_DeleteProduct.deleteRequestType deleteRequestType = new WS_FENROREX_DeleteProduct.deleteRequestType();
                    WS_FENROREX_DeleteProduct.deleteResponseType deleteResponseType = new WS_FENROREX_DeleteProduct.deleteResponseType();
                    deleteRequestType.authenticate = authDel;
                    deleteRequestType.@params = new WS_FENROREX_DeleteProduct.paramsType();
                    deleteRequestType.@params.products = new WS_FENROREX_DeleteProduct.productType[1];
                    deleteRequestType.@params.products[0] = new WS_FENROREX_DeleteProduct.productType();
                    deleteRequestType.@params.products[0].productId = int.Parse(productIdDel);
                    deleteRequestType.@params.products[0].productIdSpecified= true;

                    // serviceDel.Url still holds the server address set at the start, so appending
                    // the gate path gives S/api/?gate=products/delete/68/soap for a server S.
                    serviceDel.Url = serviceDel.Url + "/api/?gate=products/delete/68/soap";
                    deleteResponseType = serviceDel.delete(deleteRequestType);
                    // A null results returns the fixed message instead of the XML.
                    if (deleteResponseType.results == null)
                        return "brak produktów";

                    XmlSerializer deserializer6 = new XmlSerializer(deleteResponseType.results.GetType());
                    using (StringWriter sw6 = new StringWriter())
                    {
                        deserializer6.Serialize(sw6, deleteResponseType.results);
                        serializedAsString = sw6.ToString();
                    }

                }            

                // Reached after the loop and any delete; the value is whatever the last step
                // wrote.
                return serializedAsString;
                }
                finally
                {
                    // Runs on the early returns and on exceptions too, so the connection opened
                    // above is released on those paths as well.
                    connectionTemp.Dispose();
                }
            }
        }
    }
}
