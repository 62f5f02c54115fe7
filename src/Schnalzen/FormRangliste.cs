/*
 * Shows a ranking handed over by FormMain as a fixed list, one row per team in the ranking's key
 * order. Each row holds the place, start number, name and points. The pasch flag chooses whether
 * place and points come from the Pasch ranking or from the total.
 */
namespace Schnalzen
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Schnalzen.Properties;

    /// <summary>
    /// Lists a ranking, GetPlatz() or GetPlatzPasch(), in its order; places 1 to 3 get a medal.
    /// </summary>
    public class FormRangliste : Form
    {
        internal ListView listPlatz = new ListView();

        public FormRangliste(string title, SortedList<int, ClassPass> ranking, bool pasch)
        {
            Text = title;
            Width = 500;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            ImageList medals = new ImageList();
            medals.Images.Add(Resources.medal_gold_3);
            medals.Images.Add(Resources.medal_silver_3);
            // Image order matters: index 0 is gold, 1 is silver and 2 is bronze.
            medals.Images.Add(Resources.medal_bronze_3);
            listPlatz.SmallImageList = medals;
            listPlatz.Dock = DockStyle.Fill;
            listPlatz.View = View.Details;
            listPlatz.FullRowSelect = true;
            listPlatz.Columns.Add("Platz", 60);
            listPlatz.Columns.Add("Startnummer", 80);
            listPlatz.Columns.Add("Name", 200);
            listPlatz.Columns.Add("Punkte", 80);
            foreach (ClassPass pass in ranking.Values)
            {
                int platz = pasch ? pass.PlatzPasch : pass.Platz;
                // Places 1 to 3 map to images 0 to 2, e.g. place 2 gets silver; any higher place
                // gets -1, which means no image.
                ListViewItem item = new ListViewItem(platz.ToString(), platz <= 3 ? platz - 1 : -1);
                item.SubItems.Add(pass.Startnummer.ToString());
                item.SubItems.Add(pass.Name);
                item.SubItems.Add((pasch ? pass.WertungPasch() : pass.Wertung()).ToString("0.0"));
                listPlatz.Items.Add(item);
            }
            Controls.Add(listPlatz);
        }
    }
}
