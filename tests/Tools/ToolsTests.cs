/*
 * Exercises UI and crypto helpers through their public behaviour: a binding list and a list-view
 * comparer that sort rows, a cryptor built over RijndaelManaged, a two-page row cache fed by an
 * IDataRetriever, and a single-instance launcher. Each test builds its own inputs, except that
 * Probe.Started is static and counts every Probe constructed in the process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using RallaRia.EIC.Tools.Crypto;
using RallaRia.EIC.Tools.UI;
using RallaRia.EIC.Tools.UI.Sorters;
using Xunit;

namespace RallaRia.Tests.Tools
{
    public class ToolsTests
    {
        public class Row
        {
            public string Name { get; set; }
        }

        [Fact]
        public void ListsSortByPropertyAndColumn()
        {
            // The null Name sits among the strings so the sort must place it; the asserts expect
            // null before any string when ascending.
            var list = new SortableBindingList<Row>(new[] { new Row { Name = "b" }, new Row(), new Row { Name = "a" } });
            int resets = 0;
            // Counts only Reset notifications; each ApplySort is expected to raise exactly one,
            // giving the 2 checked below.
            list.ListChanged += (s, e) => resets += e.ListChangedType == ListChangedType.Reset ? 1 : 0;
            var name = TypeDescriptor.GetProperties(typeof(Row))["Name"];
            ((IBindingList)list).ApplySort(name, ListSortDirection.Ascending);
            Assert.Equal(new[] { null, "a", "b" }, list.Select(r => r.Name));
            ((IBindingList)list).ApplySort(name, ListSortDirection.Descending);
            Assert.Equal(new[] { "b", "a", null }, list.Select(r => r.Name));
            Assert.True(((IBindingList)list).IsSorted);
            Assert.Equal(2, resets);

            // Column 1 holds the sub-item texts b, c, a; ascending orders them a, b, c, so the
            // item texts read 3, 2, 1, and descending reverses that.
            var items = new[] { "2|b", "1|c", "3|a" }.Select(t => new ListViewItem(t.Split('|'))).ToArray();
            var sorter = new ListViewColumnSorter { ColumnIndex = 1, SortDirection = ListSortDirection.Ascending };
            Array.Sort(items, sorter);
            Assert.Equal(new[] { "3", "2", "1" }, items.Select(i => i.Text));
            sorter.SortDirection = ListSortDirection.Descending;
            Array.Sort(items, sorter);
            Assert.Equal(new[] { "1", "2", "3" }, items.Select(i => i.Text));
        }

        class RijndaelCryptor : JdCryptor
        {
            /// <summary>
            /// The subclass only picks the algorithm; this constructor leaves key and IV to the
            /// base, so the round trip below uses one instance for both directions.
            /// </summary>
            public RijndaelCryptor() : base(new RijndaelManaged()) { }
            public RijndaelCryptor(byte[] iv, byte[] key) : base(iv, key, new RijndaelManaged()) { }
        }

        [Fact]
        public void CryptorRoundTrips()
        {
            byte[] key = Enumerable.Range(1, 32).Select(i => (byte)i).ToArray();
            byte[] iv = Enumerable.Range(50, 16).Select(i => (byte)i).ToArray();
            byte[] text = System.Text.Encoding.UTF8.GetBytes("field 12, 34.5 bu/ac");
            byte[] secret;
            using (var a = new RijndaelCryptor(iv, key))
            {
                secret = a.Encrypt(text);
                Assert.NotEqual(text, secret.Take(text.Length));
                // 20 UTF-8 bytes are expected to become 32, and below an empty input 16: the input
                // padded up to whole 16-byte blocks.
                Assert.Equal(32, secret.Length);
            }
            using (var b = new RijndaelCryptor(iv, key))
            {
                Assert.Equal(text, b.Decrypt(secret));
            }
            using (var c = new RijndaelCryptor())
            {
                Assert.Equal(text, c.Decrypt(c.Encrypt(text)));
                Assert.Equal(16, c.Encrypt(new byte[0]).Length);
            }
        }

        class Pages : IDataRetriever
        {
            public List<int> Calls = new List<int>();

            public DataTable Retrieve(int lowerPageBoundary, int rowsPerPage)
            {
                Calls.Add(lowerPageBoundary);
                var table = new DataTable();
                table.Columns.Add("Row", typeof(int));
                for (int i = 0; i < rowsPerPage; i++)
                {
                    // Each cell holds its own absolute row index, so a returned value shows which
                    // row the cache served.
                    table.Rows.Add(lowerPageBoundary + i);
                }
                return table;
            }
        }

        [Fact]
        public void GridCacheKeepsTwoPages()
        {
            var pages = new Pages();
            var cache = new DataGridCache(pages, 10);
            // Building the cache already fetches the first two pages, rows 0-9 and 10-19.
            Assert.Equal(new[] { 0, 10 }, pages.Calls);
            Assert.Equal(15, cache.Retrieve(15, 0));
            Assert.Equal(25, cache.Retrieve(25, 0));
            // page 0-9 was farther from row 25, so it made way for 20-29
            Assert.Equal(new[] { 0, 10, 20 }, pages.Calls);
            // Row 12 is still in the 10-19 page, but row 3 left with page 0-9, so exactly one new
            // request for boundary 0 follows.
            Assert.Equal(12, cache.Retrieve(12, 0));
            Assert.Equal(3, cache.Retrieve(3, 0));
            Assert.Equal(new[] { 0, 10, 20, 0 }, pages.Calls);
        }

        [Fact]
        public void GridCachesKeepTheirOwnPageSize()
        {
            var first = new DataGridCache(new Pages(), 10);
            var second = new DataGridCache(new Pages(), 5);
            // Row 15 lies on the page from 10 with 10 rows per page, row 7 on the page from 5 with
            // 5; both come back right only if each cache keeps its own size.
            Assert.Equal(15, first.Retrieve(15, 0));
            Assert.Equal(7, second.Retrieve(7, 0));
        }

        public class Probe : Form
        {
            public static int Started;

            public Probe()
            {
                Started++;
                Shown += (s, e) =>
                {
                    // a second start while this one runs finds the mutex taken and opens no window
                    var second = new Thread(() => SingleInstanceApp.ProxyMain(typeof(Probe), "rr013-no-such-process"));
                    second.Start();
                    second.Join();
                    Close();
                };
            }
        }

        [Fact]
        public void AppStartsOnlyOnce()
        {
            var first = new Thread(() => SingleInstanceApp.ProxyMain(typeof(Probe), "rr013-no-such-process"));
            // Windows Forms windows need a single-threaded apartment, so the launching thread is
            // set to STA before it starts.
            first.SetApartmentState(ApartmentState.STA);
            first.Start();
            // A 60-second limit makes a stuck launch fail the test instead of hanging it.
            Assert.True(first.Join(60000));
            // One construction means the launch started from inside Shown created no Probe.
            Assert.Equal(1, Probe.Started);
        }
    }
}
