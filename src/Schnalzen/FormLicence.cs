/*
 * Edits the licence name and key kept in the application settings. The constructor fills two text
 * boxes from the stored values. OK writes both back and saves them, while Abbrechen leaves the
 * stored values untouched.
 */
namespace Schnalzen
{
    using System;
    using System.Windows.Forms;
    using Schnalzen.Properties;

    /// <summary>
    /// Shows and changes the user's licence name and key; OK stores what is entered.
    /// </summary>
    public class FormLicence : Form
    {
        internal TextBox textName = new TextBox();
        internal TextBox textKey = new TextBox();

        public FormLicence()
        {
            Text = "Lizenz";
            TableLayoutPanel table = FormPass.NewTable(this, 2);
            textName.Width = 250;
            textKey.Width = 250;
            textName.Text = Settings.Default.LicenceName;
            textKey.Text = Settings.Default.LicenceKey;
            table.Controls.Add(FormPass.NewLabel("Lizenzname:"), 0, 0);
            table.Controls.Add(textName, 1, 0);
            table.Controls.Add(FormPass.NewLabel("Lizenzschlüssel:"), 0, 1);
            table.Controls.Add(textKey, 1, 1);
            // The buttons go in row 2, below the two field rows, and OK runs buttonOK_Click.
            FormPass.AddButtons(this, table, 2, buttonOK_Click);
        }

        internal void buttonOK_Click(object sender, EventArgs e)
        {
            Settings.Default.LicenceName = textName.Text;
            Settings.Default.LicenceKey = textKey.Text;
            // Save persists the settings so they survive a restart, and setting DialogResult then
            // closes the modal dialog.
            Settings.Default.Save();
            DialogResult = DialogResult.OK;
        }
    }
}
