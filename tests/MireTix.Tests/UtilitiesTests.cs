/*
 * Runs ZENTARELUtilities' workbook conversion and folder picker against real files and dialogs.
 * ClickInNextDialog answers each dialog and is set up before the call that opens it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static MireTix.Tests.Helpers;

namespace MireTix.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void ExcelToCSVWritesTheFirstSheetBesideTheWorkbook()
        {
            // A fresh temporary folder keeps the copied workbook and its CSV apart from other
            // runs.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string workbook = Path.Combine(folder, "shells.xlsx");
            File.Copy(Path.Combine("data", "shells.xlsx"), workbook);

            string csv = ZENTARELUtilities.ExcelToCSV(workbook);
            Assert.Equal(folder + "\\shells.csv", csv);
            // Fields holding a comma or quote are quoted and inner quotes are doubled, so Green
            // "glitter" is written as "Green ""glitter""".
            Assert.Equal(new[] { "Shell,Caliber,Effect", "Peony,75,Red", "Willow,100,\"Gold, silver\"", "Palm,125,\"Green \"\"glitter\"\"\"" }, File.ReadAllLines(csv));
            File.Delete(csv);

            // A file that is not a workbook makes the conversion show a message, which is answered
            // OK, and return an empty path.
            File.WriteAllText(workbook, "not a workbook");
            ClickInNextDialog("OK");
            Assert.Equal("", ZENTARELUtilities.ExcelToCSV(workbook));
        }

        [Fact]
        public void BrowseFolderReturnsTheChosenFolderOrNothing()
        {
            // Cancelling the folder dialog gives an empty string.
            ClickInNextDialog("Cancel");
            Assert.Equal("", ZENTARELUtilities.BrowseFolder());
            // the dialog's first folder under its root is the user's own
            ClickInNextDialog("OK", f => { TreeView tree = Find<TreeView>(f, v => true); tree.SelectedNode = tree.Nodes[0].Nodes[0]; });
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ZENTARELUtilities.BrowseFolder());
        }
    }
}
