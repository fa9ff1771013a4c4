using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace LibJPK
{
    /// <summary>
    /// Checks a JPK file against the XSD of its type before any request is built.
    /// </summary>
    public static class Validation
    {
        /// <summary>
        /// Writes the file and its schema under TempPath and validates the file. Every schema error
        /// or warning (a warning is e.g. an element the schema does not know) is logged for the
        /// item through JPK_AddTaskLog; the result is false if there was any.
        /// </summary>
        public static bool ValidateXml(string ConnectionString, string TempPath, byte[] Xml, byte[] Xsd, dtJPK_Task Task, dtJPK_TaskItem TaskItem)
        {
            Directory.CreateDirectory(TempPath);
            string sXsdPath = TempPath + @"\" + TaskItem.F_TaskItemType + ".xsd";
            string sXmlPath = TempPath + @"\" + TaskItem.F_TaskItemID + ".xml";
            File.WriteAllBytes(sXsdPath, Xsd);
            File.WriteAllBytes(sXmlPath, Xml);

            bool bValid = true;
            XmlReaderSettings oSettings = new XmlReaderSettings();
            oSettings.ValidationType = ValidationType.Schema;
            oSettings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            oSettings.ValidationEventHandler += (sender, e) =>
            {
                bValid = false;
                Communication.SendLog(ConnectionString, Task.F_TaskID, TaskItem.F_TaskItemID, Task.F_Status, TaskItem.F_TaskItemStatus, "ERROR",
                    "Błąd walidacji pliku " + TaskItem.F_TaskItemTypeName + " (linia " + e.Exception.LineNumber + "): " + e.Message);
            };

            try
            {
                using (XmlReader oXsdReader = XmlReader.Create(sXsdPath))
                    oSettings.Schemas.Add(null, oXsdReader);

                using (XmlReader oReader = XmlReader.Create(sXmlPath, oSettings))
                    while (oReader.Read()) { }
            }
            catch (XmlException ex)
            {
                bValid = false;
                Communication.SendLog(ConnectionString, Task.F_TaskID, TaskItem.F_TaskItemID, Task.F_Status, TaskItem.F_TaskItemStatus, "ERROR",
                    "Błąd walidacji pliku " + TaskItem.F_TaskItemTypeName + ": " + ex.Message);
            }
            return bValid;
        }
    }
}
