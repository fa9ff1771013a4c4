/*
 * Sends products from the local database to a SOAP product service, one insert request per item.
 * ExportProduct asks a stored procedure for the items tied to ImportDate, queries each item's
 * versions with a second procedure, maps the item's columns together with fixed option values into
 * a single productType and posts it to the products insert gate. One SQL connection stays open
 * across the item loop and is disposed in the finally block. The serialized results of the last
 * call that returned any are handed back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalnoVo;

using System.IO;
using System.Xml.Serialization;
using ZalnoVo.WS_FENROREX_ExportProduct;
using System.Data.SqlClient;
using System.Data;
using System.Collections;

namespace ZalnoVo
{
    /// <summary>
    /// Serves only as a container for the nested connector class and has no members of its own.
    /// </summary>
    public class FENROREXExportProduct
    {
        #region Eksport produktu
        /// <summary>
        /// Holds the product service proxy and its credentials; ConnectionString must be set before
        /// ExportProduct, which opens its connection with it.
        /// </summary>
        public class FENROREXConnector1
        {
            public string ConnectionString { get; set; }
            public string UserID { get; set; }
            /// <summary>
            /// This initializer's instance is replaced by each constructor.
            /// </summary>
            private ApiProductsService service = new ApiProductsService();
            private authenticateType auth = new authenticateType();
            /// <summary>
            /// Uses a fixed service address and account; the key is computed once here from the
            /// local date at construction, so it carries that day's date.
            /// </summary>
            public FENROREXConnector1()
            {
                service = new ApiProductsService();
                service.Url = "http://shop.example";
                auth.userLogin = "shopuser";
                auth.authenticateKey = Tools.GenerateKey(Tools.HashPassword("PASSWORD_PLACEHOLDER"));
            }
            /// <summary>
            /// Same key derivation as the order connector: the date-salted SHA-1 of the hashed
            /// password, computed once at construction.
            /// </summary>
            public FENROREXConnector1(string _URL, string _login, string _key)
            {
                service = new ApiProductsService();
                service.Url = _URL;

                auth.userLogin = _login;
                auth.authenticateKey = Tools.GenerateKey(Tools.HashPassword(_key));
            }

            /// <summary>
            /// ImportDate is passed by reference but only read, as the Date parameter of both
            /// stored procedures. Returns the serialized results of the last item whose response
            /// had results, or an empty string when there were no items or no results.
            /// </summary>
            public string ExportProduct(ref DateTime ImportDate)
            {
                ArrayList arl = new System.Collections.ArrayList();


                SqlConnection objConnection = new SqlConnection(ConnectionString);
                try
                {
                // Fill opens and closes the still-closed connection itself, so this first query
                // needs no explicit Open.
                SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter("ARP_ItemGetByWebService", objConnection);
                objSqlDataAdapter.SelectCommand.Parameters.Add("Date", SqlDbType.DateTime).Value = ImportDate;

                objSqlDataAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                DataTable Tb1 = new DataTable();
                objSqlDataAdapter.Fill(Tb1);


                // Opened before the item loop so every version query reuses one connection; Fill
                // leaves an already open connection open.
                objConnection.Open();
                // Select with no filter returns every row of the result, in table order.
                DataRow[] dr = Tb1.Select();
                // One dictionary reused for every item; Add throws ArgumentException on a repeated
                // key, so it must be emptied before the next item, which the Clear at the bottom
                // of the loop does.
                Dictionary<string, Object> itemNames = new Dictionary<string, object>();
                var res = "";
                // Captured once so each item's gate path is appended to the original address
                // rather than to the previous item's full URL.
                string baseUrl = service.Url;
                if (dr.Length != 0)
                {
                    for (int i = 0; i < dr.Length; i++)
                    {
                        itemNames.Add("ItemID", dr[i]["ItemID"]);
                        SqlDataAdapter objSqlDataAdapters = new SqlDataAdapter("ARP_ItemVersionGet", objConnection);

                        // ItemID is passed as text, and the date as NVarChar through
                        // ImportDate.ToString(), which follows the current culture's date format.
                        objSqlDataAdapters.SelectCommand.Parameters.Add("@ItemID", SqlDbType.NVarChar).Value = dr[i]["ItemID"].ToString();
                        objSqlDataAdapters.SelectCommand.Parameters.Add("Date", SqlDbType.NVarChar).Value = ImportDate.ToString();
                        objSqlDataAdapters.SelectCommand.CommandType = CommandType.StoredProcedure;
                        DataTable Table1 = new DataTable();
                        objSqlDataAdapters.Fill(Table1);
                        DataRow[] dv = Table1.Select();



                        if (dv.Length != 0)
                        {
                            for (int ii = 0; ii < dv.Length; ii++)
                            {

                                // One dictionary per version row, keyed by the result's column
                                // names.
                                Dictionary<string, Object> productOptions = new Dictionary<string, object>();
                                productOptions.Add("ItemVersionName", dv[ii]["ItemVersionName"]);
                                productOptions.Add("ItemPrice", dv[ii]["ItemPrice"]);
                                productOptions.Add("ItemPriceCurrency", dv[ii]["ItemPriceCurrency"]);
                                productOptions.Add("ItemMin", dv[ii]["ItemMin"]);
                                productOptions.Add("ItemMax", dv[ii]["ItemMax"]);
                                productOptions.Add("PurchasePrice", dv[ii]["PurchasePrice"]);
                                productOptions.Add("PurchasePriceCurrency", dv[ii]["PurchasePriceCurrency"]);
                                productOptions.Add("TaxID", dv[ii]["TaxID"]);
                                productOptions.Add("PkWiU", dv[ii]["PkWiU"]);
                                productOptions.Add("Ean", dv[ii]["Ean"]);
                                productOptions.Add("Size", dv[ii]["Size"]);

                                arl.Add(productOptions);


                            }
                        }

                        objSqlDataAdapters.Dispose();


                        // The remaining item fields are added after the version query, each under
                        // its own key, so no Add here collides with ItemID.
                        itemNames.Add("PKWIU", dr[i]["PKWIU"]);
                        itemNames.Add("FENROREX_ItemID", dr[i]["FENROREX_ItemID"] == null ? "0" : dr[i]["FENROREX_ItemID"]);
                        itemNames.Add("ItemIndex", dr[i]["ItemIndex"]);
                        itemNames.Add("ItemName", dr[i]["ItemName"]);
                        itemNames.Add("Description", dr[i]["Description"]);
                        itemNames.Add("PriceWholesale", dr[i]["PriceWholesale"]);
                        itemNames.Add("PriceSuggest", dr[i]["PriceSuggest"]);
                        itemNames.Add("PriceBoutiq", dr[i]["PriceBoutiq"]);
                        itemNames.Add("ManufacturerID", dr[i]["ManufacturerID"]);
                        itemNames.Add("ItemGroupID", dr[i]["ItemGroupID"]);
                        itemNames.Add("UOM", dr[i]["UOM"]);
                        itemNames.Add("ItemPrice", dr[i]["ItemPrice"]);
                        itemNames.Add("ItemVer", arl);




                        #region MyRegion
                        requestType params1 = new requestType();
                        responseType response = new responseType();



                        params1.authenticate = auth;
                        params1.@params = new paramsType();
                        params1.@params.settings = new settingsType();
                        params1.@params.settings.settingAddingCategoryAllowed = "y";
                        params1.@params.settings.settingAddingProducerAllowed = "y";
                        params1.@params.settings.settingAddingSizeAllowed = "y";
                        params1.@params.settings.settingAddingSeriesAllowed = "y";


                        // The request carries exactly one product, so each item becomes its own
                        // insert call.
                        params1.@params.products = new productType[] { new productType(),  };

                        {
                            // With XmlSerializer's usual Specified pattern, members whose
                            // Specified flag is false are left out of the message; here productId,
                            // productInWrapper, categoryId, producerId, seriesId, sizesGroupId and
                            // the minimal and POS prices are not sent, so the product goes by its
                            // displayed code and its category and producer by name.
                            params1.@params.products[0].productId = 0;
                            params1.@params.products[0].productIdSpecified = false;
                            params1.@params.products[0].productDisplayedCode = itemNames["ItemIndex"].ToString() == null ? "" : itemNames["ItemIndex"].ToString();
                            params1.@params.products[0].productTaxCode = itemNames["PKWIU"].ToString() == null ? "" : itemNames["PKWIU"].ToString();
                            params1.@params.products[0].productInWrapper = 3;//ilość w opakowaniu
                            params1.@params.products[0].productInWrapperSpecified = false;
                            params1.@params.products[0].productSellByRetail = 4.0000f;
                            params1.@params.products[0].productSellByRetailSpecified = true;
                            params1.@params.products[0].productSellByWholesale = 5.0000f;
                            params1.@params.products[0].productSellByWholesaleSpecified = true;
                            params1.@params.products[0].categoryId = 6;
                            params1.@params.products[0].categoryIdSpecified = false;
                            // Category and producer are sent by name, taken from the item's group
                            // and manufacturer ID columns.
                            params1.@params.products[0].categoryName = itemNames["ItemGroupID"].ToString() == null ? "" : itemNames["ItemGroupID"].ToString();
                            params1.@params.products[0].producerId = 7;
                            params1.@params.products[0].producerIdSpecified = false;
                            params1.@params.products[0].producerName = itemNames["ManufacturerID"].ToString() == null ? "" : itemNames["ManufacturerID"].ToString();
                            // Int32.Parse throws FormatException when UOM isn't an integer,
                            // including a database null, whose text is empty; the exception leaves
                            // both the loop and ExportProduct.
                            params1.@params.products[0].unitId = Int32.Parse(itemNames["UOM"].ToString());
                            params1.@params.products[0].unitIdSpecified = true;
                            params1.@params.products[0].seriesId = 9;
                            params1.@params.products[0].seriesIdSpecified = false;
                            params1.@params.products[0].seriesPanelName = "seriesPanelName";
                            params1.@params.products[0].sizesGroupId = 2;
                            params1.@params.products[0].sizesGroupIdSpecified = false;
                            params1.@params.products[0].priceChangeMode = "priceChangeMode";
                            // A decimal comma is turned into a dot and parsed with the invariant
                            // culture, so "12,50" and "12.50" both give 12.5; the wholesale price
                            // below is parsed the same way.
                            params1.@params.products[0].productRetailPrice = float.Parse(itemNames["ItemPrice"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            params1.@params.products[0].productRetailPriceSpecified = true;
                            params1.@params.products[0].productWholesalePrice = float.Parse(itemNames["PriceWholesale"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            params1.@params.products[0].productWholesalePriceSpecified = true;
                            params1.@params.products[0].productMinimalPrice = 13;
                            params1.@params.products[0].productMinimalPriceSpecified = false;
                            params1.@params.products[0].productPosPrice = 14;
                            params1.@params.products[0].productPosPriceSpecified = false;
                            // VAT rate, VAT-free flag and shop mask are fixed values, not read
                            // from the item.
                            params1.@params.products[0].productVat = 23;
                            params1.@params.products[0].productVatSpecified = true;
                            params1.@params.products[0].productVatFree = "n";
                            params1.@params.products[0].productNames = new productNamesType();
                            {


                                params1.@params.products[0].productNames.productNamesLangData = new productNameLangDataType[] { new productNameLangDataType() };
                                {
                                    // The name and the description are each sent in one language
                                    // entry with the same language id.
                                    params1.@params.products[0].productNames.productNamesLangData[0].langId = "PL";
                                    params1.@params.products[0].productNames.productNamesLangData[0].productName = itemNames["ItemName"].ToString();
                                }
                            }
                            params1.@params.products[0].productDescriptions = new productDescriptionsType();
                            {
                                params1.@params.products[0].productDescriptions.productDescriptionsLangData = new productDescriptionLangDataType[] { new productDescriptionLangDataType() };
                                {
                                    params1.@params.products[0].productDescriptions.productDescriptionsLangData[0].langId = "PL";
                                    params1.@params.products[0].productDescriptions.productDescriptionsLangData[0].productDescription = "test";
                                }
                            }

                            params1.@params.products[0].shopsMask = 1;
                            params1.@params.products[0].shopsMaskSpecified = true;


                        }

                        #endregion

                        // The insert gate path is appended to the base address captured before the
                        // loop.
                        service.Url = baseUrl + "/api/?gate=products/insert/57/soap";
                        response = service.insert(params1);


                        if (response.results == null)
                        {
                            // An item whose response has no results is skipped, and the
                            // remaining items are still sent.
                        }
                        else
                        {
                            // res is overwritten for each item that has results, so only the last
                            // one is returned.
                            XmlSerializer xml = new XmlSerializer(response.results.GetType());
                            using (var sw = new StringWriter())
                            {
                                xml.Serialize(sw, response.results);
                                res = sw.ToString();
                            }

                        }
                        // Emptying the dictionary here lets the next item's Add calls succeed.
                        itemNames.Clear();
                    }
                }
                return res;
                }
                finally
                {
                    // Disposing in finally closes the connection even when a query, a parse or the
                    // service call throws.
                    objConnection.Dispose();
                }
            }
            #endregion






        }
    }
}
