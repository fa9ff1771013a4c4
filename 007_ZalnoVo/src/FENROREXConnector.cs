/*
 * Pulls ready and cancelled orders from a SOAP order service and stores them in two SQL Server
 * tables, one row per order and one row per ordered product. GetOrders builds the authenticated
 * request from its arguments, calls the service, hands any returned orders to OrderImport and then
 * serializes them to XML for the caller. OrderImport reads the destination tables' schemas, fills
 * in-memory rows and bulk copies orders and lines in one transaction. The caller's ImportDate is
 * the shared cursor: it sets the start of the requested modification range and, after an import,
 * is moved to that range's end. Tools derives the date-salted authentication key from a password.
 */
using ZalnoVo.WS_FENROREX_GetOrder;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace ZalnoVo {
    public class FENROREXConnector {
        /// <summary>
        /// Proxy for the order service; GetOrders rewrites its Url on every call, so an address
        /// given to a constructor is replaced before any request is sent.
        /// </summary>
        private getOrdersService service;
        /// <summary>
        /// Credentials sent with each request; GetOrders overwrites both fields from its own
        /// arguments before calling the service.
        /// </summary>
        private authenticateType auth = new authenticateType();

        /// <summary>
        /// Must be set before GetOrders imports anything, because OrderImport opens both of its
        /// connections with it.
        /// </summary>
        public string ConnectionString { get; set; }
        public string UserID { get; set; }

        /// <summary>
        /// Leaves the credentials empty; they are filled only when GetOrders runs.
        /// </summary>
        public FENROREXConnector() {
            service = new getOrdersService();
        }

        /// <summary>
        /// The key computed here uses the local date at construction, but GetOrders recomputes it
        /// for the day of each call.
        /// </summary>
        public FENROREXConnector(string _URL, string _login, string _key) {
            service = new getOrdersService {
                Url = _URL
            };

            auth.system_login = _login;
            auth.system_key = Tools.GenerateKey(Tools.HashPassword(_key));
        }

        /// <summary>
        /// Turns the service orders into rows for the FENROREX_Order and FENROREX_OrderLine tables
        /// and writes them in one bulk transaction. ImportDate is set to the current time as each
        /// order is read and stamped on that order and its lines. A null order, client, address,
        /// order_details or products member throws NullReferenceException inside the loop, before
        /// anything is written.
        /// </summary>
        private void OrderImport(orderType[] orders, ref DateTime ImportDate) {
            DataSet BufferDataSet = new DataSet();
            using (SqlConnection conn = new SqlConnection(ConnectionString)) {
                conn.Open();

                // FillSchema reads only column definitions, so the buffer tables start empty but
                // with the destination's column names, order and types. SqlBulkCopy without column
                // mappings matches columns by position, which is why the buffer is shaped from the
                // destination tables themselves.
                DataTable dt = new DataTable("Order");
                using (SqlDataAdapter da = new SqlDataAdapter("SELECT * FROM [FENROREX_Order] WITH (NOLOCK)", conn)) {
                    da.FillSchema(dt, SchemaType.Source);
                }
                BufferDataSet.Tables.Add(dt);

                dt = new DataTable("OrderLine");
                using (SqlDataAdapter da = new SqlDataAdapter("SELECT * FROM [FENROREX_OrderLine] WITH (NOLOCK)", conn)) {
                    da.FillSchema(dt, SchemaType.Source);
                }
                BufferDataSet.Tables.Add(dt);

                conn.Close();
            }

            foreach (orderType order in orders) {
                // Every column name set below must exist in the loaded schema or the indexer
                // throws ArgumentException, and each value must convert to that column's type.
                DataRow dr = BufferDataSet.Tables["Order"].NewRow();
                dr["OrderID"] = Guid.NewGuid();
                // Overwritten for every order, so after the loop the caller's ImportDate holds the
                // time the last order was read until GetOrders replaces it with the request end.
                ImportDate = DateTime.Now;

                dr["OrderSN"] = order.sn;
                // This second Guid replaces the one assigned above, so each order row keeps only
                // this value; the order lines take it as their OrderID.
                dr["OrderID"] = Guid.NewGuid();
                dr["OrderType"] = order.wholesale;
                dr["Status"] = order.order_details.status;
                dr["ConfirmationType"] = order.order_details.confirmation;
                dr["OrderDate"] = order.order_details.order_time;
                dr["OrderSourceType"] = order.order_details.order_source.type;
                // First and last delivery name joined by one space: first name "X" and last name
                // "Y" give "X Y".
                dr["DeliveryFullName"] = order.client.delivery_address.firstname + " " + order.client.delivery_address.lastname;
                dr["DeliveryNumber"] = order.order_details.dispatch.delivery_number;
                dr["DeliveryWeight"] = order.order_details.dispatch.delivery_weight;
                dr["PaymentType"] = order.order_details.payments.payment_type;
                dr["DiscountPercent"] = order.order_details.payments.rebate_percent;
                dr["CurrencyID"] = order.order_details.payments.base_currency.currency;
                dr["ExchangeRate"] = order.order_details.payments.order_currency.currency_panel_rate;
                dr["CurrencyScale"] = order.order_details.payments.order_currency.currency_scale;
                dr["CurrencyProductsCost"] = order.order_details.payments.order_currency.products_cost;
                dr["CurrencyDeliveryCost"] = order.order_details.payments.order_currency.delivery_cost;
                dr["CurrencyPayformCost"] = order.order_details.payments.order_currency.payform_cost;
                dr["CurrencyInsuranceCost"] = order.order_details.payments.order_currency.insurance_cost;
                dr["StoreID"] = order.order_details.stock;
                dr["FENROREXDescription"] = order.bridge_note;
                dr["CustomerCode"] = order.client.account.client_number;
                dr["CustomerEmail"] = order.client.account.email;
                dr["CustomerPhone1"] = order.client.account.phone1;
                dr["CustomerPhone2"] = order.client.account.phone2;
                dr["CustomerAdditional"] = order.client.billing_address.additional;
                dr["CustomerCity"] = order.client.billing_address.city;
                dr["CustomerCountry"] = order.client.billing_address.country;
                dr["CustomerCountryCode"] = order.client.billing_address.country_code;
                // The billing company name fills CustomerFullName, unlike the delivery side, which
                // builds its full name from first and last name.
                dr["CustomerFullName"] = order.client.billing_address.firm;
                dr["CustomerFirstName"] = order.client.billing_address.firstname;
                dr["CustomerLastName"] = order.client.billing_address.lastname;
                dr["CustomerTRN"] = order.client.billing_address.nip;
                dr["CustomerPhoneCellular"] = order.client.billing_address.phone_cellular;
                dr["CustomerLandLine"] = order.client.billing_address.phone_landline;
                dr["CustomerProvince"] = order.client.billing_address.province;
                dr["CustomerProvinceCode"] = order.client.billing_address.province_code;
                dr["CustomerStreet"] = order.client.billing_address.street;
                dr["CustomerZipCode"] = order.client.billing_address.zip_code;
                dr["CustomerDescription"] = order.order_details.client_note;
                dr["DeliveryAdditional"] = order.client.delivery_address.additional;
                dr["DeliveryCity"] = order.client.delivery_address.city;
                dr["DeliveryCountry"] = order.client.delivery_address.country;
                dr["DeliveryCountryCode"] = order.client.delivery_address.country_code;
                dr["DeliveryFirstName"] = order.client.delivery_address.firstname;
                dr["DeliveryLastName"] = order.client.delivery_address.lastname;
                dr["DeliveryPhoneCellular"] = order.client.delivery_address.phone_cellular;
                dr["DeliveryPhoneLandLine"] = order.client.delivery_address.phone_landline;
                dr["DeliveryProvince"] = order.client.delivery_address.province;
                dr["DeliveryProvinceCode"] = order.client.delivery_address.province_code;
                dr["DeliveryStreet"] = order.client.delivery_address.street;
                dr["DeliveryZipCode"] = order.client.delivery_address.zip_code;
                // CREDATE reads the clock again, so it can differ slightly from the ImportDate
                // taken at the top of this iteration.
                dr["CREDATE"] = DateTime.Now;
                dr["ImportDate"] = ImportDate;

                BufferDataSet.Tables["Order"].Rows.Add(dr);

                foreach (productType item in order.order_details.products) {
                    DataRow r = BufferDataSet.Tables["OrderLine"].NewRow();
                    // The service's product id fills both OrderLineID and FENROREX_ItemID.
                    r["OrderLineID"] = item.id;
                    // Lines are linked to their order by the Guid written to the order row.
                    r["OrderID"] = dr["OrderID"];
                    r["ItemIndex"] = item.code;
                    r["ItemName"] = item.name;
                    r["ItemPriceGross"] = item.order_price;
                    r["ItemPriceNetto"] = item.order_price_net;
                    r["TaxID"] = item.vat;
                    r["TaxFree"] = item.vat_free;
                    r["QTY"] = item.quantity;
                    r["StoreID"] = item.stock;
                    r["BundleID"] = item.bundle_id;
                    r["Size"] = item.size;
                    r["Remarks"] = item.remarks;
                    r["Version"] = item.version_name;
                    r["ImportDate"] = ImportDate;
                    r["OrderSN"] = order.sn;
                    r["FENROREX_ItemID"] = item.id;

                    BufferDataSet.Tables["OrderLine"].Rows.Add(r);
                }
            }

            // Orders are written before lines. The two copies share one transaction, so if
            // the line copy fails the orders are rolled back.
            using (SqlConnection conn = new SqlConnection(ConnectionString)) {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                // TableLock takes a bulk-update lock on the destination table during the copy. A
                // BatchSize equal to the row count sends all rows as one batch; for an empty table
                // the value 0 also means a single batch. BulkCopyTimeout 0 removes the time limit.
                SqlBulkCopy blk = new SqlBulkCopy(conn, SqlBulkCopyOptions.TableLock, tran) {
                    DestinationTableName = "FENROREX_Order",
                    BatchSize = BufferDataSet.Tables["Order"].Rows.Count,
                    BulkCopyTimeout = 0
                };
                blk.WriteToServer(BufferDataSet.Tables["Order"]);

                // The same SqlBulkCopy object, still bound to the transaction, is pointed at the
                // line table.
                blk.DestinationTableName = "FENROREX_OrderLine";
                blk.BatchSize = BufferDataSet.Tables["OrderLine"].Rows.Count;
                blk.BulkCopyTimeout = 0;
                blk.WriteToServer(BufferDataSet.Tables["OrderLine"]);
                // If either WriteToServer throws, Commit is skipped and disposing the connection
                // at the end of the using block rolls the open transaction back.
                tran.Commit();

                blk.Close();
                conn.Close();
            }
        }
        /// <summary>
        /// Fetches ready and cancelled orders modified between ImportDate and now, sorted by order
        /// time ascending. It imports them and returns them as XML, or returns a fixed text when
        /// there are none. On import ImportDate is moved forward to the end of the requested range.
        /// </summary>
        public string GetOrders(ref DateTime ImportDate, string user, string pass, string server) {
            var __result = "";

            // Reset from server on each call before the path is appended below, so repeated calls
            // never stack the path.
            service.Url = server;
            auth.system_login = user;
            // Recomputed per call: SHA-1 hex of the password, prefixed with today's date and
            // hashed again in GetOrders' key, as Tools shows.
            auth.system_key = Tools.GenerateKey(Tools.HashPassword(pass));

            requestType params1 = new requestType();
            responseType response = new responseType();

            List<dateTypeType> tableTypes = new List<dateTypeType>();
            tableTypes.Add(dateTypeType.add);

            // A single sort key, order_time ascending, asks the service for the oldest orders
            // first.
            List<orderByType> orderByTypeTable = new List<orderByType>();
            orderByType orderby = new orderByType();
            orderby.element_name = "order_time";
            orderby.sort_direction = "ASC";

            orderByTypeTable.Add(orderby);
            rangeType timeRange = new rangeType();
            timeRange.date = new dateType();
            timeRange.date.type = dateTypeType.modified;
            timeRange.date.typesDate = tableTypes.ToArray();
            // Both range ends use a 24-hour pattern, so an afternoon time is sent as 14:05:09
            // rather than 2:05:09 PM.
            timeRange.date.date_begin = ImportDate.ToString("yyyy-MM-dd HH:mm:ss");
            // Captured once so the same instant is sent as date_end and later saved as the new
            // ImportDate; the next call then starts exactly where this one ended.
            DateTime requestEnd = DateTime.Now;
            timeRange.date.date_end = requestEnd.ToString("yyyy-MM-dd HH:mm:ss");
            timeRange.date.typeSpecified = true;

            #region prod
            params1.authenticate = auth;
            params1.@params = new paramsType();
            params1.@params.orders_status = new string[2] { "ready", "canceled" };
            params1.@params.range = timeRange;
            params1.@params.order_by = orderByTypeTable.ToArray();
            service.Url = service.Url + "/edi/api-getorders.php";
            response = service.getOrders(params1);
            #endregion

            // With no orders ImportDate stays unchanged and the next call asks for the same start
            // again. A non-null but empty array still goes through OrderImport, writes no rows and
            // advances ImportDate.
            if (response.orders == null) {
                return "brak zamówień";
            } else {
                OrderImport(response.orders, ref ImportDate);
                // Runs only after OrderImport returns; if it throws, this line is skipped, yet
                // ImportDate may already hold a time set inside OrderImport's loop.
                ImportDate = requestEnd;

                // The serializer is built for the runtime array type, orderType[], and writes the
                // same orders that were just imported.
                XmlSerializer xml = new XmlSerializer(response.orders.GetType());
                using (var sw = new StringWriter()) {
                    xml.Serialize(sw, response.orders);
                    __result = sw.ToString();
                }
                return __result;
            }
        }
    }

    public static class Tools {
        /// <summary>
        /// Returns the lowercase hex SHA-1 of the local date as an eight-digit year-month-day
        /// string followed by hashedPassword, so the same password gives a different key on each
        /// calendar day. Each of the 20 hash bytes becomes two hex digits, for 40 characters in
        /// all.
        /// </summary>
        public static string GenerateKey(string hashedPassword) {
            var sha1 = System.Security.Cryptography.SHA1.Create();

            string bufer = String.Format("{0:yyyyMMdd}", System.DateTime.Now) + hashedPassword;

            var buf = System.Text.Encoding.UTF8.GetBytes(bufer);
            var hash = sha1.ComputeHash(buf);
            var result = string.Empty;
            foreach (var c in hash)
                result += String.Format("{0:x2}", c);

            return result;
        }
        /// <summary>
        /// Returns the 40-character lowercase hex SHA-1 of the UTF-8 bytes of password; GenerateKey
        /// takes this output as its input.
        /// </summary>
        public static string HashPassword(string password) {
            var sha1 = System.Security.Cryptography.SHA1.Create();

            var buf = System.Text.Encoding.UTF8.GetBytes(password);
            var hash = sha1.ComputeHash(buf);

            var result = string.Empty;
            foreach (var c in hash)
                result += String.Format("{0:x2}", c);

            return result;
        }
    }
}
