using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Windows.Forms;
/// <summary>
/// This class is an implementation of the 'IComparer' interface.
/// </summary>
public class ListViewColumnSorter : IComparer
{
    /// <summary>
    /// Specifies the column to be sorted
    /// </summary>
    private int ColumnToSort;
    /// <summary>
    /// Specifies the order in which to sort (i.e. 'Ascending').
    /// </summary>
    private SortOrder OrderOfSort;
    /// <summary>
    /// Case insensitive comparer object
    /// </summary>
    private CaseInsensitiveComparer ObjectCompare;
    /// <summary>
    /// Class constructor.  Initializes various elements
    /// </summary>
    public ListViewColumnSorter()
    {
        // Initialize the column to '0'
        ColumnToSort = 0;
        // Initialize the sort order to 'none'
        OrderOfSort = SortOrder.None;
        // Initialize the CaseInsensitiveComparer object
        ObjectCompare = new CaseInsensitiveComparer();
    }
    /// <summary>
    /// This method is inherited from the IComparer interface.  It compares the two objects passed, splitting the texts into letter and number parts.
    /// </summary>
    /// <param name="x">First object to be compared</param>
    /// <param name="y">Second object to be compared</param>
    /// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
    public int Compare(object x, object y)
    {
        // Items with fewer subitems than the sort column sort before all others, by their number
        // of subitems, so the order stays consistent.
        if (((ListViewItem)x).SubItems.Count - 1 < this.ColumnToSort || ((ListViewItem)y).SubItems.Count - 1 < this.ColumnToSort)
            return ((ListViewItem)x).SubItems.Count.CompareTo(((ListViewItem)y).SubItems.Count);
        string textX = ((ListViewItem)x).SubItems[ColumnToSort].Text;
        string textY = ((ListViewItem)y).SubItems[ColumnToSort].Text;
        // Each match is a run of non-digits followed by a run of digits, so "A10" splits into "A"
        // and "10" and compares as 10, not as text; this makes "A2" sort before "A10".
        Regex r = new Regex("(\\D*)(\\d*)"); // splits into letters+numbers
        Match mx = r.Match(textX);
        Match my = r.Match(textY);
        int result = 0;
        while (mx.Success || my.Success)
        {
            string sx = mx.Groups[1].Value;
            string sy = my.Groups[1].Value;
            // Letter parts use the culture-sensitive string comparison and are case-sensitive,
            // despite the CaseInsensitiveComparer field, which this method never calls.
            if ((result = sx.CompareTo(sy)) != 0)
                break;
            sx = mx.Groups[2].Value;
            sy = my.Groups[2].Value;
            // When either number part is empty, the empty one sorts first, e.g. "A" before "A5";
            // two empty parts mean both texts are spent at this point, so the loop moves on.
            if (sx == string.Empty || sy == string.Empty)
            {
                if ((result = sx.CompareTo(sy)) == 0)
                {
                    mx = mx.NextMatch();
                    my = my.NextMatch();
                    continue;
                }
                break;
            }
            // A digit run longer than 18 or 19 digits overflows long and makes long.Parse throw.
            long lx = long.Parse(sx), ly = long.Parse(sy);
            if ((result = lx.CompareTo(ly)) != 0)
                break;
            mx = mx.NextMatch();
            my = my.NextMatch();
        }
        // Descending reverses the result; Ascending and None keep it.
        return OrderOfSort == SortOrder.Descending ? -result : result;
    }
    /// <summary>
    /// Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
    /// </summary>
    public int SortColumn
    {
        set
        {
            ColumnToSort = value;
        }
        get
        {
            return ColumnToSort;
        }
    }
    /// <summary>
    /// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
    /// </summary>
    public SortOrder Order
    {
        set
        {
            OrderOfSort = value;
        }
        get
        {
            return OrderOfSort;
        }
    }
}
