/*
 * Drives the real main window and its dialogs. Each test gets a fresh window with a three-round
 * file of four teams opened, and Dispose closes the window and deletes the file. Dialogs opened by
 * toolbar buttons are modal, so WhenShown polls with a timer that fires inside their message loop
 * and hands the dialog to the test's action. That action must close the dialog so that the click
 * returns.
 */
namespace Schnalzen.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Schnalzen.Properties;
    using Xunit;

    public class WindowTests : IDisposable
    {
        private string file = Path.GetTempFileName();
        private FormMain main = new FormMain();

        public WindowTests()
        {
            ClassPassGroup group = new ClassPassGroup();
            group.Rounds = 3;
            // Totals and Pasch: Pass 10 has 40 and 45, Pass 2 50 and 5, Pass 1 50 and 25, Pass 3
            // 10 and 5.
            group.Passes.Add(0, ScoringTests.NewPass(0, "Pass 10", 1, 4, 4, 9));
            group.Passes.Add(1, ScoringTests.NewPass(1, "Pass 2", 2, 4, 6, 1));
            group.Passes.Add(2, ScoringTests.NewPass(2, "Pass 1", 3, 6, 4, 5));
            group.Passes.Add(3, ScoringTests.NewPass(3, "Pass 3", 4, 1, 1, 1));
            group.Save(file);
            main.Show();
            main.OpenFile(file);
        }

        public void Dispose()
        {
            main.Dispose();
            File.Delete(file);
        }

        private string[] Column(ListView list, int column) =>
            list.Items.Cast<ListViewItem>().Select(item => item.SubItems[column].Text).ToArray();

        /// <summary>
        /// Clicks a toolbar button; act gets the dialog that it opens, once the dialog is shown.
        /// </summary>
        private void Click<T>(string button, Action<T> act) where T : Form =>
            WhenShown(() => main.toolStrip.Items.Cast<ToolStripItem>().First(item => item.Text == button).PerformClick(), act);

        /// <summary>
        /// Runs start; act gets the first form other than the main window, once it is shown.
        /// </summary>
        private void WhenShown<T>(Action start, Action<T> act) where T : Form
        {
            // A Windows Forms timer ticks on this thread, through the message loop that the modal
            // ShowDialog runs while start is still blocked in it.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(form => form != main);
                if (dialog == null || !dialog.Visible)
                    return;
                timer.Stop();
                act(dialog);
            };
            timer.Start();
            // Returns only after the dialog closes, so act must close it.
            start();
            timer.Dispose();
        }

        [Fact]
        public void MainWindowShowsTheTeamsOfAnOpenedFile()
        {
            // Three rounds give seven columns. Rows are expected in file order, and row 1, Pass 2,
            // totals 50.
            Assert.Equal("Schnalzen - " + Path.GetFileName(file), main.Text);
            Assert.Equal(3m, main.numericRounds.Value);
            Assert.Equal(new[] { "Startnummer", "Name", "1. Durchgang", "2. Durchgang", "3. Durchgang", "Gesamt", "Pasch" }, main.listPasses.Columns.Cast<ColumnHeader>().Select(c => c.Text));
            Assert.Equal(new[] { "Pass 10", "Pass 2", "Pass 1", "Pass 3" }, Column(main.listPasses, 1));
            Assert.Equal((50f).ToString("0.0"), Column(main.listPasses, 5)[1]);

            string text = null;
            // An unreadable file must leave the shown event, its title and its four rows in place.
            File.WriteAllText(file, "kein XML");
            WhenShown<Form>(() => main.OpenFile(file), message =>
            {
                text = message.Text;
                message.Close();
            });
            Assert.Equal("Schnalzen", text);
            Assert.Equal("Schnalzen - " + Path.GetFileName(file), main.Text);
            Assert.Equal(4, main.listPasses.Items.Count);
        }

        [Fact]
        public void ColumnSortsInNaturalOrderAndReversesOnSecondClick()
        {
            main.listPasses_ColumnClick(null, new ColumnClickEventArgs(1));
            // Natural order puts Pass 10 after Pass 3, and the second click on the same column
            // reverses the order.
            Assert.Equal(new[] { "Pass 1", "Pass 2", "Pass 3", "Pass 10" }, Column(main.listPasses, 1));
            main.listPasses_ColumnClick(null, new ColumnClickEventArgs(1));
            Assert.Equal(new[] { "Pass 10", "Pass 3", "Pass 2", "Pass 1" }, Column(main.listPasses, 1));
        }

        [Fact]
        public void TeamAddedInTheDialogShowsItsTotals()
        {
            Click<FormPass>("Pass hinzufügen", dialog =>
            {
                dialog.textName.Text = "Neu";
                for (int i = 0; i < 7; i++)
                    dialog.textMarks[2, i].Text = (i + 1).ToString();
                dialog.textMarks[3, 0].Text = "9";
                dialog.buttonOK_Click(null, EventArgs.Empty);
            });
            Click<FormPass>("Pass hinzufügen", dialog => ((Button)dialog.CancelButton).PerformClick());
            Assert.Equal(5, main.listPasses.Items.Count);
            ListViewItem added = main.listPasses.Items.Cast<ListViewItem>().Single(item => item.SubItems[1].Text == "Neu");
            string zero = 0f.ToString("0.0"), twenty = 20f.ToString("0.0");
            // Start number 0 is the first free one offered; rounds 1 and 2 score 0, so the total
            // equals round 3's 20.
            Assert.Equal(new[] { "0", "Neu", zero, zero, twenty, twenty, zero }, added.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
        }

        [Fact]
        public void DialogOffersTheFreeStartNumbersAndTheTeamsOwn()
        {
            ClassPassGroup group = new ClassPassGroup();
            group.Passes.Add(0, ScoringTests.NewPass(0, "A", 1, 0, 0, 0));
            group.Passes.Add(1, ScoringTests.NewPass(1, "B", 3, 0, 0, 0));
            // B's own 3 is offered with the free 0 and 2, while a new team, not yet in the event,
            // gets only the free ones.
            Assert.Equal(new object[] { 0, 2, 3 }, new FormPass(group, group.Passes[1]).comboStartnummer.Items.Cast<object>());
            ClassPass pass = ScoringTests.NewPass(group.GetNextIndex(), "", 1, 0, 0, 0);
            Assert.Equal(new object[] { 0, 2 }, new FormPass(group, pass).comboStartnummer.Items.Cast<object>());
        }

        [Fact]
        public void RanglisteListsThePlacesInOrderWithMedals()
        {
            ListViewItem[] items = null;
            Click<FormRangliste>("Rangliste", dialog =>
            {
                items = dialog.listPlatz.Items.Cast<ListViewItem>().ToArray();
                dialog.Close();
            });
            // Pass 1 and Pass 2 tie at 50, with Pass 1 ahead on round 1 with 30; then come Pass 10
            // with 40 and Pass 3 with 10. Only the first three places get medal images.
            Assert.Equal(new[] { "1", "2", "3", "4" }, items.Select(item => item.Text));
            Assert.Equal(new[] { "Pass 1", "Pass 2", "Pass 10", "Pass 3" }, items.Select(item => item.SubItems[2].Text));
            Assert.Equal(new[] { 0, 1, 2, -1 }, items.Select(item => item.ImageIndex));
        }

        [Fact]
        public void LicenceDialogStoresOnOkOnly()
        {
            // Keeps the stored licence so it can be put back at the end.
            string name = Settings.Default.LicenceName, key = Settings.Default.LicenceKey;
            Click<FormLicence>("Lizenz", dialog =>
            {
                dialog.textName.Text = "Verein";
                dialog.textKey.Text = "1234";
                dialog.buttonOK_Click(null, EventArgs.Empty);
            });
            Click<FormLicence>("Lizenz", dialog =>
            {
                dialog.textName.Text = "Anderer";
                ((Button)dialog.CancelButton).PerformClick();
            });
            // Reload reads the saved values, showing that OK saved and Abbrechen did not.
            Settings.Default.Reload();
            Assert.Equal(new[] { "Verein", "1234" }, new[] { Settings.Default.LicenceName, Settings.Default.LicenceKey });
            Settings.Default.LicenceName = name;
            Settings.Default.LicenceKey = key;
            Settings.Default.Save();
        }
    }
}
