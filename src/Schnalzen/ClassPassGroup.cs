/*
 * Keeps a set of ClassPass entries keyed by integer ID together with a title, place, date and
 * round count, writes all of it to an XML file under a Platteln root, and reads it back. Open
 * clears Passes and rebuilds it from the file, numbering entries 0, 1, 2 in file order, while Save
 * writes the entries in key order through writeXML. CalcPlatz and CalcPlatzPasch turn each entry's
 * sort string into distinct place numbers, which GetPlatz and GetPlatzPasch then list from place 1
 * upwards. The Saved flag is set true by loading and by saving; nothing here sets it false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;
using System.Xml;
namespace Schnalzen
{
    public class ClassPassGroup
    {
        private string bezeichnung = "";
        private string ort = "";
        /// <summary>
        /// Defaults to the day the object is created and is stored to the day only, as dd.MM.yyyy.
        /// </summary>
        private DateTime datum = DateTime.Today;
        /// <summary>
        /// Set true by readXML and by Save(file); callers must clear it themselves when the data
        /// changes.
        /// </summary>
        private bool saved = true;
        private string filename = "";
        
        /// <summary>
        /// Stored as the Durchgaenge element and parsed with int.Parse on load, so a non-numeric
        /// value there makes Open throw.
        /// </summary>
        private int rounds = 2;
        /// <summary>
        /// Keyed by entry ID; after Open the keys run from 0 to n-1 in file order, and the
        /// dictionary's key order is the order in which writeXML stores the entries.
        /// </summary>
        public SortedDictionary<int, ClassPass> Passes = new SortedDictionary<int, ClassPass>();
        public string Bezeichnung
        {
            set
            {
                bezeichnung = value;
            }
            get
            {
                return bezeichnung;
            }
        }
        public string Ort
        {
            set
            {
                ort = value;
            }
            get
            {
                return ort;
            }
        }
        public DateTime Datum
        {
            set
            {
                datum = value;
            }
            get
            {
                return datum;
            }
        }
        public int Rounds
        {
            set
            {
                rounds = value;
            }
            get
            {
                return rounds;
            }
        }
        public bool Saved
        {
            set
            {
                saved = value;
            }
            get
            {
                return saved;
            }
        }
        public string Filename
        {
            set
            {
                filename = value;
            }
            get
            {
                return filename;
            }
        }
        /// <summary>
        /// Returns false only when the file is missing; malformed XML or an unparsable number
        /// throws out of readXML, and then filename keeps its old value while Passes and the header
        /// fields may already be partly overwritten.
        /// </summary>
        public bool Open(string file)
        {
            if (!File.Exists(file)) return (false);
            XmlTextReader xmlTextReader = new XmlTextReader(file);
            // DTDs are skipped, and with no resolver nothing external is fetched while reading.
            xmlTextReader.DtdProcessing = DtdProcessing.Ignore;
            xmlTextReader.XmlResolver = null;
            // The reader is closed even when readXML throws, so the file is not left locked.
            try
            {
                readXML(xmlTextReader);
            }
            finally
            {
                xmlTextReader.Close();
            }
            // Set only after a successful read, so a later Save() writes back to the same file.
            filename = file;
            return (true);
        }
        /// <summary>
        /// Writes to the file last passed to Open or Save(file).
        /// </summary>
        public bool Save()
        {
            return (Save(filename));
        }
        public bool Save(string file)
        {
            if (File.Exists(file))
                File.Delete(file);
            // Encoding.Default depends on the machine; the writer records the encoding in the XML
            // declaration, which XmlTextReader uses when decoding the file on Open.
            XmlTextWriter xmlTextWriter = new XmlTextWriter(file, Encoding.Default);
            // writeXML closes the writer itself, which flushes the file before filename and saved
            // are updated; the method returns true in every case that does not throw.
            writeXML(xmlTextWriter);
            filename=file;
            saved = true;
            return (true);
        }
        public void CalcPlatz()
        {
            // Keys are WertungSort with the ID appended, so two entries with the same sort string
            // still get separate keys, ordered by their ID text; the list sorts keys ascending
            // with the default string comparer.
            SortedList<string, int> SortList = new SortedList<string, int>();
            foreach (KeyValuePair<int, ClassPass> cPass in Passes)
                SortList.Add(cPass.Value.WertungSort+cPass.Key.ToString(),cPass.Key);
            int i = 0;
            foreach (int id in SortList.Values)
            {
                i++;
                // Ascending order gives the lowest key place Passes.Count and the highest key
                // place 1: with three entries keyed "a0", "b1" and "c2", i runs 1, 2, 3 and the
                // places become 3, 2 and 1.
                Passes[id].Platz = Passes.Count - i+1;
            }
        }
        /// <summary>
        /// Same ranking as CalcPlatz, but built from WertungPaschSort and stored in PlatzPasch.
        /// </summary>
        public void CalcPlatzPasch()
        {
            SortedList<string, int> SortList = new SortedList<string, int>();
            foreach (KeyValuePair<int, ClassPass> cPass in Passes)
                SortList.Add(cPass.Value.WertungPaschSort + cPass.Key.ToString(), cPass.Key);
            int i = 0;
            foreach (int id in SortList.Values)
            {
                i++;
                Passes[id].PlatzPasch = Passes.Count - i + 1;
            }
        }
        /// <summary>
        /// Returns one more than the largest key, or 1 when Passes is empty or holds no positive
        /// key; gaps left by removed entries are not reused.
        /// </summary>
        public int GetNextIndex()
        {
            int max = 0;
            foreach (int id in Passes.Keys)
            {
                if (id > max)
                    max = id;
            }
            max = max + 1;
            return (max);
        }
        /// <summary>
        /// Maps each start number to whether any entry uses it. Slots 0 to Passes.Count are preset
        /// to false, and the indexer then adds any larger number in use: with two entries numbered
        /// 1 and 5 the keys are 0, 1, 2 and 5, with 1 and 5 true.
        /// </summary>
        public SortedList<int, bool> GetStartnummern()
        {
            SortedList<int, bool> SortList = new SortedList<int, bool>();
            for (int i = 0; i <= Passes.Count; i++)
                SortList.Add(i, false);
            foreach (KeyValuePair<int, ClassPass> cPass in Passes)
                SortList[cPass.Value.Startnummer] = true;
            return (SortList);
        }
        /// <summary>
        /// Lists entries whose place is above 0, ordered by place and indexed from 0, so after
        /// CalcPlatz index 0 holds place 1. Places must be distinct, as CalcPlatz makes them;
        /// SortedList.Add throws on a repeated place, for example duplicate Platz values loaded
        /// from a file.
        /// </summary>
        public SortedList<int, ClassPass> GetPlatz()
        {
            SortedList<int, int> SortList = new SortedList<int, int>();
            SortedList<int, ClassPass> SortList2 = new SortedList<int, ClassPass>();
            foreach (KeyValuePair<int, ClassPass> cPass in Passes)
            {
                if (cPass.Value.Platz > 0)
                    SortList.Add(cPass.Value.Platz, cPass.Key);
            }
            int i = 0;
            foreach (int id in SortList.Values)
            {
                // The index counts only ranked entries, so gaps in the place numbers close up in
                // the result.
                SortList2.Add(i, Passes[id]);
                i++;
            }
            return (SortList2);
        }
        /// <summary>
        /// Same as GetPlatz, but ordered by PlatzPasch.
        /// </summary>
        public SortedList<int, ClassPass> GetPlatzPasch()
        {
            SortedList<int, int> SortList = new SortedList<int, int>();
            SortedList<int, ClassPass> SortList2 = new SortedList<int, ClassPass>();
            foreach (KeyValuePair<int, ClassPass> cPass in Passes)
            {
                if (cPass.Value.PlatzPasch > 0)
                    SortList.Add(cPass.Value.PlatzPasch, cPass.Key);
            }
            int i = 0;
            foreach (int id in SortList.Values)
            {
                SortList2.Add(i, Passes[id]);
                i++;
            }
            return (SortList2);
        }
        /// <summary>
        /// Writes the whole group as indented XML and then closes the writer, so the writer cannot
        /// be used after this call.
        /// </summary>
        private void writeXML(XmlTextWriter xmlTextWriter)
        {
            xmlTextWriter.Formatting = Formatting.Indented;
            xmlTextWriter.Indentation = 3;
            xmlTextWriter.IndentChar = ' ';

            // Passing true writes standalone="yes" in the XML declaration.
            xmlTextWriter.WriteStartDocument(true);
            xmlTextWriter.WriteStartElement("Platteln");
            xmlTextWriter.WriteElementString("Bezeichnung", bezeichnung);
            xmlTextWriter.WriteElementString("Ort", ort);
            // The date is written as dd.MM.yyyy and read back in the same format.
            xmlTextWriter.WriteElementString("Datum", datum.ToString("dd.MM.yyyy"));
            xmlTextWriter.WriteElementString("Durchgaenge", rounds.ToString());
            xmlTextWriter.WriteStartElement("Passen");
            foreach (ClassPass cPass in Passes.Values)
            {
                xmlTextWriter.WriteStartElement("Pass");
                // Name goes in an attribute; readXML reads it with GetAttribute while positioned
                // on the Pass start tag, before any child element.
                xmlTextWriter.WriteAttributeString("Name", cPass.Name);
                // Only Platz is stored here; PlatzPasch is not written and comes from
                // CalcPlatzPasch.
                xmlTextWriter.WriteElementString("Platz", cPass.Platz.ToString());
                xmlTextWriter.WriteElementString("Startnummer", cPass.Startnummer.ToString());
                // Seven slots per array, 0 to 6, are written, so each score array must hold at
                // least seven entries.
                for (int i = 0; i <= 6; i++)
                {
                    // Scores and Pasch values use the current culture's number format here and in
                    // float.Parse on load, so both sides must run with the same decimal separator.
                    xmlTextWriter.WriteElementString("Wertung1_" + i.ToString(), cPass.Wertungen1[i].ToString());
                    xmlTextWriter.WriteElementString("Wertung2_" + i.ToString(), cPass.Wertungen2[i].ToString());
                    xmlTextWriter.WriteElementString("Wertung3_" + i.ToString(), cPass.Wertungen3[i].ToString());
                    xmlTextWriter.WriteElementString("Wertung4_" + i.ToString(), cPass.Wertungen4[i].ToString());
                    xmlTextWriter.WriteElementString("Pasch_" + i.ToString(), cPass.Pasch[i].ToString());
                }
                xmlTextWriter.WriteEndElement();
            }
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndDocument();
            xmlTextWriter.Close();
        }
        /// <summary>
        /// Walks the document node by node, with mode as its state: empty while in the header,
        /// "Passen" between the Passen tags. A new ClassPass starts at each Pass start tag, is
        /// filled from its child elements and is added to Passes at the Pass end tag under the next
        /// counter value, so IDs follow file order from 0. Unknown element names are ignored.
        /// </summary>
        private void readXML(XmlTextReader xmlTextReader)
        {
            string mode = "";
            ClassPass aktPass = new ClassPass();
            int IDCounter = 0;
            // Clearing first makes loading replace the group instead of merging into it.
            this.Passes.Clear();
            saved = true;
            while (xmlTextReader.Read())
            {
                if (xmlTextReader.NodeType == XmlNodeType.EndElement)
                {
                    if (xmlTextReader.Name == "Passen")
                        mode = "";
                    if (xmlTextReader.Name == "Pass")
                    {
                        // Passes was just cleared and IDCounter only grows, so Add never meets an
                        // existing key here.
                        Passes.Add(IDCounter, aktPass);
                        IDCounter++;
                    }
                }
                if (xmlTextReader.NodeType == XmlNodeType.Element)
                {
                    // Header fields are read only outside Passen, so elements with the same names
                    // inside an entry do not overwrite them.
                    if (mode == "")
                    {
                        // Datum must match dd.MM.yyyy exactly, the format writeXML uses, or
                        // ParseExact throws; Durchgaenge must hold an integer.
                        if (xmlTextReader.Name == "Bezeichnung")
                            bezeichnung = xmlTextReader.ReadString();
                        else
                            if (xmlTextReader.Name == "Ort")
                                ort = xmlTextReader.ReadString();
                            else
                                if (xmlTextReader.Name == "Datum")
                                    datum = DateTime.ParseExact(xmlTextReader.ReadString(), "dd.MM.yyyy", CultureInfo.InvariantCulture);
                                else
                                 if (xmlTextReader.Name == "Durchgaenge")
                                    rounds = int.Parse(xmlTextReader.ReadString());
                    }
                    if (xmlTextReader.Name == "Passen")
                        mode="Passen";
                    // A Pass start tag also reaches the switch below once mode is "Passen", but
                    // matches no case there.
                    if (xmlTextReader.Name == "Pass")
                    {
                        aktPass = new ClassPass();
                        aktPass.ID=IDCounter;
                        // GetAttribute returns null when the element has no Name attribute.
                        aktPass.Name = xmlTextReader.GetAttribute("Name");
                    }
                    // Each case reads the element's text with ReadString and parses it; slots 0 to
                    // 6 mirror the seven that writeXML writes per array.
                    if (mode == "Passen")
                    {
                        switch (xmlTextReader.Name)
                        {
                            case "Platz":
                                aktPass.Platz = int.Parse(xmlTextReader.ReadString());
                                break;
                            case "Startnummer":
                                aktPass.Startnummer = int.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung1_0":
                                aktPass.Wertungen1[0] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung1_1":
                                aktPass.Wertungen1[1] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung1_2":
                                aktPass.Wertungen1[2] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung1_3":
                                aktPass.Wertungen1[3] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung1_4":
                                aktPass.Wertungen1[4] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung1_5":
                                aktPass.Wertungen1[5] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung1_6":
                                aktPass.Wertungen1[6] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung2_0":
                                aktPass.Wertungen2[0] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung2_1":
                                aktPass.Wertungen2[1] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung2_2":
                                aktPass.Wertungen2[2] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung2_3":
                                aktPass.Wertungen2[3] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung2_4":
                                aktPass.Wertungen2[4] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung2_5":
                                aktPass.Wertungen2[5] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung2_6":
                                aktPass.Wertungen2[6] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung3_0":
                                aktPass.Wertungen3[0] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung3_1":
                                aktPass.Wertungen3[1] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung3_2":
                                aktPass.Wertungen3[2] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung3_3":
                                aktPass.Wertungen3[3] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung3_4":
                                aktPass.Wertungen3[4] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung3_5":
                                aktPass.Wertungen3[5] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung3_6":
                                aktPass.Wertungen3[6] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung4_0":
                                aktPass.Wertungen4[0] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung4_1":
                                aktPass.Wertungen4[1] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung4_2":
                                aktPass.Wertungen4[2] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung4_3":
                                aktPass.Wertungen4[3] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung4_4":
                                aktPass.Wertungen4[4] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung4_5":
                                aktPass.Wertungen4[5] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Wertung4_6":
                                aktPass.Wertungen4[6] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Pasch_0":
                                aktPass.Pasch[0] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Pasch_1":
                                aktPass.Pasch[1] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Pasch_2":
                                aktPass.Pasch[2] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Pasch_3":
                                aktPass.Pasch[3] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Pasch_4":
                                aktPass.Pasch[4] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Pasch_5":
                                aktPass.Pasch[5] = float.Parse(xmlTextReader.ReadString());
                                break;
                            case "Pasch_6":
                                aktPass.Pasch[6] = float.Parse(xmlTextReader.ReadString());
                                break;
                        }
                    }
                }
            }
            // Open also closes the reader in its finally block after this returns.
            xmlTextReader.Close();
        }
    }
}
