/*
 * Edits one team in a modal dialog and provides the layout helpers that FormLicence shares. The
 * constructor gathers the team's round arrays up to the event's Rounds plus its Pasch array. It
 * gives each of their seven marks a text box and offers only start numbers that are free or the
 * team's own. OK parses every box first, and only then writes the name, start number and marks
 * into the team, changing its arrays in place.
 */
namespace Schnalzen
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Edits one team: its name, its start number and the seven marks of each round and of the
    /// Pasch round. The team is changed only on OK, and only when every mark is a number.
    /// </summary>
    public class FormPass : Form
    {
        /// <summary>
        /// The team being edited; it is written only in buttonOK_Click.
        /// </summary>
        private ClassPass pass;
        /// <summary>
        /// The team's mark arrays, one row of text boxes each: the rounds up to Rounds, then Pasch.
        /// </summary>
        private float[][] marks;
        internal TextBox textName = new TextBox();
        internal ComboBox comboStartnummer = new ComboBox();
        /// <summary>
        /// One text box per mark, indexed [row, mark], with rows as in marks.
        /// </summary>
        internal TextBox[,] textMarks;

        public FormPass(ClassPassGroup group, ClassPass pass)
        {
            this.pass = pass;
            Text = "Pass";
            float[][] rounds = { pass.Wertungen1, pass.Wertungen2, pass.Wertungen3, pass.Wertungen4 };
            marks = new float[group.Rounds + 1][];
            // Copies the first Rounds array references, not their values, so the rows are the
            // team's own arrays. For example, Rounds 3 puts Wertungen1 to 3 in rows 0 to 2 and
            // Pasch in row 3.
            Array.Copy(rounds, marks, group.Rounds);
            marks[group.Rounds] = pass.Pasch;
            textMarks = new TextBox[marks.Length, 7];

            TableLayoutPanel table = NewTable(this, 8);
            table.Controls.Add(NewLabel("Name:"), 0, 0);
            table.Controls.Add(textName, 1, 0);
            table.SetColumnSpan(textName, 7);
            textName.Dock = DockStyle.Fill;
            textName.Text = pass.Name;
            table.Controls.Add(NewLabel("Startnummer:"), 0, 1);
            table.Controls.Add(comboStartnummer, 1, 1);
            table.SetColumnSpan(comboStartnummer, 3);
            comboStartnummer.DropDownStyle = ComboBoxStyle.DropDownList;
            // The free numbers, and the team's own once it is in the event.
            foreach (KeyValuePair<int, bool> nummer in group.GetStartnummern())
                if (!nummer.Value || (group.Passes.ContainsKey(pass.ID) && nummer.Key == pass.Startnummer))
                    comboStartnummer.Items.Add(nummer.Key);
            // Selects the team's current number if it is offered; otherwise the first offered
            // number is taken, and with nothing offered, setting index 0 throws.
            comboStartnummer.SelectedItem = pass.Startnummer;
            if (comboStartnummer.SelectedIndex < 0)
                comboStartnummer.SelectedIndex = 0;
            for (int row = 0; row < marks.Length; row++)
            {
                // Mark rows start at table row 2, below the name and the start number.
                table.Controls.Add(NewLabel(row < group.Rounds ? (row + 1).ToString() + ". Durchgang:" : "Pasch:"), 0, row + 2);
                for (int i = 0; i < 7; i++)
                {
                    textMarks[row, i] = new TextBox();
                    textMarks[row, i].Width = 50;
                    // Shown in the current culture, which float.TryParse in buttonOK_Click also
                    // uses, so shown values parse back as numbers.
                    textMarks[row, i].Text = marks[row][i].ToString();
                    table.Controls.Add(textMarks[row, i], i + 1, row + 2);
                }
            }
            AddButtons(this, table, marks.Length + 2, buttonOK_Click);
        }

        internal static TableLayoutPanel NewTable(Form form, int columns)
        {
            form.AutoSize = true;
            form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.StartPosition = FormStartPosition.CenterParent;
            TableLayoutPanel table = new TableLayoutPanel();
            table.AutoSize = true;
            table.ColumnCount = columns;
            table.Padding = new Padding(6);
            form.Controls.Add(table);
            return table;
        }

        internal static Label NewLabel(string text)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            // Anchored left only, so the label sits at the left of its cell and is centred
            // vertically.
            label.Anchor = AnchorStyles.Left;
            return label;
        }

        /// <summary>
        /// Adds OK and Abbrechen below the table's last row; OK calls onOK, which closes the dialog
        /// by setting DialogResult.
        /// </summary>
        internal static void AddButtons(Form form, TableLayoutPanel table, int row, EventHandler onOK)
        {
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.AutoSize = true;
            buttons.Anchor = AnchorStyles.Right;
            Button buttonOK = new Button();
            buttonOK.Text = "OK";
            buttonOK.Click += onOK;
            Button buttonCancel = new Button();
            buttonCancel.Text = "Abbrechen";
            // Abbrechen closes the modal dialog with Cancel by itself, without running onOK. As
            // CancelButton it also answers Esc, and OK as AcceptButton answers Enter.
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttons.Controls.Add(buttonOK);
            buttons.Controls.Add(buttonCancel);
            table.Controls.Add(buttons, 0, row);
            // Spans every column, so the right anchor puts the buttons at the table's right edge.
            table.SetColumnSpan(buttons, table.ColumnCount);
            form.AcceptButton = buttonOK;
            form.CancelButton = buttonCancel;
        }

        internal void buttonOK_Click(object sender, EventArgs e)
        {
            // All boxes are parsed into this buffer before anything is written, so one bad entry
            // leaves the team untouched.
            float[,] values = new float[marks.Length, 7];
            for (int row = 0; row < marks.Length; row++)
                for (int i = 0; i < 7; i++)
                    if (!float.TryParse(textMarks[row, i].Text, out values[row, i]))
                    {
                        MessageBox.Show(this, "Die Wertung \"" + textMarks[row, i].Text + "\" ist keine Zahl.", "Schnalzen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        textMarks[row, i].Focus();
                        textMarks[row, i].SelectAll();
                        // The dialog stays open, with the bad entry focused and selected for
                        // correction.
                        return;
                    }
            pass.Name = textName.Text;
            pass.Startnummer = (int)comboStartnummer.SelectedItem;
            for (int row = 0; row < marks.Length; row++)
                for (int i = 0; i < 7; i++)
                    marks[row][i] = values[row, i];
            DialogResult = DialogResult.OK;
        }
    }
}
