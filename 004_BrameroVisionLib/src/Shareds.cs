/*
 * Turns stored command text into a tree of sCommand nodes, and holds helpers for SQL parameters
 * and for tracing queries. ParseCommands picks one of two formats. Text that opens with the script
 * header goes through Parse2, which walks the lines with a shared cursor, recurses into IF, WHILE,
 * DO and CMDMULTI blocks, and hangs each node under its parent through AddCommand. Any other text
 * is cut into a flat list of commands. DbTypeParser reads a SQL type string once in its
 * constructor and later copies type, size, precision and scale onto a SqlParameter. myTracer
 * renders each traced query as a script-like report of DECLARE and SET lines plus the query, and
 * keeps a capped list of TracerItem entries.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI.WebControls;
using System.Web;
using Bramero.Vision.Lib.Data;
using System.Collections;
using System.Collections.Generic;
using System.Text;
namespace Bramero.Vision.Lib
{
    [Serializable]
    public static class Shareds
    {
        /// <summary>
        /// Returns an empty array for null or empty text. With the script header, the result holds
        /// exactly one MAIN node whose Commands carry the parsed tree. Otherwise it holds one node
        /// per separated entry, in input order.
        /// </summary>
        public static Data.dtVS_FormFields.sCommand[] ParseCommands(string CommandsStr)
        {
            if (!string.IsNullOrEmpty(CommandsStr))
            {
                CommandsStr = CommandsStr.Replace("\r\n", "\n"); // Niezbyt fajne obejście, ale ujednolica sklejanie na podstawie ; zamiast \n jako znak sterujący
            }
            List<Data.dtVS_FormFields.sCommand> Result = new List<Data.dtVS_FormFields.sCommand>();
            // Built up front, but only returned in the header branch; the flat branch never reads
            // it.
            Data.dtVS_FormFields.sCommand mainCommand = new Data.dtVS_FormFields.sCommand();
            if (!string.IsNullOrEmpty(CommandsStr))
            {
                string[] CommandStrings;
                if (CommandsStr.StartsWith(AppConstans.VISIONSCRIPT_ID, StringComparison.Ordinal))
                {
                    // The +1 skips the character after the header. A string shorter than the
                    // header falls back to the flat format.
                    CommandsStr = CommandsStr.Substring(AppConstans.VISIONSCRIPT_ID.Length+1);
                    // The script is handed to Parse2 as lines, with ccount as the shared cursor.
                    // Parse2 fills mainCommand.Commands and stops at the end of input, or at a
                    // closing brace met at this top level, which leaves any later lines unparsed.
                    CommandStrings = CommandsStr.Split(new string[] { "\n" }, StringSplitOptions.None);

                    int ccount = 0;
                    mainCommand.Command = Data.dtVS_FormFields.eCommandType.MAIN;
                    Parse2(ref mainCommand, CommandStrings, ref ccount);
                    Result = new List<Data.dtVS_FormFields.sCommand>();
                    Result.Add(mainCommand);
                }
                else
                {
                    // DEPRECATED >>>>>
                    if (CommandsStr.IndexOf(AppConstans.COMMANDSEPARATORSTR, 0) > -1)
                    {
                        // The separator is chosen in order: the first separator string found in
                        // the text wins, and a plain ';' is the fallback.
                        CommandStrings = CommandsStr.Split(AppConstans.COMMANDSEPARATOR, StringSplitOptions.None);
                    }
                    else if (CommandsStr.IndexOf(AppConstans.COMMANDSEPARATORSTR2, 0) > -1)
                    {
                        CommandStrings = CommandsStr.Split(AppConstans.COMMANDSEPARATOR2, StringSplitOptions.None);
                    }
                    else
                    {
                        CommandStrings = CommandsStr.Split(new char[] { ';' });
                    }
                    // When the split left a single entry, that entry loses its last character, so
                    // "ABC" becomes "AB".
                    if (CommandStrings.Length == 1 && CommandStrings[0].Length > 0)
                    {
                        CommandStrings[0] = CommandStrings[0].Substring(0, CommandStrings[0].Length - 1);
                    }
                    // <<<<< DEPRECATED 
                    for (int i = 0; i < CommandStrings.Length; i++)
                    {
                        // Only the first space separates the command name from its parameter. An
                        // entry that starts with a space yields an empty name and is skipped.
                        string[] CommandAndParam = CommandStrings[i].Split(new char[] { ' ' });
                        if (CommandAndParam[0] != "" && CommandAndParam[0] != "\n" && CommandAndParam[0] != "\r\n")
                        {
                            Data.dtVS_FormFields.sCommand command = new Data.dtVS_FormFields.sCommand();
                            // Enum.Parse is case-sensitive here and throws ArgumentException for a
                            // name that is not an eCommandType member, which ends the whole parse.
                            command.Command = (Data.dtVS_FormFields.eCommandType)Enum.Parse(typeof(Data.dtVS_FormFields.eCommandType), CommandAndParam[0]);
                            if (CommandAndParam.Length > 1)
                            {
                                // The parameter keeps every character after the first space, so "X
                                // a b" gives param "a b". With no space, param is left unset.
                                command.param = CommandStrings[i].Substring(CommandStrings[i].IndexOf(' ') + 1);
                            }

                            Result.Add(command);
                        }
                    }
                }
            }
            return Result.ToArray();
        }
        /// <summary>
        /// Reads lines from index count onward into command.Commands until the input ends or a "}"
        /// line closes the block. Because count is passed by ref, a nested call leaves the caller's
        /// cursor just past the body it consumed. A line ending in ';' completes a statement. A
        /// line opening with IF, WHILE, DO or CMDMULTI creates a child whose body is read by
        /// recursion. Any other non-empty line is buffered as the start of a multi-line statement.
        /// </summary>
        public static void Parse2(ref Data.dtVS_FormFields.sCommand command, string[] CommandString, ref int count)
        {
            bool add_command = true;
            bool smart_add = true;
            // tmp_command_str buffers unterminated lines, each followed by "\n". if_wait marks
            // that the pending child opens a block and needs its body parsed.
            string tmp_command_str = "";
            string tmp_command = "";
            bool if_wait = false;
            while (CommandString.Length > count)
            {
                string command_line = CommandString[count].Trim();
                // An opening brace is consumed and the next line is read in its place, so a block
                // may begin on the line after its keyword. The body is read the same way whether
                // or not the brace is present.
                if (command_line == "{")
                {
                    count++;
                    command_line = CommandString[count].Trim();
                }
                // A closing brace ends this level, and count moves past it so the caller continues
                // with the next line. Any text still buffered at this level is discarded.
                if (command_line == "}")
                {
                    count++;
                    return;
                }
                smart_add = true;

                if (command_line != "")
                {
                    // The ';' test comes first, so a line like "IF x;" is a plain statement, not a
                    // block opener.
                    if (command_line.Substring(command_line.Length - 1, 1) == ";")
                    {
                        tmp_command = command_line.Substring(0, command_line.Length - 1);
                        smart_add = false;
                        add_command = true;
                    }
                    else if (command_line.Length > 2 && command_line.Substring(0, 3) == "IF ")
                    {
                        tmp_command = command_line;
                        if_wait = true;
                        add_command = true;
                    }
                    else if (command_line.Length > 5 && command_line.Substring(0, 6) == "WHILE ")
                    {
                        tmp_command = command_line;
                        if_wait = true;
                        add_command = true;
                    }
                    else if (command_line.Length > 2 && command_line.Substring(0, 3) == "DO ") 
                    {
                        // DO and CMDMULTI keep only the keyword; the rest of their line is
                        // dropped, and the child gets no param.
                        tmp_command = "DO";
                        if_wait = true;
                        add_command = true;
                    }
                    else if (command_line.Length > 7 && command_line.Substring(0, 8) == "CMDMULTI") 
                    {
                        tmp_command = "CMDMULTI";
                        if_wait = true;
                        add_command = true;
                    }
                    else
                    {
                        // The line is neither terminated nor a block keyword, so it is buffered
                        // below and nothing is emitted yet.
                        add_command = false;
                    }

                    // Block openers are not buffered, because tmp_command already holds their full
                    // line.
                    if (smart_add && !if_wait)
                    {
                        tmp_command_str += command_line + "\n"; // inaczej nie dodaje znaku nowego wiersza
                    }
                    // The cursor moves past the current line before any recursion, so a nested
                    // call starts at the block body, or at its brace.
                    count++;

                    // Emits a node for a ';' line (smart_add false) or for a block opener.
                    // Buffered lines are prepended: "X a" followed by "b;" joins to "X a\nb",
                    // which gives name "X" and param "a\nb".
                    if (add_command && (!smart_add || if_wait))
                    {
                        string[] CommandAndParam = (tmp_command_str + tmp_command).Split(new char[] { ' ' });
                        // A line holding only ';' produces empty text and is ignored. The buffer
                        // and the block flag then carry over to the next line.
                        if (CommandAndParam[0] != "")
                        {
                            Data.dtVS_FormFields.sCommand Child = new Data.dtVS_FormFields.sCommand();
                            Child.Command = (Data.dtVS_FormFields.eCommandType)Enum.Parse(typeof(Data.dtVS_FormFields.eCommandType), CommandAndParam[0]);
                            if (CommandAndParam.Length > 1)
                            {
                                Child.param = (tmp_command_str + tmp_command).Substring((tmp_command_str + tmp_command).IndexOf(' ') + 1);
                            }
                            if (if_wait)
                            {
                                // The child's body is parsed before AddCommand, so the node is
                                // stored complete, and count then points past its closing brace.
                                Parse2(ref Child, CommandString, ref count);
                            }
                            AddCommand(ref command, Child);

                            if_wait = false;
                            tmp_command_str = "";
                        }
                    }
                }
                else
                {
                    // Blank lines only advance the cursor.
                    count++;
                }
            }
        }

        /// <summary>
        /// Same cursor and brace rules as Parse2, but with no buffering and no WHILE. A non-empty
        /// line that neither ends in ';' nor opens IF, DO or CMDMULTI is skipped. Each ';' line
        /// becomes one node on its own, with the text after its first space as param.
        /// </summary>
        public static void Parse(ref Data.dtVS_FormFields.sCommand command, string[] CommandString, ref int count)
        {
            bool add_command = true;
            string tmp_command = "";
            bool if_wait = false;
            while (CommandString.Length > count)
            {
                string command_line = CommandString[count].Trim();
                if (command_line == "{")
                {
                    count++;
                    command_line = CommandString[count].Trim();
                }
                if (command_line == "}")
                {
                    count++;
                    return;
                }
                if (command_line != "")
                {
                    if (command_line.Substring(command_line.Length - 1, 1) == ";")
                    {
                        tmp_command = command_line.Substring(0, command_line.Length - 1);
                        add_command = true;
                    }
                    else if (command_line.Length > 2 && command_line.Substring(0, 3) == "IF ")
                    {
                        tmp_command = command_line;
                        if_wait = true;
                        add_command = true;
                    }
                    else if (command_line.Length > 2 && command_line.Substring(0, 3) == "DO ")
                    {
                        tmp_command = "DO";
                        if_wait = true;
                        add_command = true;
                    }
                    else if (command_line.Length > 7 && command_line.Substring(0, 8) == "CMDMULTI")
                    {
                        tmp_command = "CMDMULTI";
                        if_wait = true;
                        add_command = true;
                    }
                    else
                    {
                        add_command = false;
                    }
                    count++;
                    if (add_command)
                    {
                        string[] CommandAndParam = tmp_command.Split(new char[] { ' ' });
                        if (CommandAndParam[0] != "")
                        {
                            Data.dtVS_FormFields.sCommand Child = new Data.dtVS_FormFields.sCommand();
                            Child.Command = (Data.dtVS_FormFields.eCommandType)Enum.Parse(typeof(Data.dtVS_FormFields.eCommandType), CommandAndParam[0]);
                            if (CommandAndParam.Length > 1)
                            {
                                Child.param = tmp_command.Substring(tmp_command.IndexOf(' ') + 1);
                            }
                            // if_wait is cleared after each emitted node, so only a block opener
                            // leads to recursion.
                            if (if_wait)
                            {
                                Parse(ref Child, CommandString, ref count);
                            }
                            AddCommand(ref command, Child);

                            if_wait = false;
                        }
                    }
                }
                else
                {
                    count++;
                }
            }
        }
        /// <summary>
        /// Dodanie komendy do bierzącego wiszącego parametru, zwykle zawiera tablice wszytkich komend w formularzu
        /// </summary>
        /// <param name="Main"></param>
        /// <param name="Child"></param>
        private static void AddCommand(ref Data.dtVS_FormFields.sCommand Main, Data.dtVS_FormFields.sCommand Child)
        {
            // Commands is created on first use, so a node with no children keeps a null list.
            // Taking Main by ref lets a newly created list land in the caller's variable.
            if (Main.Commands == null)
            {
                Main.Commands = new List<Data.dtVS_FormFields.sCommand>();
            }
            Main.Commands.Add(Child);
        }
        /// <summary>
        /// Rights entry whose flags are all held as strings behind plain get/set properties.
        /// sRightItem below stores Visible and ReadOnly as integers instead and has no Require or
        /// VisibleCol.
        /// </summary>
        public struct sRightItemDesign
        {
            private string pObjectID;
            private string pControlID;
            private string pCondition;
            private string pDesc;
            private string pVisible;
            private string pReadOnly;
            private string pRequire;
            private string pVisibleCol;
            public string ObjectID
            {
                get { return pObjectID; }
                set { pObjectID = value; }
            }
            public string ControlID
            {
                get { return pControlID; }
                set { pControlID = value; }
            }
            public string Condition
            {
                get { return pCondition; }
                set { pCondition = value; }
            }
            public string Desc
            {
                get { return pDesc; }
                set { pDesc = value; }
            }
            public string Visible
            {
                get { return pVisible; }
                set { pVisible = value; }
            }
            public string ReadOnly
            {
                get { return pReadOnly; }
                set { pReadOnly = value; }
            }
            public string Require
            {
                get { return pRequire; }
                set { pRequire = value; }
            }
            public string VisibleCol
            {
                get { return pVisibleCol; }
                set { pVisibleCol = value; }
            }
        }
        public struct sRightItem
        {
            public string ObjectID;
            public string ControlID;
            public string Condition;
            public string Desc;
            public int Visible;
            public int ReadOnly;
        }
    }
    /// <summary>
    /// Parses a SQL type text such as "decimal(18,2)" or "nvarchar(max)" in its constructor and
    /// applies the result to a SqlParameter through SetParemeter. Size, Precision and Scale stay -1
    /// when not given; Size -2 stands for max.
    /// </summary>
    public class DbTypeParser
    {
        private string pdbType;
        /// <summary>
        /// The getter maps numeric to decimal, since SqlDbType has no Numeric member, and maps text
        /// or ntext to nvarchar. That mapping covers forms like "text(10)", which the constructor
        /// does not rewrite. Other names pass through unchanged.
        /// </summary>
        private string dbType
        {
            get
            {
                switch (pdbType.ToLower())
                {
                    case "numeric":
                        return "decimal";
                    case "ntext":
                        return "nvarchar";
                    case "text":
                        return "nvarchar";
                    default:
                        return pdbType;
                }
            }
            set { pdbType = value; }
        }
        private int Size = -1;
        private int Precision = -1;
        private int Scale = -1;
        public DbTypeParser(string dbtypeStr) {
            dbtypeStr = dbtypeStr.Trim();
            // This comparison ignores case and runs before the parenthesis parsing, so "Text"
            // becomes nvarchar with Size -2.
            if (dbtypeStr.ToLower() == "ntext" || dbtypeStr.ToLower() == "text") {
                dbtypeStr = "nvarchar(max)";
            }
            // IndexOf > 0 needs at least one character before '('. A string that starts with '('
            // is taken whole as the type name.
            if (dbtypeStr.IndexOf('(') > 0)
            {
                dbType = dbtypeStr.Substring(0, dbtypeStr.IndexOf('('));

                if (dbtypeStr.IndexOf(',') > 0)
                {
                    // The arguments run from after '(' up to, but not including, the last
                    // character, which is taken to be ')'. For "decimal(18,2)" (length 13, '(' at
                    // 7), this takes 4 characters, "18,2", giving Precision 18 and Scale 2.
                    string tmp = dbtypeStr.Substring(dbtypeStr.IndexOf('(') + 1, dbtypeStr.Length - dbtypeStr.IndexOf('(') - 2);
                    Precision = int.Parse(tmp.Split(',')[0]);
                    Scale = int.Parse(tmp.Split(',')[1]);
                }
                else
                {
                    string tmp = dbtypeStr.Substring(dbtypeStr.IndexOf('(') + 1, dbtypeStr.Length - dbtypeStr.IndexOf('(') - 2);
                    // A case-insensitive "max" sets Size to -2. Any other text must be an integer,
                    // or int.Parse throws FormatException; "nvarchar(50)" gives Size 50.
                    if (tmp.ToLower() == "max") {
                        Size = -2;
                    } else {
                        Size = int.Parse(tmp);
                    }
                } 
            }
            else
            {
                dbType = dbtypeStr;
            } 
        }

        /// <summary>
        /// Writes only the values that were parsed and leaves the parameter's other settings as
        /// they were.
        /// </summary>
        public void SetParemeter(ref System.Data.SqlClient.SqlParameter p)
        {
            // Enum.Parse ignores case here, so "NVarChar" and "nvarchar" resolve alike; an unknown
            // name throws ArgumentException.
            if (dbType != null && dbType.Length > 0)
                p.SqlDbType = (SqlDbType)Enum.Parse(typeof(SqlDbType), dbType, true);

            if (Size > 0)
                p.Size = Size;

            // The internal -2 becomes Size -1, the value SqlClient uses for a max-length
            // parameter.
            if (Size == -2)
                p.Size = -1;

            if (Precision > -1)
                p.Precision = (byte)Precision;

            if (Scale > -1)
                p.Scale = (byte)Scale;
        }
    }

    /// <summary>
    /// Collects query traces for display. Each Add call renders a report made of a bold HTML source
    /// label, a timestamp, DECLARE and SET lines for the parameters, and the query text, then
    /// appends it to a as a TracerItem.
    /// </summary>
    [Serializable]
    public class myTracer
    {
        public ArrayList a = new ArrayList();
        /// <summary>
        /// When the list already holds more than MaxCount entries, the oldest is dropped before the
        /// new one is added. The list therefore settles at 101 items: at 101, one is removed and
        /// one added.
        /// </summary>
        private int MaxCount = 100;

        /// <summary>
        /// Declares one variable per configured control, typed by o.getSqlType and set from
        /// o.getSqlValue with the control's current Value. The report therefore follows the form's
        /// fields, and the '@' is added here.
        /// </summary>
        public void Add(myObject o, string _Query, string vTitle)
        {
            StringBuilder report = new StringBuilder();

            report.Append("--");
            report.Append("<b>Źródło: ");
            report.Append(vTitle);
            report.Append("</b><br />");
            report.Append("--");
            report.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ff"));
            report.Append(Environment.NewLine);

            int i;
            Data.dtVS_FormFields f;

            // Zmienna
            report.Append("DECLARE ");
            for (i = 0; i < o.myConfigure.Controls.Count; i++)
            {
                if (i > 0)
                    report.Append(", ");
                f = o.myConfigure.Controls[i];
                report.Append('@');
                report.Append(f.F_FieldName);
                report.Append(" ");
                report.Append(o.getSqlType(f.F_ControlType_));
            }
            report.Append(Environment.NewLine);
            report.Append(Environment.NewLine);

            // wartości
            for (i = 0; i < o.myConfigure.Controls.Count; i++)
            {
                f = o.myConfigure.Controls[i];
                report.Append("SET @");
                report.Append(f.F_FieldName);
                report.Append(" = ");
                report.Append(o.getSqlValue(f.F_ControlType_, f.Value));
                report.Append(Environment.NewLine);
            }
            report.Append(Environment.NewLine);

            report.Append(_Query);
            report.Append(Environment.NewLine);
            if (a.Count > MaxCount)
                a.RemoveAt(0);
            TracerItem t = new TracerItem();
            // The title repeats the time, without the date and to the hundredth of a second,
            // followed by the source label.
            t.title = string.Format("{0} - {1}", DateTime.Now.ToString("HH:mm:ss.ff"), vTitle);
            t.body = report.ToString();
            a.Add(t);
        }

        /// <summary>
        /// Builds the report from explicit SqlParameter objects. Names are written as given, with
        /// no '@' added, unlike the myObject overload.
        /// </summary>
        public void Add(SqlParameter[] p, string _Query, string vTitle)
        {
            StringBuilder report = new StringBuilder();

            report.Append("--");
            report.Append("<b>Źródło: ");
            report.Append(vTitle);
            report.Append("</b><br />");
            report.Append("--");
            report.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ff"));
            report.Append(Environment.NewLine);

            int i;
            SqlParameter p2;

            // Zmienna
            report.Append("DECLARE ");
            for (i = 0; i < p.Length; i++)
            {
                if (i > 0)
                    report.Append(", ");
                p2 = p[i];
                report.Append(p2.ParameterName);
                report.Append(" ");
                report.Append(p2.SqlDbType);

                // Only positive sizes are shown in parentheses. A max size of -1, or an unset 0,
                // prints no size.
                if (p2.Size > 0)
                    report.Append("({0})".Replace("{0}", p2.Size.ToString()));
                else
                    report.Append(", ");

            }
            report.Append(Environment.NewLine);
            report.Append(Environment.NewLine);

            // wartości
            for (i = 0; i < p.Length; i++)
            {
                p2 = p[i];
                report.Append("SET ");
                report.Append(p2.ParameterName);
                report.Append(" = ");
                // A null SqlValue is printed as the word null. Other values use their ToString
                // form, with no SQL quoting added.
                if (p2.SqlValue == null)
                    report.Append("null");
                else
                    report.Append(p2.SqlValue);
                report.Append(" -- ");
                report.Append(p[i].SqlDbType);

                if (p[i].Size > 0)
                    report.Append("({0})".Replace("{0}", p[i].Size.ToString()));
                report.Append(Environment.NewLine);
            }
            report.Append(Environment.NewLine);

            report.Append(_Query);
            report.Append(Environment.NewLine);
            if (a.Count > MaxCount)
                a.RemoveAt(0);
            TracerItem t = new TracerItem();
            t.title = string.Format("{0} - {1}", DateTime.Now.ToString("HH:mm:ss.ff"), vTitle);
            t.body = report.ToString();
            a.Add(t);
        }

        /// <summary>
        /// Reads the parameters and query text straight from the command, so the report matches the
        /// command's state at the moment of the call.
        /// </summary>
        public void Add(SqlCommand cmd, string vTitle)
        {
            StringBuilder report = new StringBuilder();

            report.Append("--");
            report.Append("<b>Źródło: ");
            report.Append(vTitle);
            report.Append("</b><br />");
            report.Append("--");
            report.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ff"));
            report.Append(Environment.NewLine);

            // Zmienna
            report.Append("DECLARE ");
            foreach (SqlParameter p in cmd.Parameters)
            {
                report.Append("");
                report.Append(p.ParameterName);
                report.Append(" ");
                report.Append(p.SqlDbType);

                if (p.Size > 0)
                    report.Append("({0}),".Replace("{0}", p.Size.ToString()));
                else
                    report.Append(", ");
            }
            report.Append(Environment.NewLine);
            report.Append(Environment.NewLine);

            // wartości
            foreach (SqlParameter p in cmd.Parameters)
            {
                report.Append("SET ");
                report.Append(p.ParameterName);
                report.Append(" = ");
                // A null SqlValue appends nothing here, since StringBuilder.Append skips a null
                // object.
                report.Append(p.SqlValue);
                report.Append("  -- ");
                report.Append(p.SqlDbType);

                if (p.Size > 0)
                    report.Append("({0}),".Replace("{0}", p.Size.ToString()));
                else
                    report.Append(", ");
                report.Append(Environment.NewLine);
            }
            report.Append(Environment.NewLine);

            report.Append(cmd.CommandText);
            report.Append(Environment.NewLine);
            if (a.Count > MaxCount)
                a.RemoveAt(0);
            TracerItem t = new TracerItem();
            t.title = string.Format("{0} - {1}", DateTime.Now.ToString("HH:mm:ss.ff"), vTitle);
            t.body = report.ToString();
            a.Add(t);
        }

        /// <summary>
        /// Returns a new typed array, so later Add calls do not change an array already handed out.
        /// </summary>
        public TracerItem[] GetItems()
        {
            return (TracerItem[])a.ToArray(typeof(TracerItem));
        }
    }

    /// <summary>
    /// One trace entry, as stored by myTracer and returned from GetItems.
    /// </summary>
    [Serializable]
    public class TracerItem
    {
        /// <summary>
        /// Tytuł zaraportowanego zapytania
        /// </summary>
        public string title = "";
        /// <summary>
        /// Zapytanie
        /// </summary>
        public string body = "";
    }
}
