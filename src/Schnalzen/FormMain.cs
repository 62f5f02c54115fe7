/*
 * Main window for one event. It holds the current ClassPassGroup, mirrors its name, place, date
 * and round count in editable fields, and shows its teams in a list. Field edits flow back into
 * the group through FieldChanged. Team edits go through dialogs and then PassesChanged, which
 * recomputes both rankings and redraws the list. Any action that would drop the group (new, open,
 * close) first calls AskSave, and a failed open keeps the old group. The title shows the file name
 * and is refreshed after each change.
 */
namespace Schnalzen
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using Schnalzen.Properties;

    /// <summary>
    /// The main window: one event with its fields and the list of its teams.
    /// </summary>
    public class FormMain : Form
    {
        private const string FileFilter = "Schnalzen-Dateien (*.xml)|*.xml|Alle Dateien (*.*)|*.*";
        /// <summary>
        /// The event being edited; it is replaced as a whole on New and on a successful open.
        /// </summary>
        private ClassPassGroup group = new ClassPassGroup();
        /// <summary>
        /// True while ShowGroup fills the fields, so that filling them is not taken as an edit.
        /// </summary>
        private bool showing;
        /// <summary>
        /// It is installed as the list's item sorter, so every Sort() after a rebuild keeps the
        /// column and direction last clicked.
        /// </summary>
        private ListViewColumnSorter sorter = new ListViewColumnSorter();
        internal TextBox textBezeichnung = new TextBox();
        internal TextBox textOrt = new TextBox();
        internal DateTimePicker dateDatum = new DateTimePicker();
        internal NumericUpDown numericRounds = new NumericUpDown();
        internal ListView listPasses = new ListView();
        internal ToolStrip toolStrip = new ToolStrip();

        public FormMain()
        {
            Width = 1000;
            Height = 600;
            toolStrip.LayoutStyle = ToolStripLayoutStyle.Flow;
            toolStrip.Items.Add("Neu", Resources.page_white, (s, e) => NewGroup());
            toolStrip.Items.Add("Öffnen", Resources.open, (s, e) => OpenGroup());
            toolStrip.Items.Add("Speichern", Resources.disk, (s, e) => SaveGroup());
            toolStrip.Items.Add("Speichern unter", Resources.disk_multiple, (s, e) => SaveGroupAs());
            toolStrip.Items.Add(new ToolStripSeparator());
            toolStrip.Items.Add("Pass hinzufügen", Resources.group_add, (s, e) => AddPass());
            toolStrip.Items.Add("Pass bearbeiten", Resources.group_edit, (s, e) => EditPass());
            toolStrip.Items.Add("Pass löschen", Resources.group_delete, (s, e) => DeletePass());
            toolStrip.Items.Add(new ToolStripSeparator());
            toolStrip.Items.Add("Rangliste", Resources.medal_gold_3, (s, e) => ShowRangliste(false));
            toolStrip.Items.Add("Pasch-Rangliste", Resources.medal_silver_3, (s, e) => ShowRangliste(true));
            toolStrip.Items.Add(new ToolStripSeparator());
            toolStrip.Items.Add("Lizenz", Resources.key, (s, e) => ShowLicence());
            toolStrip.Items.Add("Beenden", Resources.door_in, (s, e) => Close());

            FlowLayoutPanel fields = new FlowLayoutPanel();
            fields.Dock = DockStyle.Top;
            fields.AutoSize = true;
            textBezeichnung.Width = 250;
            textOrt.Width = 150;
            dateDatum.Format = DateTimePickerFormat.Short;
            dateDatum.Width = 120;
            // Rounds are limited to 1 to 4 because a team holds exactly four round arrays, and
            // ShowPasses and FormPass index them up to Rounds.
            numericRounds.Minimum = 1;
            numericRounds.Maximum = 4;
            numericRounds.Width = 50;
            AddField(fields, "Bezeichnung:", textBezeichnung);
            AddField(fields, "Ort:", textOrt);
            AddField(fields, "Datum:", dateDatum);
            AddField(fields, "Durchgänge:", numericRounds);
            textBezeichnung.TextChanged += FieldChanged;
            textOrt.TextChanged += FieldChanged;
            dateDatum.ValueChanged += FieldChanged;
            numericRounds.ValueChanged += FieldChanged;

            listPasses.Dock = DockStyle.Fill;
            listPasses.View = View.Details;
            listPasses.FullRowSelect = true;
            listPasses.MultiSelect = false;
            listPasses.ListViewItemSorter = sorter;
            listPasses.ColumnClick += listPasses_ColumnClick;
            listPasses.DoubleClick += (s, e) => EditPass();

            // The filling list is added first because Windows Forms docks the last added control
            // first. The toolbar takes the top edge, the fields sit below it, and the list gets
            // the rest.
            Controls.Add(listPasses);
            Controls.Add(fields);
            Controls.Add(toolStrip);
            ShowGroup();
        }

        private static void AddField(FlowLayoutPanel fields, string text, Control control)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.Margin = new Padding(6, 6, 0, 0);
            fields.Controls.Add(label);
            fields.Controls.Add(control);
        }

        private void FieldChanged(object sender, EventArgs e)
        {
            if (showing)
                return;
            // Every edit copies all four fields into the group, whichever control raised the
            // event; the date drops its time of day.
            group.Bezeichnung = textBezeichnung.Text;
            group.Ort = textOrt.Text;
            group.Datum = dateDatum.Value.Date;
            // The list is rebuilt only when the round count changes, since that changes its
            // columns; the other fields do not appear in the list.
            if (group.Rounds != (int)numericRounds.Value)
            {
                group.Rounds = (int)numericRounds.Value;
                ShowPasses();
            }
            Changed();
        }

        /// <summary>
        /// Marks the group unsaved so that AskSave will ask, then refreshes the title.
        /// </summary>
        private void Changed()
        {
            group.Saved = false;
            ShowTitle();
        }

        private void ShowTitle()
        {
            // A group without a file name shows as Unbenannt; otherwise only the name part is
            // shown, e.g. a group saved as Fest.xml gives "Schnalzen - Fest.xml".
            Text = "Schnalzen - " + (group.Filename == "" ? "Unbenannt" : Path.GetFileName(group.Filename));
        }

        private void ShowGroup()
        {
            showing = true;
            textBezeichnung.Text = group.Bezeichnung;
            textOrt.Text = group.Ort;
            dateDatum.Value = group.Datum;
            // Setting a NumericUpDown outside its 1 to 4 range throws, so a group's Rounds must
            // lie in that range.
            numericRounds.Value = group.Rounds;
            showing = false;
            ShowPasses();
            ShowTitle();
        }

        private void ShowPasses()
        {
            listPasses.BeginUpdate();
            listPasses.Items.Clear();
            // Columns are rebuilt each time because their count follows Rounds: two leading, one
            // per round, then total and Pasch; with 3 rounds that is 7 columns.
            listPasses.Columns.Clear();
            listPasses.Columns.Add("Startnummer", 80);
            listPasses.Columns.Add("Name", 200);
            for (int i = 1; i <= group.Rounds; i++)
                listPasses.Columns.Add(i.ToString() + ". Durchgang", 90);
            listPasses.Columns.Add("Gesamt", 80);
            listPasses.Columns.Add("Pasch", 80);
            foreach (ClassPass pass in group.Passes.Values)
            {
                ListViewItem item = new ListViewItem(pass.Startnummer.ToString());
                // The Tag keeps the team itself, which EditPass and DeletePass read back from the
                // selected row.
                item.Tag = pass;
                item.SubItems.Add(pass.Name);
                // All four round scores are computed, but only the first Rounds are shown,
                // matching the columns added above.
                float[] rounds = { pass.WertungDG1(), pass.WertungDG2(), pass.WertungDG3(), pass.WertungDG4() };
                for (int i = 0; i < group.Rounds; i++)
                    item.SubItems.Add(rounds[i].ToString("0.0"));
                item.SubItems.Add(pass.Wertung().ToString("0.0"));
                item.SubItems.Add(pass.WertungPasch().ToString("0.0"));
                listPasses.Items.Add(item);
            }
            // Applies the current sorter to the rebuilt rows.
            listPasses.Sort();
            listPasses.EndUpdate();
        }

        internal void listPasses_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // A second click on the same column reverses its order.
            if (e.Column == sorter.SortColumn && sorter.Order == SortOrder.Ascending)
                sorter.Order = SortOrder.Descending;
            else
            {
                // Any other click, whether on a new column or on the same column while descending,
                // sorts ascending by the clicked column, so clicks on one column alternate
                // ascending, descending, ascending.
                sorter.SortColumn = e.Column;
                sorter.Order = SortOrder.Ascending;
            }
            listPasses.Sort();
        }

        private void AddPass()
        {
            ClassPass pass = new ClassPass();
            // The ID is set before the dialog opens, because the dialog uses it to tell a new team
            // from one already in the event.
            pass.ID = group.GetNextIndex();
            using (FormPass form = new FormPass(group, pass))
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // The team joins the event only on OK; on cancel the new object is dropped.
                    group.Passes.Add(pass.ID, pass);
                    PassesChanged();
                }
        }

        private void EditPass()
        {
            if (listPasses.SelectedItems.Count == 0)
                return;
            // The dialog writes into the selected team object itself, so on OK only the
            // recomputation and redraw remain.
            using (FormPass form = new FormPass(group, (ClassPass)listPasses.SelectedItems[0].Tag))
                if (form.ShowDialog(this) == DialogResult.OK)
                    PassesChanged();
        }

        private void DeletePass()
        {
            if (listPasses.SelectedItems.Count == 0)
                return;
            // Removes the team at once, without asking; the row's Tag gives the team, and its ID
            // is the key.
            group.Passes.Remove(((ClassPass)listPasses.SelectedItems[0].Tag).ID);
            PassesChanged();
        }

        private void PassesChanged()
        {
            // Both rankings are recomputed, since any added, edited or removed team can change
            // places in either.
            group.CalcPlatz();
            group.CalcPlatzPasch();
            Changed();
            ShowPasses();
        }

        private void ShowRangliste(bool pasch)
        {
            // Recomputes only the ranking about to be shown, before its ordered teams are handed
            // to the dialog.
            if (pasch)
                group.CalcPlatzPasch();
            else
                group.CalcPlatz();
            using (FormRangliste form = new FormRangliste(pasch ? "Pasch-Rangliste" : "Rangliste", pasch ? group.GetPlatzPasch() : group.GetPlatz(), pasch))
                form.ShowDialog(this);
        }

        private void ShowLicence()
        {
            using (FormLicence form = new FormLicence())
                form.ShowDialog(this);
        }

        /// <summary>
        /// Asks whether to save unsaved changes; false when the user cancels, or cancels saving.
        /// </summary>
        private bool AskSave()
        {
            if (group.Saved)
                return true;
            switch (MessageBox.Show(this, "Sollen die Änderungen gespeichert werden?", "Schnalzen", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    // Saving may open Save As; cancelling that returns false, and the caller then
                    // stops too.
                    return SaveGroup();
                case DialogResult.No:
                    return true;
                default:
                    return false;
            }
        }

        private void NewGroup()
        {
            if (!AskSave())
                return;
            group = new ClassPassGroup();
            ShowGroup();
        }

        private void OpenGroup()
        {
            if (!AskSave())
                return;
            // Cancelling the file dialog leaves the current group in place, although AskSave may
            // already have saved it.
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = FileFilter;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    OpenFile(dialog.FileName);
            }
        }

        internal void OpenFile(string file)
        {
            // Reads into a separate group, so a missing or unreadable file leaves the current one
            // shown and unchanged.
            ClassPassGroup opened = new ClassPassGroup();
            try
            {
                // Open returns false for a missing file; read errors arrive as the exceptions
                // caught below.
                if (!opened.Open(file))
                {
                    MessageBox.Show(this, "Die Datei " + file + " wurde nicht gefunden.", "Schnalzen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            catch (Exception ex) when (ex is XmlException || ex is FormatException || ex is OverflowException)
            {
                // Only these three exception types are reported as an unreadable file; any other
                // exception propagates to the caller.
                MessageBox.Show(this, "Die Datei " + file + " konnte nicht gelesen werden: " + ex.Message, "Schnalzen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            group = opened;
            ShowGroup();
        }

        private bool SaveGroup()
        {
            if (group.Filename == "")
                return SaveGroupAs();
            group.Save();
            return true;
        }

        private bool SaveGroupAs()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = FileFilter;
                dialog.DefaultExt = "xml";
                // Returns false on cancel so that AskSave and its callers abort.
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return false;
                group.Save(dialog.FileName);
            }
            ShowTitle();
            return true;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing is cancelled when the user cancels the save question or the Save As dialog.
            e.Cancel = !AskSave();
            base.OnFormClosing(e);
        }
    }
}
