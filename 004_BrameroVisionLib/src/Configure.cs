using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;

using Bramero.Vision.Lib.Data;
using System.Collections;

namespace Bramero.Vision.Lib {

    /// <summary>
    /// Class containing Configuration data for the display of the Dynamic Form
    /// </summary>
    [Serializable()]
    public class Configure {

        [Serializable()]
        public class sQueryStringField {
            /// <summary>
            /// Nome del campo sulla query di apertura
            /// </summary>
            public string QFieldName;

            /// <summary>
            /// Nome del campo di destinazione
            /// </summary>
            public string OFieldName;

            /// <summary>
            /// Tipo di utilizzo deserved
            /// Const   la OFieldName dovrà essere inizializzara come costante
            /// Field   La OFieldName va inizziaizzata con il contenuto del campo con il nome corrispondente
            /// Runtime Viene utilizzata dai campi specifici in esecuzione (COM* Sono un esempio)
            /// </summary>
            public sQueryStringFieldType Type;

            /// <summary>
            /// Type deserved of the field's value
            /// </summary>
            public System.Type Datatype;


            /// <summary>
            /// Field's value
            /// </summary>
            private object pValue;
            /// <summary>
            /// Field's value
            /// </summary>
            public object Value {
                get { return pValue; }
                set { pValue = value; }
            }


            /// <summary>
            /// Costruttore
            /// </summary>
            /// <param name="vType">Type of the variable</param>
            public sQueryStringField(sQueryStringFieldType vType) {
                QFieldName = "";
                OFieldName = "";
                pValue = "";
                Type = vType;
                Datatype = typeof(object);
            }

            /// <summary>
            /// Costruttore
            /// </summary>
            /// <param name="vType">Datatype of the variable</param>
            public sQueryStringField(System.Type vType) {
                QFieldName = "";
                OFieldName = "";
                pValue = "";
                Type = sQueryStringFieldType.RunTime;
                Datatype = vType;
            }


            /// <summary>
            /// Constructor
            /// </summary>
            public sQueryStringField() { }
        }
        /// <summary>
        /// Type DESERVED of the field
        /// </summary>
        public enum sQueryStringFieldType {
            None = 0,

            /// <summary>
            /// Field filled during the opening of the form itself
            /// </summary>
            RunTime = 1,

            /// <summary>
            /// Constant value (used with the focus on filters)
            /// </summary>
            Const = 2,

            /// <summary>
            /// Defined as value of the field with the indicated field name
            /// </summary>
            Field = 3,

            /// <summary>
            /// Variable DESERVED im formato #@nomevariabiledinamica#@
            /// </summary>
            RuntimeDynamic = 4
        }

        #region Structures

        /// <summary>
        /// Structure deserved di ospitare i campi di configurazione per la Timeline
        /// (ARXTLine)
        /// </summary>
        [Serializable()]
        public struct sTLineFields {
            /// <summary>
            /// Deserved indicates the starting date of the timeline
            /// </summary>
            public dtVS_FormFields ItemDateFrom;
            /// <summary>
            /// Indispensabile indica la data di fine della timeline
            /// </summary>
            public dtVS_FormFields ItemDateTo;

            /// <summary>
            /// (Futuro) Usato per ricavare Data Inizio e Fine abbinata a una campo calcolato
            /// no utilizzato nel 2013
            /// </summary>
            public dtVS_FormFields TLineDateStart;

            /// <summary>
            /// (Futuro) Usato per ricavare Data Inizio e Fine abbinata a una campo calcolato
            /// no utilizzato nel 2013
            /// </summary>
            public dtVS_FormFields TLineDateEnd;

            /// <summary>
            /// Descrizione del box
            /// </summary>
            public dtVS_FormFields Description;
            /// <summary>
            /// Colore custom ma Unico dello sfondo del Box (html color)
            /// </summary>
            public dtVS_FormFields ItemBGColor;
            /// <summary>
            /// Html color indicating the starting color of the background % on the item, if a single color is used this must be avoided
            /// </summary>
            public dtVS_FormFields ItemBGColorStart;
            /// <summary>
            /// Html color indicating the finishing color of the background % on the item, if a single color is used this must be avoided
            /// </summary>
            public dtVS_FormFields ItemBGColorStop;
            /// <summary>
            /// Identificativo della risorsa cui agganciarsi
            /// </summary>
            public dtVS_FormFields ItemResourceID;
            /// <summary>
            /// Colore per la parte iniziale dalla data inizio fino a predurationms indicata
            /// </summary>
            public dtVS_FormFields ItemDurationBGColor;
            /// <summary>
            /// Scelta del campo da utilizzare per determinare se il box può essere cancellato o no
            /// </summary>
            public dtVS_FormFields ItemDeleteAllow;
            /// <summary>
            /// Scelta del campo da utilizzare per determinare se il box può essere spostato o no
            /// </summary>
            public dtVS_FormFields ItemMoveAllow;
            /// <summary>
            /// Scelta del campo da utilizzare per determinare se il box può essere allungato/stiracchiato o no
            /// </summary>
            public dtVS_FormFields ItemResizeAllow;
            /// <summary>
            /// Tooltip da visualizzare per il box in questione
            /// </summary>
            public dtVS_FormFields ItemTooltip;
            /// <summary>
            /// Testo dello stesso da visualizzare all'interno dello stesso
            /// </summary>
            public dtVS_FormFields ItemText;
            /// <summary>
            /// Capacità di apertura per l'editing o meno
            /// </summary>
            public dtVS_FormFields ItemEditAllow;

            /// <summary>
            /// Singolo stringone comprensivo di tutto, va utilizzato nella query assieme get() dei dtVS_FromFields
            /// 
            /// </summary>
            /// <returns>Stringona dei nomi dei campi selezionati per Timeline</returns>
            public string getFieldsStr() {
                string Ritorn = "";

                // Only the styling and permission fields are joined, in a fixed order and
                // separated by commas. The date, description, resource and future fields are never
                // included, and unset fields are skipped. For example, only text and tooltip set
                // gives "TOOLTIPFIELD,TEXTFIELD".
                if (this.ItemBGColor != null)
                    Ritorn += (Ritorn == "" ? "" : ",") + this.ItemBGColor.F_FieldName;
                if (this.ItemBGColorStart != null)
                    Ritorn += (Ritorn == "" ? "" : ",") + this.ItemBGColorStart.F_FieldName;
                if (this.ItemBGColorStop != null)
                    Ritorn += (Ritorn == "" ? "" : ",") + this.ItemBGColorStop.F_FieldName;
                if (this.ItemDurationBGColor != null)
                    Ritorn += (Ritorn == "" ? "" : ",") + this.ItemDurationBGColor.F_FieldName;
                if (this.ItemDeleteAllow != null)
                    Ritorn += (Ritorn == "" ? "" : ",") + this.ItemDeleteAllow.F_FieldName;
                if (this.ItemMoveAllow != null)
                    Ritorn += (Ritorn == "" ? "" : ",") + this.ItemMoveAllow.F_FieldName;
                if (this.ItemResizeAllow != null)
                    Ritorn += (Ritorn == "" ? "" : ",") + this.ItemResizeAllow.F_FieldName;
                if (this.ItemTooltip != null)
                    Ritorn += (Ritorn == "" ? "" : ",") + this.ItemTooltip.F_FieldName;
                if (this.ItemText != null)
                    Ritorn += (Ritorn == "" ? "" : ",") + this.ItemText.F_FieldName;
                if (this.ItemEditAllow != null)
                    Ritorn += (Ritorn == "" ? "" : ",") + this.ItemEditAllow.F_FieldName;
                return Ritorn;
            }
        }
        #endregion
        //-----------------------------------------------------------------------------------------------------

        #region DataVariables

        /// <summary>
        /// dtVS_Forms object containing general information for the configuration of the DForm
        /// </summary>
        public dtVS_Forms Form;

        /// <summary>
        /// Lingua da utilizzare per la creazione del Form (global anche per le sottolingue
        /// </summary>
        public string LangID {
            get { return pLangID; }
            set { pLangID = value; }
        }
        private string pLangID = "";

        /// <summary>
        /// Indica se il form è in debug (quindi verranno visualizzati dei campi aggiuntivi a runtime
        /// può risultare utile all'inizio per capire cosa si sta facendo.
        /// </summary>
        public bool InDebug {
            get {
                // restituisco true se il debug è stato chiesto o se il form è null perchè di questa info non so e preferisco vedere
                return (this.Form == null || this.Form.F_InDebug);
            } //get
        }


        /// <summary>
        /// Indicates if fields with read only field will be disabled
        /// </summary>
        public bool IsReadOnly { get { return pIsReadonly; } set { pIsReadonly = value; } }
        private bool pIsReadonly;
        #endregion
        //-----------------------------------------------------------------------------------------------------

        #region Zones

        /// <summary>
        /// List of zones that compose the Dynamic Form
        /// </summary>
        public List<dtSYS_Zones> Zones = new List<dtSYS_Zones>();

        #endregion
        //-----------------------------------------------------------------------------------------------------

        #region Fields

        /// <summary>
        /// Contiene tutte le configurazioni di tutti i campi configurati del form
        /// </summary>
        public List<dtVS_FormFields> Fields = new List<dtVS_FormFields>();

        /// <summary>
        /// The fields unassociated with the database for specific execution in C#
        /// questi NON vengono popolati con i valori !!!!!!!
        /// </summary>
        public List<dtVS_FormFields> Unbound = new List<dtVS_FormFields>();

        /// <summary>
        /// The ids of the main database ...
        /// </summary>
        public List<dtVS_FormFields> PK = new List<dtVS_FormFields>();

        /// <summary>
        /// The fields for the internal dynamic form
        /// </summary>
        public List<dtVS_FormFields> Controls = new List<dtVS_FormFields>();

        /// <summary>
        /// The buttons for the internal dynamic form
        /// </summary>
        public List<dtVS_FormFields> Buttons = new List<dtVS_FormFields>();

        /// <summary>
        /// The columns to show on the grid
        /// </summary>
        public List<dtVS_FormFields> GridColumns = new List<dtVS_FormFields>();

        /// <summary>
        /// The columns required for the timeline
        /// </summary>
        public List<dtVS_FormFields> TLineColumns = new List<dtVS_FormFields>();

        /// <summary>
        /// configurazioni utili per gestire la query di lettura
        /// </summary>
        public List<dtVS_FormFields> ToRead = new List<dtVS_FormFields>();

        /// <summary>
        /// configurazioni utili per gestire la query di Scrittura
        /// </summary>
        public List<dtVS_FormFields> ToWrite = new List<dtVS_FormFields>();

        /// <summary>
        /// configurazioni utili per gestire la query di Salvataggio
        /// </summary>
        public List<dtVS_FormFields> ToSave = new List<dtVS_FormFields>();

        /// <summary>
        /// configurazioni utili per gestire la query di caricamento
        /// </summary>
        public List<dtVS_FormFields> ToLoad = new List<dtVS_FormFields>();

        /// <summary>
        /// The buttons for the external dynamic form
        /// </summary>
        public List<dtVS_FormFields> Toolbar = new List<dtVS_FormFields>();

        /// <summary>
        /// The fields for exploration
        /// </summary>
        public List<dtVS_FormFields> Filters = new List<dtVS_FormFields>();

        /// <summary>
        /// The fields for the working Error control/validation
        /// </summary>
        public List<dtVS_FormFields> Errors = new List<dtVS_FormFields>();

        /// <summary>
        /// The Id fields of the source query passed (default to database primary key)
        /// QueryStringFieldID is filled when the form is called with "GridToForm" 
        /// it contains a String with all the keys divericated by char ";" wich mapping the 
        /// Key of the grid on a key of the form
        /// </summary>
        public List<sQueryStringField> QueryStringFields = new List<sQueryStringField>();

        /// <summary>
        /// The Id fields of the source query passed (works if toQuery execution method is utilized)
        /// </summary>
        public List<sQueryStringField> QueryStringGrids = new List<sQueryStringField>();

        /// <summary>
        /// Array di dati da dichiarare prima di nientre e da utilizzare eventualmente
        /// per le "never again" le istruzioni alle singole pagine, da aggiungere ecc...
        /// </summary>
        public List<sQueryStringField> RegisteredVariable = new List<sQueryStringField>();

        /// <summary>
        /// Elementi da utilizzare nei comandi di creazione della pagina es: HideFields
        /// che sono valori scelti a run time (selezioni concatemate o messaggi da inserire)
        /// </summary>
        public Hashtable QuickParam = new Hashtable();

        /// <summary>
        /// Extra variables managed on starting the QueryStringFields
        /// </summary>
        public List<sQueryStringField> QueryStringVariable = new List<sQueryStringField>();

        /// <summary>
        /// Indicates the Timeline fields to be utilized by the ARXTLine
        /// </summary>
        public sTLineFields TLineFields = new sTLineFields();

        /// <summary>
        /// Indica le Sezioni da utilizzare in originale non erano utilizzate più di un tanto
        /// </summary>
        public Hashtable Sections = new Hashtable();
        #endregion
        //-----------------------------------------------------------------------------------------------------



        /// <summary>
        /// Controlla se un certo campo passatogli può essere aggiornato
        /// nel caso sia di sistema (creazione) o calcolato ritorna false
        /// </summary>
        public bool AllowUpdate(dtVS_FormFields f) {
            // A field that matches the creation user or creation date is never updated, so
            // creation data stays as it was when the row was written. The null checks cover tables
            // that have no such columns.
            if (SYS_CreUser != null) {
                if (SYS_CreUser.F_FieldName == f.F_FieldName) {
                    return false;
                }
            }
            if (SYS_CreDate != null) {
                if (SYS_CreDate.F_FieldName == f.F_FieldName) {
                    return false;
                }
            }

            //Patch delle Computed
            if (f.F_IsComputed == true) {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Indica se un certo campo può essere inserito
        /// (esclusi i campi di sistema di modifica, i calcolati e i disabilitati)
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        public bool AllowInsert(dtVS_FormFields f) {
            // Update-audit fields are excluded from inserts, so an insert never sets the
            // modification user or date.
            if (SYS_UpdDate != null) {
                if (SYS_UpdDate.F_FieldName == f.F_FieldName) {
                    return false;
                }
            }
            if (SYS_UpdUser != null) {
                if (SYS_UpdUser.F_FieldName == f.F_FieldName) {
                    return false;
                }
            }

            //Patch delle Computed
            if (f.F_IsComputed == true) {
                return false;
            }

            //Pacth dei Campi Disabled che non devono essere utilizzati nell''insert
            if (f.F_b1 == true) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Indica se il campo passato è uno per inserimento di sistema
        /// </summary>
        /// <returns></returns>
        public bool SysInsertDate(string FieldName) {
            // Only true when the name exactly matches the creation-date field, including case. It
            // returns false when the form has no such field.
            if (SYS_CreDate != null) {
                if (SYS_CreDate.F_FieldName == FieldName) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Indica se il campo passato è uno per modifica di sistema
        /// </summary>
        /// <returns></returns>
        public bool SysUpdateDate(string FieldName) {
            // Only true when the name exactly matches the update-date field, including case. It
            // returns false when the form has no such field.
            if (SYS_UpdDate != null) {
                if (SYS_UpdDate.F_FieldName == FieldName) {
                    return true;
                }
            }
            return false;
        }





        /// <summary>
        /// Returns the first zone with the given ID, or null if there is none. The comparison is
        /// case-sensitive.
        /// </summary>
        public dtSYS_Zones getZone(string ZoneID) {
            dtSYS_Zones Rit = null;
            for (int i = 0; i < this.Zones.Count; i++) {
                if (this.Zones[i].F_ZoneID == ZoneID) {
                    Rit = this.Zones[i];
                    break;
                }
            }
            return Rit;
        }


        #region Special Fields
        /// <summary>
        /// Informazione su campo Conferma se presente. (Single fields con info su Conferma)
        /// </summary>
        public dtVS_FormFields SYS_Confirm;

        /// <summary>
        /// Campo di sistema dello stato della riga
        /// </summary>
        public dtVS_FormFields SYS_RStatus;

        /// <summary>
        /// Sistema per gestire la data di creazione di un campo utilizzato da una griglia
        /// </summary>
        public dtVS_FormFields SYS_CreDate;
        /// <summary>
        /// Sistema per gestire l'utente creazione di un campo utilizzato da una griglia
        /// </summary>
        public dtVS_FormFields SYS_CreUser;

        /// <summary>
        /// sistema per gestire la data di aggiornamntp di un campo utilizzato da una griglia
        /// </summary>
        public dtVS_FormFields SYS_UpdDate;
        /// <summary>
        /// Indica il campo SISTEMA relativo all'utente di aggiornamento/modifica per l'ultima data
        /// sulle griglie
        /// </summary>
        public dtVS_FormFields SYS_UpdUser;
        /// <summary>
        /// Indica il campo del database CHE CI DICE SE LA RIGA E' CANCELLATa (cosa prevista solo dal FWApp per gli ambienti come ridotti)
        /// <remarks>Ricordare che la determinazione della delatazione è del tipo >0 o !=""</remarks>
        /// </summary>
        public dtVS_FormFields SYS_DELETED;

        /// <summary>
        /// Campo Timestamp identificante in riga
        /// </summary>
        public dtVS_FormFields SYS_TStamp;

        #endregion
        //-----------------------------------------------------------------------------------------------------

        /// <summary>
        /// Funzione PRIVATA di calcolo dati Row/Col in zona
        /// </summary>
        private void CalculateOneRowCol(dtVS_FormFields f) {

        }

        /// <summary>
        /// Funzione di calcolo dati Row/Col in zona
        /// </summary>
        public void CalculateRowCol() {

            // This maps each zone ID to its running counts of rows, columns and fields, which are
            // then written back onto the zones.
            Hashtable h = new Hashtable();

            //Cicliamo le zone esistenti e creiamo le strutture dati corrispondenti
            foreach (dtSYS_Zones z in Zones) {
                zonTMP t = new zonTMP();

                t.Rows = 1;
                t.Controls = 0;
                t.Cols = 1;

                // Hashtable.Add throws if two zones share an ID, so zone IDs must be unique for
                // this method to work.
                h.Add(z.F_ZoneID, t);
            }

            //Ciclamo i campi e riempiamo le zone mancanti
            foreach (dtVS_FormFields f in Fields) {
                int Colonna = 0;

                // The rightmost occupied column is the start column plus the extra spanned
                // columns. For example, column 2 with colspan 3 reaches column 4, while a colspan
                // of 0 or 1 adds nothing.
                Colonna = f.F_NoColumn + (f.F_NoColspan > 1 ? f.F_NoColspan - 1 : 0);

                // Fields with no panel group are counted in zone "C". A field whose group has no
                // zone is ignored, because the lookup returns null.
                object o = h[(string.IsNullOrEmpty(f.F_PanelGroup) ? "C" : f.F_PanelGroup)];
                if (o != null) {
                    zonTMP t = (zonTMP)o;

                    t.Controls++;

                    if (Colonna > t.Cols) {
                        t.Cols = Colonna;
                    }

                    if (f.F_NoRow > t.Rows) {
                        t.Rows = f.F_NoRow;
                    }

                    // zonTMP is a struct, so the updated copy has to be stored back into the
                    // table, or the changes would be lost.
                    h[(string.IsNullOrEmpty(f.F_PanelGroup) ? "C" : f.F_PanelGroup)] = t;
                }

            }

            foreach (dtSYS_Zones z in Zones) {
                // Every zone was given an entry in the first loop, so the cast never meets null.
                // Each zone's minimum is 1 row and 1 column, even when it has no fields.
                z.F_FieldsCount = ((zonTMP)h[z.F_ZoneID]).Controls;
                z.F_MaxRow = ((zonTMP)h[z.F_ZoneID]).Rows;
                z.F_MaxColumn = ((zonTMP)h[z.F_ZoneID]).Cols;
            }

        }

        /// <summary>
        /// Support per il calcolo dei dati di Zona
        /// </summary>
        private struct zonTMP {
            public int Rows;
            public int Cols;
            public int Controls;
        }

        /// <summary>
        /// Costruttore vuoto
        /// </summary>
        public Configure() {
            // The field initialisers already create these tables, so these lines only replace them
            // with new empty ones.
            this.QuickParam = new Hashtable();
            this.Sections = new Hashtable();
        }

        /// <summary>
        /// Costruttore carica i Form per il caricamento del form nell'ambiente
        /// </summary>
        public Configure(string _FormID, string _UserID) {

            string StrRSTATUS = "";
            string StrCreDate = "";
            string StrCreUser = "";
            string StrUpdDate = "";
            string StrUpdUser = "";
            string StrTStamp = "";
            string StrDELETED = "";
            string StrPrefix = "";

            // If no form is returned, everything else is skipped. The object keeps its empty lists
            // and a null Form, and InDebug then reports true.
            this.Form = dtVS_Forms.DB_GetByIDToUse(_FormID, _UserID);

            if (this.Form != null) {

                // The prefix is upper-cased and joined with "_" to build the system field names
                // below. With no prefix, the names are plain, such as "RSTATUS".
                if (this.Form.F_TablePrefix != null && this.Form.F_TablePrefix != "") {
                    StrPrefix = this.Form.F_TablePrefix.ToUpper() + "_";
                } //if

                //LANG_ID
                this.LangID = this.Form.F_LangID;

                StrRSTATUS = StrPrefix + "RSTATUS";
                StrCreDate = StrPrefix + "CREDATE";
                StrCreUser = StrPrefix + "CREUSER";
                StrUpdDate = StrPrefix + "UPDDATE";
                StrUpdUser = StrPrefix + "UPDUSER";
                StrTStamp = StrPrefix + "TSTAMP";
                StrDELETED = StrPrefix + "DELETED";


                this.Fields = new List<dtVS_FormFields>(dtVS_FormFields.DB_GetByFormIDToUse(_FormID, _UserID));
                /// qui abbiamo gestito la parte relativo alle sezioni o Zone che dir si voglia

                if (string.IsNullOrEmpty(this.Form.F_FormVersion)) {
                    //Inizializziamo i valori di default della sezione A, da poi overritare se specificati
                    this.Sections.Add("0", "");
                    dtSYS_Zones z = new dtSYS_Zones();
                    z.F_ZoneID = "0"; z.F_Type = "OLDZONE";
                    this.Zones.Add(z);

                    this.Sections.Add("02", "");
                    z = new dtSYS_Zones();
                    z.F_ZoneID = "02"; z.F_Type = "OLDZONE";
                    this.Zones.Add(z);

                    this.Sections.Add("A", "");
                    z = new dtSYS_Zones();
                    z.F_ZoneID = "A"; z.F_Type = "OLDZONE";
                    this.Zones.Add(z);

                    this.Sections.Add("A1", "");
                    z = new dtSYS_Zones();
                    z.F_ZoneID = "A1"; z.F_Type = "OLDZONE";
                    this.Zones.Add(z);

                    this.Sections.Add("F", "");
                    z = new dtSYS_Zones();
                    z.F_ZoneID = "F"; z.F_Type = "OLDZONE";
                    this.Zones.Add(z);

                    this.Sections.Add("A2", "");
                    z = new dtSYS_Zones();
                    z.F_ZoneID = "A2"; z.F_Type = "OLDZONE";
                    this.Zones.Add(z);

                    this.Sections.Add("A3", "");
                    z = new dtSYS_Zones();
                    z.F_ZoneID = "A3"; z.F_Type = "OLDZONE";
                    this.Zones.Add(z);

                    this.Sections.Add("B", "");
                    z = new dtSYS_Zones();
                    z.F_ZoneID = "B"; z.F_Type = "OLDZONE";
                    this.Zones.Add(z);

                    this.Sections.Add("C", "");
                    z = new dtSYS_Zones();
                    z.F_ZoneID = "C"; z.F_Type = "OLDZONE";
                    this.Zones.Add(z);

                    this.Sections.Add("C2", "");
                    z = new dtSYS_Zones();
                    z.F_ZoneID = "C2"; z.F_Type = "OLDZONE";
                    this.Zones.Add(z);

                    this.Sections.Add("D", "");
                    z = new dtSYS_Zones();
                    z.F_ZoneID = "D"; z.F_Type = "OLDZONE";
                    this.Zones.Add(z);

                    this.Sections.Add("D2", "");
                    z = new dtSYS_Zones();
                    z.F_ZoneID = "D2"; z.F_Type = "OLDZONE";
                    this.Zones.Add(z);

                    this.Sections.Add("E", "");
                    z = new dtSYS_Zones();
                    z.F_ZoneID = "E"; z.F_Type = "OLDZONE";
                    this.Zones.Add(z);

                    this.Sections.Add("E2", "");
                    z = new dtSYS_Zones();
                    z.F_ZoneID = "E2"; z.F_Type = "OLDZONE";
                    this.Zones.Add(z);

                    // Zone Z is the only section whose title comes from the form; every other
                    // section starts empty.
                    this.Sections.Add("Z", this.Form.F_ZTitle);
                    z = new dtSYS_Zones();
                    z.F_ZoneID = "Z"; z.F_Type = "OLDZONE";
                    this.Zones.Add(z);

                    //Gestione nome personalizzato delle sezioni
                    if (this.Form.F_SectionName != null) {
                        string[] a = this.Form.F_SectionName.Split(';');
                        foreach (string b in a) {
                            string[] x = b.Split('=');
                            if (x.Length > 1) {
                                this.Sections[x[0]] = x[1];
                            } //if
                        }
                    }

                } else {
                    /// e qui abbiamo caricato le informazioni dal Campo relativoa ZZS
                    /// 
                    this.Zones = new List<dtSYS_Zones>(dtSYS_Zones.DB_GetByFormIDToUse(_FormID, _UserID));

                } //if Old/new school

                //Leggiamo le righe e le zone del form
                this.CalculateRowCol();

                //Inizio l'associazione dei campi
                foreach (dtVS_FormFields f in this.Fields) {

                    //Correzione dato su spostamento INFOIMAGE a inizio dato
                    if (f.F_ControlType_ == dtVS_FormFields.eControlType.HTX) {
                        // HTX controls are always made visible, whatever their configured
                        // visibility.
                        f.F_Visible = true;
                    } //if

                    //Patch di sistema per campi non impostati correttamente
                    if (f.F_NoColumn == 0) {
                        f.F_NoColumn = 1;
                    } //if

                    if (f.F_NoRow == 0) {
                        f.F_NoRow = 1;
                    } //if

                    CalculateOneRowCol(f);

                    // System fields are matched by upper-cased name against the prefix plus a
                    // fixed suffix, so the case of the database name does not matter. For example,
                    // prefix "ord" and field "Ord_CreDate" both become "ORD_CREDATE".
                    if (StrRSTATUS == f.F_FieldName.ToUpper()) {
                        this.SYS_RStatus = f;
                    }
                    if (StrCreDate == f.F_FieldName.ToUpper()) {
                        this.SYS_CreDate = f;
                    }
                    if (StrCreUser == f.F_FieldName.ToUpper()) {
                        this.SYS_CreUser = f;
                    }
                    if (StrUpdDate == f.F_FieldName.ToUpper()) {
                        this.SYS_UpdDate = f;
                    }
                    if (StrUpdUser == f.F_FieldName.ToUpper()) {
                        this.SYS_UpdUser = f;
                    }
                    if (StrTStamp == f.F_FieldName.ToUpper()) {
                        this.SYS_TStamp = f;
                        // The timestamp is marked computed so that AllowUpdate and AllowInsert
                        // both exclude it from writes. Setting its grid index to 0 keeps it out of
                        // GridColumns, because that index is checked further down in this same
                        // loop iteration.
                        this.SYS_TStamp.F_IsComputed = true;
                        this.SYS_TStamp.F_GridColIndex = 0;
                    }
                    if (StrDELETED == f.F_FieldName.ToUpper()) {
                        this.SYS_DELETED = f;
                        // As with the timestamp, the deleted flag is forced to computed and
                        // removed from the grid before the GridColumns test below runs. It is
                        // therefore never written through the form or shown as a grid column.
                        this.SYS_DELETED.F_IsComputed = true;
                        this.SYS_DELETED.F_GridColIndex = 0;
                    }

                    #region TimeLine Fields
                    // Timeline roles are assigned only when a field has a TL type or a grid index.
                    // A field with index > 0 but type NONE matches no case and is skipped. If two
                    // fields share a role, the later one in Fields replaces the earlier, since
                    // each role holds a single field.
                    if (f.F_TLType_ != Bramero.Base.Controls.Support.ARxTLColumn.eTLineFieldType.NONE || f.F_GridColIndex > 0) {
                        switch (f.F_TLType_) {
                            case Bramero.Base.Controls.Support.ARxTLColumn.eTLineFieldType.ITEM_DATEFROM:
                                this.TLineFields.ItemDateFrom = f;
                                break;
                            case Bramero.Base.Controls.Support.ARxTLColumn.eTLineFieldType.ITEM_DATETO:
                                this.TLineFields.ItemDateTo = f;
                                break;
                            case Bramero.Base.Controls.Support.ARxTLColumn.eTLineFieldType.ITEM_DESCRIPTION:
                                this.TLineFields.Description = f;
                                break;
                            case Bramero.Base.Controls.Support.ARxTLColumn.eTLineFieldType.COLUMN_EXTERNAL:
                                this.TLineColumns.Add(f);
                                break;
                            case Bramero.Base.Controls.Support.ARxTLColumn.eTLineFieldType.COLUMN_INTERNAL:
                                this.TLineColumns.Add(f);
                                break;
                            case Bramero.Base.Controls.Support.ARxTLColumn.eTLineFieldType.ITEM_BACKCOLOR:
                                this.TLineFields.ItemBGColor = f;
                                break;
                            case Bramero.Base.Controls.Support.ARxTLColumn.eTLineFieldType.ITEM_BACKCOLORSTART:
                                this.TLineFields.ItemBGColorStart = f;
                                break;
                            case Bramero.Base.Controls.Support.ARxTLColumn.eTLineFieldType.ITEM_BACKCOLORSTOP:
                                this.TLineFields.ItemBGColorStop = f;
                                break;
                            case Bramero.Base.Controls.Support.ARxTLColumn.eTLineFieldType.ITEM_RESOURCEID:
                                this.TLineFields.ItemResourceID = f;
                                break;
                            case Bramero.Base.Controls.Support.ARxTLColumn.eTLineFieldType.ITEM_ALLOWDELETE:
                                this.TLineFields.ItemDeleteAllow = f;
                                break;
                            case Bramero.Base.Controls.Support.ARxTLColumn.eTLineFieldType.ITEM_ALLOWMOVE:
                                this.TLineFields.ItemMoveAllow = f;
                                break;
                            case Bramero.Base.Controls.Support.ARxTLColumn.eTLineFieldType.ITEM_ALLOWRESIZE:
                                this.TLineFields.ItemResizeAllow = f;
                                break;
                            case Bramero.Base.Controls.Support.ARxTLColumn.eTLineFieldType.ITEM_DURATION_BACKCOLOR:
                                this.TLineFields.ItemDurationBGColor = f;
                                break;
                            case Bramero.Base.Controls.Support.ARxTLColumn.eTLineFieldType.ITEM_TOOLTIP:
                                this.TLineFields.ItemTooltip = f;
                                break;
                            case Bramero.Base.Controls.Support.ARxTLColumn.eTLineFieldType.ITEM_TEXT:
                                this.TLineFields.ItemText = f;
                                break;
                            case Bramero.Base.Controls.Support.ARxTLColumn.eTLineFieldType.ITEM_ALLOWEDIT:
                                this.TLineFields.ItemEditAllow = f;
                                break;
                        }
                    }
                    #endregion TimeLine Fields

                    //Campi Key
                    if (f.F_IsPK == true) {
                        this.PK.Add(f);
                    }

					//Con è un pulsante aggiungiamo i campi ai controlli
                    if (f.IsButton) {
                        this.Buttons.Add(f);

                        if (f.F_EditOnGrid) {
                            this.SYS_Confirm = f;
                        } //if
                    
                    } else {
                        this.Controls.Add(f);

                        // A filter field with a grid index still does not become a grid column.
                        // Any non-zero index counts, including negative values.
                        if (f.F_GridColIndex != 0 && !f.IsFilterField)
                            this.GridColumns.Add(f);

                        if (f.IsUnboundField) {
                            this.Unbound.Add(f);
                        } //if

                    } //if

                    if (f.F_IsFilter)
                        this.Filters.Add(f);


                    //Tool Bar Fields (solo Zona 0)
                    if (f.F_PanelGroup == "0") {
                        this.Toolbar.Add(f);
                    } //if

                    // Fields flagged F_ExFromWhere go only to Errors and never to the read, load,
                    // write or save lists. Any control type not listed in the switch is likewise
                    // left out of all four lists.
                    if (f.F_ExFromWhere) {
                        this.Errors.Add(f);
                    } else {

                        #region Verifica l'Associazione del campo all'istruzione
                        // Display-only and button-like types go to ToRead and ToLoad only.
                        // Editable types also go to ToWrite and ToSave. To add a new control type,
                        // give it a case here or it will never be read or saved.
                        switch (f.F_ControlType_) {
                            case dtVS_FormFields.eControlType.BTC:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.BTF:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.BTL:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.BTH:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.BTN:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.BTR:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.BTM:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.BFF:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.BFL:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.IMC:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.IMF:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.IML:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.IMH:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.IMN:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.IMR:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.IMM:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.IFF:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.IFL:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.BTI:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.BFI:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.IMI:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.IFI:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.CHK:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.DDL:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.DDD:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.DDC:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.CHL:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.DTJ:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.DTX:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.LBL:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.LBC:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.LBT:
                                this.ToRead.Add(f);
                                this.ToLoad.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.MTX:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.NTX:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.PUP:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.PU2:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.TME:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.TXT:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.WRD:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.FIB:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.FI2:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.FI3:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.FIC:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.HTX:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.HTM:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.D2L:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            case dtVS_FormFields.eControlType.D2D:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;

                            case dtVS_FormFields.eControlType.COR:
                                this.ToRead.Add(f);
                                this.ToWrite.Add(f);
                                this.ToLoad.Add(f);
                                this.ToSave.Add(f);
                                break;
                            default:
                                break;
                        }
                        #endregion
                    } //if

                    #region QueryStringFields
                    // Each key field is registered as a runtime variable named GRID_<field>, so
                    // the field name must not be null here: the concatenation gives "GRID_" alone,
                    // and QFieldName falls back to "".
                    if (f.F_IsPK) {
                        sQueryStringField s = new sQueryStringField();
                        s.Type = sQueryStringFieldType.RunTime;
                        s.OFieldName = "GRID_" + f.F_FieldName;
                        s.QFieldName = f.F_FieldName != null ? f.F_FieldName : "";
                        this.RegisteredVariable.Add(s);
                    } //if
                    #endregion
                } //foreach

                // The grid columns are sorted by their configured index only after the loop has
                // finished. OrderBy is a stable sort, so columns with equal indexes keep the order
                // in which the fields were loaded.
                this.GridColumns = this.GridColumns.OrderBy(o => o.F_GridColIndex).ToList();

                //Se il campo è READONLY ma non ho il supporto per attivare gli ambienti in RO creiamo dinamicamente un valore di dark
                if (this.Form.F_ReadOnly && this.SYS_RStatus == null) {
                    this.SYS_RStatus = new dtVS_FormFields();
                    this.SYS_RStatus.Value = 999;
                }

                #region Assegnazione QueryStringFields
                string[] lFields;
                sQueryStringField l_sQueryStringField;

                if (this.Form.F_QueryStringFieldID != null) {
                    // Entries are separated by ";" and each maps a form field to a query field as
                    // OFIELD=QFIELD. For example "ID=GRIDID;DT=DATE" gives two mappings, and empty
                    // entries from a trailing ";" are skipped.
                    lFields = this.Form.F_QueryStringFieldID.Split(';');
                    foreach (string l in lFields) {
                        if (l != "") {
                            l_sQueryStringField = new sQueryStringField();
                            l_sQueryStringField.OFieldName = l.Split('=')[0];
                            if (l != "") {
                                // The inner test repeats the outer one, so it gives no protection.
                                // An entry without "=" throws here, and any text after a second
                                // "=" is dropped: "A=B=C" maps A to B.
                                l_sQueryStringField.QFieldName = l.Split('=')[1];
                            }
                            this.QueryStringFields.Add(l_sQueryStringField);
                        } //if
                    } //foreach
                } //if

                if (this.Form.F_QSVariable != null && this.Form.F_QSVariable.Length > 0) {
                    lFields = this.Form.F_QSVariable.Split(';');
                    foreach (string l in lFields) {
                        if (l != "") {
                            l_sQueryStringField = new sQueryStringField();
                            l_sQueryStringField.OFieldName = l.Split('=')[0];
                            // Both names take the part before "=", so anything after "=" in a
                            // query-string variable entry is ignored. "X=Y" registers X as both
                            // OFieldName and QFieldName.
                            l_sQueryStringField.QFieldName = l.Split('=')[0];
                            this.QueryStringVariable.Add(l_sQueryStringField);
                        } //if
                    } //foreach
                } //if

                if (this.Form.F_QueryStringGridFieldID != null && this.Form.F_QueryStringGridFieldID.Length > 0) {
                    lFields = this.Form.F_QueryStringGridFieldID.Split(';');
                    foreach (string l in lFields) {
                        if (l != "") {
                            l_sQueryStringField = new sQueryStringField();
                            l_sQueryStringField.OFieldName = l.Split('=')[0];
                            if (l != "") {
                                // This works the same way as the QueryStringFieldID parsing above:
                                // an entry without "=" throws, and only the text between the first
                                // and second "=" is kept.
                                l_sQueryStringField.QFieldName = l.Split('=')[1];
                            }
                            this.QueryStringGrids.Add(l_sQueryStringField);
                        } //if
                    } //foreach
                }

                if (this.Form.F_RegisterVariable != null && this.Form.F_RegisterVariable.Length > 0) {

                    lFields = this.Form.F_RegisterVariable.Split(';');
                    foreach (string l in lFields) {

                        if (l != "") {
                            l_sQueryStringField = new sQueryStringField();
                            l_sQueryStringField.OFieldName = l.Split('=')[0];
                            if (l != "") {
                                // A registered entry with no "=" has only one part, so index [1]
                                // throws IndexOutOfRangeException and stops the whole constructor.
                                // Every entry must be written as NAME=VALUE, even when the value
                                // is empty.
                                string t = l.Split('=')[1];
                                //Qui va fatto l'aggancio con il singolo campo/variabile/completespecial
                                //non so se come istanziarelo nella sua costruzione o nel ciclo
                                if (t.Length == 0) {
                                    l_sQueryStringField.QFieldName = "";
                                    l_sQueryStringField.Type = sQueryStringFieldType.Const;
                                } else {
                                    // Only the first character picks the kind: "#" keeps the whole
                                    // text as a runtime name, "@" drops the prefix and reads a
                                    // data field, anything else is taken as a constant. For
                                    // example "@CODE" gives QFieldName "CODE" with type Field,
                                    // while "ABC" gives QFieldName "ABC" with type Const.
                                    switch (t.Substring(0, 1)) {
                                        /// #
                                        /// RUNTIME (g/gh/gm/gf/gs )
                                        case "#":
                                            l_sQueryStringField.QFieldName = t;
                                            break;

                                        /// @
                                        /// CAMPO DEI DATI
                                        case "@":
                                            l_sQueryStringField.QFieldName = t.Substring(1);
                                            l_sQueryStringField.Type = sQueryStringFieldType.Field;
                                            break;

                                        default:
                                            /// su nessuno dei casi previsti by default la consideriamo valorizzata
                                            l_sQueryStringField.QFieldName = t;
                                            l_sQueryStringField.Type = sQueryStringFieldType.Const;
                                            break;

                                    } //Switch
                                } //if

                                //Enorme patch default
                                if (l_sQueryStringField.QFieldName.Length > 1 && l_sQueryStringField.QFieldName.Substring(0, 2) == "#@") {
                                    l_sQueryStringField.Type = sQueryStringFieldType.RuntimeDynamic;
                                }
                            } //if
                            this.RegisteredVariable.Add(l_sQueryStringField);
                        } //if
                    } //foreach
                } //if
                #endregion

                #region DForm Tree
                // The != "" test does not exclude null, so a null tree ID still registers a
                // variable named "TREE_", and the line below then maps it to "".
                if (this.Form.F_ShowTree && this.Form.F_FieldTreeID != "") {
                    l_sQueryStringField = new sQueryStringField();
                    l_sQueryStringField.Type = sQueryStringFieldType.RunTime;
                    l_sQueryStringField.OFieldName = "TREE_" + this.Form.F_FieldTreeID;
                    l_sQueryStringField.QFieldName = this.Form.F_FieldTreeID != null ? this.Form.F_FieldTreeID : "";
                    this.RegisteredVariable.Add(l_sQueryStringField);

                } //if
                #endregion

            } /* if this.Form = nothing ? */
        } /* Configure */

    } /* Configure */

} /* namespace */
