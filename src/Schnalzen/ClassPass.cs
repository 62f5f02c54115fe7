/*
 * Holds one entrant's judge scores: four seven-value arrays (Wertungen1 to Wertungen4) and a
 * seven-value Pasch array. Each total is computed from a sorted copy, so the stored arrays keep
 * their order. By default a total is the sum of the five middle values, dropping the lowest and
 * highest; passing true adds those two back. Wertung adds the four trimmed totals. WertungSort and
 * WertungPaschSort turn the totals into fixed-width text keys ending in the start number, so
 * comparing the strings orders entrants by total and then by the tie-breakers. Platz and
 * PlatzPasch are only stored here.
 */
namespace Schnalzen
{
    using System;

    public class ClassPass
    {
        private int id;
        private string name = "";
        private int platz;
        private int platzPasch;
        /// <summary>
        /// All five score arrays start with seven zeros, which matches the seven-slot copies the
        /// scoring methods sort.
        /// </summary>
        private float[] pasch = new float[7];
        private int startnummer;
        private float[] wertung1 = new float[7];
        private float[] wertung2 = new float[7];
        private float[] wertung3 = new float[7];
        private float[] wertung4 = new float[7];

        /// <summary>
        /// A replacement array with more than seven values makes the scoring CopyTo throw. With
        /// fewer values, the missing slots count as zero after copying.
        /// </summary>
        public float[] Pasch
        {
            get => 
                this.pasch;
            set
            {
                this.pasch = value;
            }
        }

        public int Platz
        {
            get => 
                this.platz;
            set
            {
                this.platz = value;
            }
        }

        public int PlatzPasch
        {
            get => 
                this.platzPasch;
            set
            {
                this.platzPasch = value;
            }
        }

        public int Startnummer
        {
            get => 
                this.startnummer;
            set
            {
                this.startnummer = value;
            }
        }

        public float[] Wertungen1
        {
            get => 
                this.wertung1;
            set
            {
                this.wertung1 = value;
            }
        }

        public float[] Wertungen2
        {
            get => 
                this.wertung2;
            set
            {
                this.wertung2 = value;
            }
        }

        public float[] Wertungen3
        {
            get => 
                this.wertung3;
            set
            {
                this.wertung3 = value;
            }
        }

        public float[] Wertungen4
        {
            get => 
                this.wertung4;
            set
            {
                this.wertung4 = value;
            }
        }

        public float WertungDG1() => 
            this.WertungDG1(false);

        /// <summary>
        /// Example: the values 5,6,7,7,8,8,9 drop 5 and 9 and give 36; with isAll true the result
        /// is 50. WertungDG2 to WertungDG4 and WertungPasch follow the same steps on their own
        /// arrays.
        /// </summary>
        public float WertungDG1(bool isAll)
        {
            float[] sorted = new float[7];
            this.wertung1.CopyTo(sorted, 0);
            Array.Sort<float>(sorted);
            float sum = sorted[1] + sorted[2] + sorted[3] + sorted[4] + sorted[5];
            if (isAll)
            {
                sum += sorted[0] + sorted[6];
            }
            return sum;
        }

        public float WertungDG2() => 
            this.WertungDG2(false);

        public float WertungDG2(bool isAll)
        {
            float[] sorted = new float[7];
            this.wertung2.CopyTo(sorted, 0);
            Array.Sort<float>(sorted);
            float sum = sorted[1] + sorted[2] + sorted[3] + sorted[4] + sorted[5];
            if (isAll)
            {
                sum += sorted[0] + sorted[6];
            }
            return sum;
        }

        public float WertungDG3() => 
            this.WertungDG3(false);

        public float WertungDG3(bool isAll)
        {
            float[] sorted = new float[7];
            this.wertung3.CopyTo(sorted, 0);
            Array.Sort<float>(sorted);
            float sum = sorted[1] + sorted[2] + sorted[3] + sorted[4] + sorted[5];
            if (isAll)
            {
                sum += sorted[0] + sorted[6];
            }
            return sum;
        }

        public float WertungDG4() => 
            this.WertungDG4(false);

        public float WertungDG4(bool isAll)
        {
            float[] sorted = new float[7];
            this.wertung4.CopyTo(sorted, 0);
            Array.Sort<float>(sorted);
            float sum = sorted[1] + sorted[2] + sorted[3] + sorted[4] + sorted[5];
            if (isAll)
            {
                sum += sorted[0] + sorted[6];
            }
            return sum;
        }

        public float Wertung() => 
            this.Wertung(false);

        /// <summary>
        /// Each dimension is trimmed separately before the four sums are added, so up to eight
        /// extreme values are left out in total.
        /// </summary>
        public float Wertung(bool isAll) => 
            this.WertungDG1(isAll) + this.WertungDG2(isAll) + this.WertungDG3(isAll) + this.WertungDG4(isAll);

        public float WertungPasch() => 
            this.WertungPasch(false);

        public float WertungPasch(bool isAll)
        {
            float[] sorted = new float[7];
            this.pasch.CopyTo(sorted, 0);
            Array.Sort<float>(sorted);
            float sum = sorted[1] + sorted[2] + sorted[3] + sorted[4] + sorted[5];
            if (isAll)
            {
                sum += sorted[0] + sorted[6];
            }
            return sum;
        }

        public string WertungPaschSort
        {
            get
            {
                // Scaling by ten keeps one decimal before the "0000" format drops the fraction.
                // For example, 36.5 becomes "0365".
                float scaled = this.WertungPasch() * 10f;
                string key = scaled.ToString("0000");
                scaled = this.WertungPasch(true) * 10f;
                // The key has the form trimmed, then untrimmed, then start number, each field four
                // characters wide. The widths line up only while each scaled value is between 0
                // and 9999.
                return (key + " " + scaled.ToString("0000") + " " + this.startnummer.ToString("0000"));
            }
        }

        public string WertungSort
        {
            get
            {
                float scaled = this.Wertung() * 10f;
                string key = scaled.ToString("0000");
                // The trimmed sum of the first and third dimensions is the first tie-breaker when
                // overall totals are equal.
                scaled = (this.WertungDG1(false) + this.WertungDG3(false)) * 10f;
                key = key + " " + scaled.ToString("0000");
                // The untrimmed total breaks any remaining ties. The start number comes last so
                // that each key is distinct.
                scaled = this.Wertung(true) * 10f;
                return (key + " " + scaled.ToString("0000") + " " + this.startnummer.ToString("0000"));
            }
        }

        public int ID
        {
            get => 
                this.id;
            set
            {
                this.id = value;
            }
        }

        public string Name
        {
            get => 
                this.name;
            set
            {
                this.name = value;
            }
        }
    }
}
