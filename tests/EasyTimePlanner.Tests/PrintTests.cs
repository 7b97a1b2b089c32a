/*
 * Checks print preview paging and page setup through their menu items. PreviewPages fills pane 1
 * with a chosen number of tasks and puts one task in each other pane, clears the form's private
 * _printPages list and opens the preview. Its answer reads the page count from that list once the
 * preview has laid out the pages, and records the dialog's title in _previewTitle. The page setup
 * test only checks that the dialog opens and that Cancel leaves the margins alone.
 */
using System;
using System.Collections;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EasyTimePlanner.Tests
{
    public class PrintTests
    {
        /// <summary>
        /// Static because the answer that sets it runs inside App.Run, and the tests read it after
        /// PreviewPages returns.
        /// </summary>
        private static string _previewTitle;

        /// <summary>
        /// Opens Print preview with the given number of tasks in the top left quadrant, the first of
        /// them titled first, and returns how many pages it laid out; its title goes to _previewTitle.
        /// </summary>
        private static int PreviewPages(int tasks, string first = "task 0")
        {
            return App.Run(() =>
            {
                App.Pane(1).Bind(Enumerable.Range(0, tasks).Select(i => App.Task(i == 0 ? first : "task " + i)).ToArray());
                for (int n = 2; n <= 4; n++) App.Pane(n).Bind(new[] { App.Task("one") });
                // Mono lays the pages out on the preview's first paint: the answer waits for it.
                FieldInfo printPages = typeof(MainForm).GetField("_printPages", BindingFlags.NonPublic | BindingFlags.Instance);
                // Cleared so that a layout left from an earlier preview is not taken for this one.
                printPages.SetValue(App.Form, null);
                int pages = -1;
                Action<Form> answer = null;
                answer = f =>
                {
                    ICollection laidOut = (ICollection)printPages.GetValue(App.Form);
                    // Until the list exists, the answer hands itself back to App.Answer and
                    // returns without closing the preview.
                    if (laidOut == null)
                    {
                        App.Answer("PrintPreviewDialog", answer);
                        return;
                    }
                    pages = laidOut.Count;
                    _previewTitle = f.Text;
                    f.Close();
                };
                App.Answer("PrintPreviewDialog", answer);
                App.Get<ToolStripMenuItem>("miPrintPreview").PerformClick();
                // Stays -1 if the answer never saw a layout.
                return pages;
            });
        }

        [Fact]
        public void PreviewShowsOnePageForAFewTasksAndMoreWhenAQuadrantOverflowsUnderOneTitle()
        {
            string title = "Print preview - " + typeof(MainForm).Assembly.GetCustomAttribute<AssemblyProductAttribute>().Product;
            Assert.Equal(1, PreviewPages(3));
            Assert.Equal(title, _previewTitle);
            // 3 tasks fit on one page; 35 overflow the quadrant onto a second page that repeats
            // the same title.
            Assert.Equal(2, PreviewPages(35));
            Assert.Equal(title, _previewTitle);
        }

        [Fact]
        public void PreviewGivesATaskTallerThanAQuadrantAPageOfItsOwn()
        {
            // A first task of 2000 words is taller than a quadrant and gets a page of its own, so
            // two pages in all.
            Assert.Equal(2, PreviewPages(2, string.Join(" ", Enumerable.Repeat("word", 2000))));
        }

        [Fact]
        public void PageSetupOpensWithThePrinterAndCancelKeepsTheMargins()
        {
            // The dialog's PageSettings object is read before opening, so the check after Cancel
            // looks at the same margins.
            PageSettings page = App.Run(() => App.Get<PageSetupDialog>("pageSetupDialog").PageSettings);
            bool opened = false;
            App.Run(() =>
            {
                App.Answer(null, f => { opened = true; f.DialogResult = DialogResult.Cancel; });
                App.Get<ToolStripMenuItem>("miPrinterSetup").PerformClick();
            });
            Assert.True(opened);
            // The left margin is still 39 after Cancel.
            Assert.Equal(39, App.Run(() => page.Margins.Left));
        }
    }
}
