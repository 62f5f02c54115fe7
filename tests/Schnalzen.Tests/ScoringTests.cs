/*
 * Checks ClassPass scoring, ClassPassGroup ranking and the file round trip on small hand-built
 * teams. NewPass gives every mark of a round the same value, so totals are easy to work out.
 */
namespace Schnalzen.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using Xunit;

    public class ScoringTests
    {
        internal static ClassPass NewPass(int id, string name, int startnummer, float round1, float round2, float pasch)
        {
            ClassPass pass = new ClassPass();
            pass.ID = id;
            pass.Name = name;
            pass.Startnummer = startnummer;
            // Round 1, round 2 and Pasch get seven equal marks, while rounds 3 and 4 keep what
            // ClassPass starts with. For example, round1 4 gives a round 1 score of 5 × 4 = 20.
            for (int i = 0; i < 7; i++)
            {
                pass.Wertungen1[i] = round1;
                pass.Wertungen2[i] = round2;
                pass.Pasch[i] = pasch;
            }
            return pass;
        }

        [Fact]
        public void MiddleFiveMarksCount()
        {
            ClassPass pass = NewPass(0, "A", 1, 0, 5, 0);
            pass.Wertungen1 = new float[] { 8, 9, 7, 9.5f, 8.5f, 9, 6 };
            pass.Pasch = new float[] { 1, 2, 3, 4, 5, 6, 7 };
            // Sorted, the marks are 6, 7, 8, 8.5, 9, 9, 9.5. Dropping the lowest and highest
            // leaves 7 + 8 + 8.5 + 9 + 9 = 41.5, while true counts all seven, giving 57.
            Assert.Equal(41.5f, pass.WertungDG1());
            Assert.Equal(57f, pass.WertungDG1(true));
            // The total is 41.5 plus round 2's 5 × 5 = 25; the Pasch keeps 2 to 6, which sum to
            // 20.
            Assert.Equal(66.5f, pass.Wertung());
            Assert.Equal(20f, pass.WertungPasch());
        }

        [Fact]
        public void RankingBreaksTieOnTotalByRoundsOneAndThree()
        {
            ClassPassGroup group = new ClassPassGroup();
            group.Passes.Add(0, NewPass(0, "Dritter", 1, 4, 4, 9));
            group.Passes.Add(1, NewPass(1, "Zweiter", 2, 4, 6, 1));
            group.Passes.Add(2, NewPass(2, "Erster", 3, 6, 4, 5));
            // Totals: Dritter 20 + 20 = 40, Zweiter 20 + 30 = 50, Erster 30 + 20 = 50, and the tie
            // at 50 goes to Erster with the higher round 1. Pasch: Dritter 45, Erster 25, Zweiter
            // 5.
            group.CalcPlatz();
            group.CalcPlatzPasch();
            Assert.Equal(new[] { 3, 2, 1 }, group.Passes.Values.Select(p => p.Platz));
            Assert.Equal(new[] { "Erster", "Zweiter", "Dritter" }, group.GetPlatz().Values.Select(p => p.Name));
            Assert.Equal(new[] { "Dritter", "Erster", "Zweiter" }, group.GetPlatzPasch().Values.Select(p => p.Name));
        }

        [Fact]
        public void EventWithFourRoundsSavesAndOpens()
        {
            ClassPassGroup group = new ClassPassGroup();
            group.Bezeichnung = "Preisschnalzen";
            group.Ort = "Salzburg";
            group.Datum = new DateTime(2026, 1, 25);
            group.Rounds = 4;
            ClassPass pass = NewPass(0, "Pass Süd", 7, 8, 8.5f, 9);
            pass.Wertungen3[6] = 7.5f;
            pass.Wertungen4[0] = 6.5f;
            group.Passes.Add(0, pass);
            string file = Path.GetTempFileName();
            group.Save(file);

            ClassPassGroup opened = new ClassPassGroup();
            Assert.True(opened.Open(file));
            Assert.Equal("Preisschnalzen", opened.Bezeichnung);
            Assert.Equal(new DateTime(2026, 1, 25), opened.Datum);
            Assert.Equal(4, opened.Rounds);
            ClassPass read = opened.Passes[0];
            Assert.Equal(new object[] { "Pass Süd", 7, 8.5f, 7.5f, 6.5f, 9f }, new object[] { read.Name, read.Startnummer, read.Wertungen2[3], read.Wertungen3[6], read.Wertungen4[0], read.Pasch[0] });
            File.Delete(file);
            // Open reports a missing file by returning false.
            Assert.False(opened.Open(file));
        }
    }
}
