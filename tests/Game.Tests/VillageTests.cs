using System;
using System.Collections;
using System.Collections.Generic;
using COCLocalization;
using CSV;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class VillageTests : IDisposable
    {
        public void Dispose()
        {
            Engine.UnloadScene();
        }

        public class CsvRow
        {
            [Crucial] public string id;
            public int count;
            public float rate;
            public bool on;
            public string note;
        }

        // A table's rows come out as objects by column name: quoted cells keep their commas and
        // doubled quotes, and a row whose crucial cell is empty is dropped.
        [Fact]
        public void CsvRowsReadIntoObjectsByColumnName()
        {
            string csv = "note,id,count,rate,on\r\n\"a, \"\"b\"\"\",g1,3,1.5,1\r\nplain,,4,2,0\r\n,g3,5,0.25,0";

            List<CsvRow> rows = CSVReader.Instance.ReadCsvDiagram<CsvRow>(csv);

            Assert.Equal(2, rows.Count);
            Assert.Equal("a, \"b\"", rows[0].note);
            Assert.Equal(new object[] { "g1", 3, 1.5f, true }, new object[] { rows[0].id, rows[0].count, rows[0].rate, rows[0].on });
            Assert.Equal(new object[] { "g3", 5, 0.25f, false, null }, new object[] { rows[1].id, rows[1].count, rows[1].rate, rows[1].on, rows[1].note });

            List<Hashtable> table = CSVReader.Instance.ReadCsvDiagram(csv);
            Assert.Equal(3, table.Count);
            Assert.Equal("4", table[1]["count"]);
        }

        // Switching to TR puts TR's texts into L's fields; switching back restores the English ones.
        [Fact]
        public void LanguageSwitchToTrAndBack()
        {
            string english = L.BN_FARM;
            try
            {
                L.SetLanguage("TR");
                Assert.Equal(TR.BN_FARM, L.BN_FARM);
                Assert.NotEqual(english, L.BN_FARM);

                // CN has no texts: each field keeps what it held
                L.SetLanguage("CN");
                Assert.Equal(TR.BN_FARM, L.BN_FARM);
            }
            finally
            {
                L.SetLanguage("EN");
            }
            Assert.Equal(english, L.BN_FARM);
        }
    }
}
