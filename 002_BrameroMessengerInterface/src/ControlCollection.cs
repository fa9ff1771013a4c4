/*
 * Keeps per-control layout records from a semicolon-separated text file, or from a supplied
 * reader, in a dictionary sorted and keyed by control name. configureControl either records a form
 * control's current layout when its name is unknown, or applies the stored layout to the control.
 * Save writes the whole dictionary back only when loading did not fail and the entry count has
 * changed since loading.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace Bramero.Messenger.Interface
{
    public class ControlCollection
    {

        IAMAddin pAddin;
        int startCount;
        bool pLoadFailed;
        System.IO.StreamReader pReader;

        SortedDictionary<string, Control> pConfig = new SortedDictionary<string, Control>();


        string pFileName = "";     

        public ControlCollection(IAMAddin Addin)
        {
            pAddin = Addin;
            try
            {
                // The file sits beside the executing assembly and is named after the addin's
                // namespace, e.g. namespace "A.B" gives "<dir>\A.B.Add".
                pFileName = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\" + pAddin.GetType().Namespace + ".Add";
                this.LoadConfig();
                // This snapshot lets Save tell whether configureControl has added entries.
                startCount = pConfig.Count;

            }
            catch (Exception ex)
            {
                // Parse errors and duplicate names from LoadConfig also land here; once this is
                // set, Save never writes, so the unread file is not overwritten.
                pLoadFailed = true;
            }

 
        }

        public ControlCollection(System.IO.StreamReader Reader)
        {
            pReader = Reader;
            // No catch here, so parse errors or duplicate names reach the caller.
            this.LoadConfig();
            startCount = pConfig.Count;
        }
    

        void LoadConfig()
        {
            if (pReader == null)
            {
                if (!System.IO.File.Exists(pFileName))
                {
                    System.Console.WriteLine("{0} does not exist.", pFileName);
                    // A missing file leaves the dictionary empty without marking a failure, so
                    // Save can create the file once controls are added.
                    return;
                }
                using (System.IO.StreamReader Reader = System.IO.File.OpenText(pFileName))
                {
                    loadConfigRead(Reader);
                }
            }
            else
            {
                loadConfigRead(pReader);
            }
       }
        void loadConfigRead(System.IO.StreamReader refReader)
        {
            String input;
            while ((input = refReader.ReadLine()) != null)
            {

                if (input.Length > 0)
                {
                    // A label containing ';' yields extra parts, which are joined back into the label.
                    String[] Dat = input.Split(';');
                    // E.g. "n;a;b;True;10;20;30" gives 7 parts; the 2 parts from index 1 join to
                    // "a;b" and the last four stay as the flag and numbers.
                    if (Dat.Length > 6) Dat = new String[] { Dat[0], String.Join(";", Dat, 1, Dat.Length - 5), Dat[Dat.Length - 4], Dat[Dat.Length - 3], Dat[Dat.Length - 2], Dat[Dat.Length - 1] };
                    Control c = new Control();
                    c.Name = Dat[0];
                    // Short lines keep the defaults: null label, not visible, zero sizes.
                    if (Dat.Length > 1) c.Label = Dat[1];
                    if (Dat.Length > 2) c.Visible = bool.Parse(Dat[2]);
                    if (Dat.Length > 3) c.Width = int.Parse(Dat[3]);
                    if (Dat.Length > 4) c.Top = int.Parse(Dat[4]);
                    if (Dat.Length > 5) c.Left = int.Parse(Dat[5]);

                    // Add throws on a repeated name.
                    pConfig.Add(c.Name, c);

                }
            }

        }

        void SaveConfig()
        {
            StringBuilder o = new StringBuilder();

            foreach (KeyValuePair<string, Control> c in pConfig)
            {
                Control config = c.Value;
                // Field order matches the loader; Visible prints as True or False, which
                // bool.Parse reads back.
                o.Append(config.Name).Append(";")
                 .Append(config.Label).Append(";")
                 .Append(config.Visible).Append(";")
                 .Append(config.Width).Append(";")
                 .Append(config.Top).Append(";")
                 .Append(config.Left).AppendLine("");
            }
            using (System.IO.StreamWriter Writer = new System.IO.StreamWriter(pFileName))
            {
                Writer.Write(o.ToString());
            }

        }


        public void Save()
        {
            if (!pLoadFailed && pConfig.Count != startCount) SaveConfig();

        }


        public void configureControl(ref System.Windows.Forms.Control c)
        {
            Control config = null;
            pConfig.TryGetValue(c.Name, out config);

            if (config == null)
            {
                config = new Control();
                config.Name = c.Name;
                if (c is TextBox || c is ComboBox)
                {
                    // Text and combo boxes hold user input, so no label is stored and their text
                    // is never overwritten below.
                    config.Label = "";
                }
                else
                {
                    config.Label = c.Text;
                }
                config.Visible = c.Visible;
                config.Width = c.Width;
                config.Top = c.Top;
                config.Left = c.Left;
                pConfig.Add(c.Name, config);

            }
            else
            {
                if (!(c is TextBox || c is ComboBox))
                {
                    c.Text = config.Label;
                }
                // For a known name, the stored layout replaces the control's current values.
                c.Width = config.Width;
                c.Top = config.Top;
                c.Left = config.Left;
                c.Visible = config.Visible;
            }
        }
    }
}
