/*
 * Drives a PatternEditor over a one-pattern library whose "Ring" starts with a single dot at
 * (0.75, 0.5) of size 0.05. Tests press tools by calling private click handlers, drag on the
 * editor's picture box, and check the pattern's dots or pixels of its private back buffer. Dot
 * positions and sizes are fractions of the picture width W, so (0.75, 0.5) is drawn at (3W/4,
 * W/2). Each test builds a fresh editor and closes it in Dispose. A second class tests the
 * library, the config file reader and message lookup on their own.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Mono.Data.Sqlite;
using ZENTARELSupport;
using Xunit;
using static MireTix.Tests.Helpers;

namespace MireTix.Tests
{
    public class PatternEditorTests : IDisposable
    {
        PatternEditor editor = new PatternEditor();
        Pattern pattern;
        PictureBox picture;

        public PatternEditorTests()
        {
            PatternLibrary library = new PatternLibrary();
            library.AddPattern("Ring");
            pattern = library.GetPattern("Ring");
            pattern.AddDot(0.75f, 0.5f, 0.05f, "Peony");
            editor.SetParticles(new ArrayList { "Peony", "Willow" });
            editor.SetPatternLibrary(library);
            editor.SetPatternToEdit("Ring");
            editor.Run(false);
            editor.Width += 1;
            picture = Get<PictureBox>(editor, "pictureBox");
            Pump(300);
        }

        public void Dispose()
        {
            editor.Close();
        }

        T Field<T>(string name) { return Get<T>(editor, name); }
        /// <summary>
        /// The handler gets a null sender; Call matches it by its two parameters.
        /// </summary>
        void Press(string button) { Call(editor, button + "_ultraButton_Click", null, EventArgs.Empty); }
        /// <summary>
        /// Return on the text editor commits the typed value to the pattern.
        /// </summary>
        void Type(string editorName, string text) { Field<UltraTextEditor>(editorName).Text = text; Key(Field<UltraTextEditor>(editorName), Keys.Return); }
        int W { get { return picture.Width; } }
        /// <summary>
        /// Vertical pixel offset of the frame's first ring from the centre; for W = 400 it is 40 *
        /// 2 + 3 = 83.
        /// </summary>
        int Ring { get { return (int)(0.1f * W) * 2 + 3; } }
        /// <summary>
        /// Reads the editor's own buffer rather than the screen, so these checks work without the
        /// window being uncovered.
        /// </summary>
        Color Pixel(int x, int y) { return Field<Bitmap>("buffer").GetPixel(x, y); }

        /// <summary>
        /// Exactly one move between press and release, so every tool sees a start point and an end
        /// point.
        /// </summary>
        void Drag(int x1, int y1, int x2, int y2, MouseButtons button = MouseButtons.Left)
        {
            Call(picture, "OnMouseDown", new MouseEventArgs(button, 1, x1, y1, 0));
            Call(picture, "OnMouseMove", new MouseEventArgs(button, 0, x2, y2, 0));
            Call(picture, "OnMouseUp", new MouseEventArgs(button, 1, x2, y2, 0));
        }

        /// <summary>
        /// Raises the editor's repaint flag, then pumps messages for 300 ms before the buffer is
        /// read.
        /// </summary>
        void Repaint()
        {
            Set(editor, "needRepaint", true);
            Pump(300);
        }

        [Fact]
        public void ShowsThePatternItsLabelsAndRepaintsOnChange()
        {
            Assert.Equal("Ring", Field<Label>("patternNameV_ultraLabel").Text);
            Assert.Equal("1", Field<Label>("numberOfStars2_ultraLabel").Text);
            Assert.Equal("100", Field<UltraTextEditor>("baseCaliber_ultraTextEditor").Text);
            Assert.Equal("Stars Creation", Field<GroupBox>("Stars_groupBox").Text);
            Assert.Equal("Star Size:", Field<Label>("starSize_ultraLabel").Text);
            Assert.Equal("Eraser", Field<ToolTip>("toolTip1").GetToolTip(Field<Button>("rubber_ultraButton")));
            // One frame ring is drawn in magenta straight above the centre.
            Assert.Equal(Color.Magenta.ToArgb(), Pixel(W / 2, W / 2 - Ring).ToArgb());  // the first ring of the frame

            Press("pen");
            // A pen click adds a second dot, and the count label follows after the repaint.
            Drag(W / 4, W / 4, W / 4, W / 4);
            Pump(300);
            Assert.Equal("2", Field<Label>("numberOfStars2_ultraLabel").Text);
            Assert.Equal(Color.White.ToArgb(), Pixel(W / 4, W / 4).ToArgb());
        }

        [Fact]
        public void ToolsDrawDotsThatNeverOverlap()
        {
            // Clicking colour box 2 makes it the current slot, shown by its Fixed3D border.
            // Writing colors[2] directly sets what new dots get in that slot.
            Call(Field<PictureBox>("color2_pictureBox"), "OnClick", EventArgs.Empty);
            Assert.Equal(BorderStyle.Fixed3D, Field<PictureBox>("color2_pictureBox").BorderStyle);
            Field<int[]>("colors")[2] = 0x00ff00;
            Type("tailLength_ultraTextEditor", "4");

            Press("pen");
            // A 2-pixel drag with the pen still adds just one dot.
            Drag(W / 4, W / 4, W / 4 + 2, W / 4);
            PatternDot pen = pattern.GetDot(1);
            Assert.Equal(2, pattern.GetDotCount());
            // At base caliber 100 the pen dot is 0.1; at caliber 50 it becomes 0.2 (checked at the
            // end of this test).
            Assert.Equal(0.1f, pen.size, 3);
            Assert.Equal(new[] { "Peony", "4" }, new[] { pen.particleType, pen.tailLength.ToString() });
            Assert.Equal(new[] { 0xffffff, 0, 0x00ff00 }, new[] { pen.colors[0], pen.colors[1], pen.colors[2] });

            pattern.ClearDots();
            Press("line");
            Drag(W / 10, W / 10, W / 10 + W * 45 / 100, W / 10);       // 0.45 long: 4 steps of 0.11
            Assert.Equal(5, pattern.GetDotCount());
            // The four steps split 0.45 evenly into 0.1125 each, so the second dot is at 0.1 +
            // 0.1125 = 0.2125.
            Assert.Equal(0.2125f, pattern.GetDot(1).x, 2);

            Press("deleteAllStars");
            Press("circle");
            // Radius 0.3 around the centre; every dot is checked to lie 0.3 from (0.5, 0.5), to
            // one decimal place.
            Drag(W / 2, W / 2, W / 2 + W * 3 / 10, W / 2);
            int circle = pattern.GetDotCount();
            Assert.InRange(circle, 16, 17);                              // 2 pi 0.3 / 0.11
            for (int i = 0; i < circle; i++)
                Assert.Equal(0.3f, (float)Math.Sqrt(Math.Pow(pattern.GetDot(i).x - 0.5, 2) + Math.Pow(pattern.GetDot(i).y - 0.5, 2)), 1);

            Press("deleteAllStars");
            Press("polygon");
            // Left clicks add polygon corners and the right click ends the polygon; one 0.45 edge
            // gets the same 5 dots as the line.
            Drag(W / 10, W / 10, W / 10, W / 10);
            Drag(W / 10 + W * 45 / 100, W / 10, W / 10 + W * 45 / 100, W / 10, MouseButtons.Right);
            Assert.Equal(5, pattern.GetDotCount());

            Press("deleteAllStars");
            // A large dot sits in the middle, and a fill from the corner must add dots around it
            // without covering it or each other.
            pattern.AddDot(0.5f, 0.5f, 0.5f, "Willow");
            Press("fill");
            Drag(5, 5, 5, 5);
            int filled = pattern.GetDotCount();
            Assert.True(filled > 20);
            for (int i = 1; i < filled; i++)
                Assert.False(Overlaps(i));

            Press("rubber");
            Drag(W / 2, W / 2, W / 2, W / 2);
            // The eraser at the centre removes only the large dot.
            Assert.Equal(filled - 1, pattern.GetDotCount());
            Assert.Equal(-1, pattern.GetDotFromPosition(0.5f, 0.5f));

            Type("baseCaliber_ultraTextEditor", "50");
            Assert.Equal(50, pattern.BuiltCaliber);
            Press("deleteAllStars");
            Assert.Equal(0, pattern.GetDotCount());
            Press("pen");
            Drag(W / 2, W / 2, W / 2, W / 2);
            Assert.Equal(0.2f, pattern.GetDot(0).size, 3);
        }

        /// <summary>
        /// Sizes are diameters, so two dots overlap when their centres are closer than half the sum
        /// of their sizes; the 0.001 margin absorbs float rounding. Each dot is checked only
        /// against earlier ones.
        /// </summary>
        bool Overlaps(int index)
        {
            PatternDot d = pattern.GetDot(index);
            for (int j = 0; j < index; j++)
            {
                PatternDot o = pattern.GetDot(j);
                if (Math.Sqrt((d.x - o.x) * (d.x - o.x) + (d.y - o.y) * (d.y - o.y)) < (d.size + o.size) / 2 - 0.001)
                    return true;
            }
            return false;
        }

        [Fact]
        public void SelectionShowsAndChangesTheDot()
        {
            PatternDot dot = pattern.GetDot(0);
            dot.tailLength = 3;
            dot.colors[1] = 0x0000ff;
            Press("selection");
            // Clicking at (3W/4, W/2) hits dot 0. The size box shows size × 100, so 0.05 reads "5"
            // and typing "8" later gives 0.08.
            Drag(W * 3 / 4, W / 2, W * 3 / 4, W / 2);
            Assert.Equal(0, Field<int>("selectedDotPos"));
            Assert.Equal("5", Field<UltraTextEditor>("starSize2_ultraTextEditor").Text);
            Assert.Equal("3", Field<UltraTextEditor>("tailLength2_ultraTextEditor").Text);
            Assert.Equal("Peony", Field<ComboBox>("starType2_comboBox").Text);
            // colors[1] set to 0x0000ff shows as blue in colour box 1.
            Assert.Equal(Color.Blue.ToArgb(), Field<PictureBox>("currentColor1_pictureBox").BackColor.ToArgb());

            Type("starSize2_ultraTextEditor", "8");
            Type("tailLength2_ultraTextEditor", "6");
            Field<ComboBox>("starType2_comboBox").SelectedItem = "Willow";
            Assert.Equal(0.08f, dot.size, 3);
            Assert.Equal(6, dot.tailLength);
            Assert.Equal("Willow", dot.particleType);
            Drag(W * 3 / 4, W / 2, W * 3 / 4, W / 2);
            // Selecting again still leaves each particle type listed once.
            Assert.Equal(2, Field<ComboBox>("starType2_comboBox").Items.Count);    // each particle type once
            Assert.Equal("Willow", dot.particleType);

            // A click on an empty spot clears the selection and blanks the size box.
            Drag(5, 5, 5, 5);
            Assert.Equal(-1, Field<int>("selectedDotPos"));
            Assert.Equal("", Field<UltraTextEditor>("starSize2_ultraTextEditor").Text);

            // whenever the eraser deletes a star, nothing is selected: here the first of two, the second selected
            pattern.AddDot(0.25f, 0.5f, 0.05f, "Peony");
            // Selects the dot added at (0.25, 0.5), which is index 1.
            Drag(W / 4, W / 2, W / 4, W / 2);
            Assert.Equal(1, Field<int>("selectedDotPos"));
            Press("rubber");
            Drag(W * 3 / 4, W / 2, W * 3 / 4, W / 2);
            Assert.Equal(1, pattern.GetDotCount());
            Assert.Equal(-1, Field<int>("selectedDotPos"));
            // Repainting with the selection cleared must still work.
            Repaint();

            // and the same, erased as the mouse moves
            pattern.AddDot(0.75f, 0.5f, 0.05f, "Peony");
            Press("selection");
            Drag(W * 3 / 4, W / 2, W * 3 / 4, W / 2);
            Assert.Equal(1, Field<int>("selectedDotPos"));
            Press("rubber");
            // The drag starts on an empty corner and erases dot 0 at (0.25, 0.5) while moving,
            // leaving only the dot added just before.
            Drag(5, 5, W / 4, W / 2);
            Assert.Equal(1, pattern.GetDotCount());
            Assert.Equal(-1, Field<int>("selectedDotPos"));
            Repaint();
        }

        /// <summary>
        /// Fills the dialog's editable combo box, its file name field, before pressing the named
        /// button. It must be armed before the Press that opens the dialog.
        /// </summary>
        static void ChooseFile(string file, string button)
        {
            ClickInNextDialog(button, f => Find<ComboBox>(f, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file);
        }

        [Fact]
        public void ImagesShowPickAndPlotAndThePatternSavesAsABitmap()
        {
            // A 20×20 image that is red on top and lime below.
            string image = Path.GetTempFileName() + ".bmp";
            Bitmap halves = new Bitmap(20, 20);
            using (Graphics g = Graphics.FromImage(halves))
            {
                g.Clear(Color.Red);
                g.FillRectangle(Brushes.Lime, 0, 10, 20, 10);
            }
            halves.Save(image);

            ChooseFile(image, "Open");
            Press("openImage");
            Assert.True(Field<CheckBox>("displayImage_checkBox").Checked);
            Repaint();
            // The image is stretched over the picture, so a point in its lower half is lime.
            Assert.Equal(Color.Lime.ToArgb(), Pixel(W / 4, W * 3 / 4).ToArgb());

            Call(Field<PictureBox>("color3_pictureBox"), "OnClick", EventArgs.Empty);
            Press("pickFromImage");
            Drag(5, W - 5, 5, W - 5);
            // A pick near the bottom-left corner stores lime in colour slot 3, the slot selected
            // just before.
            Assert.Equal(0x00ff00, Field<int[]>("colors")[3]);

            pattern.ClearDots();
            Press("plotImage");
            int plotted = pattern.GetDotCount();
            int row = W / ((int)(0.1f * W) + 2);                           // stars of 0.1, (sx+2) px apart or more: none refused
            // For W = 400: dots are 40 pixels wide, the spacing is 42, 400 / 42 = 9 per row, so 81
            // dots. The first dot takes red from the top, and the last takes lime from the bottom.
            Assert.Equal(row * row, plotted);
            Assert.Equal(0xff0000, pattern.GetDot(0).colors[0]);
            Assert.Equal(0x00ff00, pattern.GetDot(plotted - 1).colors[0]);

            Field<CheckBox>("displayImage_checkBox").Checked = false;
            string saved = Path.GetTempFileName() + ".bmp";
            ChooseFile(saved, "Save");
            Press("saveBitmap");
            using (Bitmap written = new Bitmap(saved))
                Assert.Equal(Color.Red.ToArgb(), written.GetPixel(W / 18, W / 18).ToArgb());
            // The file starts with the "BM" signature of a BMP file.
            Assert.Equal("BM", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(saved), 0, 2));
        }

        [Fact]
        public void ExportAsScxWritesAnEventPerDot()
        {
            pattern.AddDot(0.5f, 0.25f, 0.05f, "Peony");
            string scx = Path.GetTempFileName();
            // Fills the export dialog before its OK button is clicked; the shooting height typed
            // here comes back as CAL.
            ClickInNextDialog("OK", f =>
            {
                ExportingForm dialog = (ExportingForm)f;
                dialog.destinationFilename_ultraTextEditor.Text = scx;
                dialog.patternWidth_ultraTextEditor.Text = "100";
                dialog.patternHeight_ultraTextEditor.Text = "100";
                dialog.shootingHeight_ultraTextEditor.Text = "150";
                dialog.mm_ultraTextEditor.Text = "2";
                dialog.pos_ultraTextEditor.Text = "7";
                dialog.visualReference_ultraTextEditor.Text = "ring";
            });
            Press("saveAsScx");

            using (SqliteConnection c = new SqliteConnection("Data Source=" + scx))
            {
                c.Open();
                // One EVENTS row per dot, in dot order: the starting dot at (0.75, 0.5), then the
                // one at (0.5, 0.25).
                SqliteDataReader r = new SqliteCommand("SELECT PAN, TILT, MM, POS, QTY, CAL, VISUALREFERENCE FROM EVENTS", c).ExecuteReader();
                Assert.True(r.Read());
                Assert.Equal("0 80 2 7 1 150 ring", string.Join(" ", new[] { r[0], r[1], r[2], r[3], r[4], r[5], r[6] }));
                Assert.True(r.Read());
                Assert.Equal("271 80", r[0] + " " + r[1]);          // the code's pi, as a float, rounds -90 to -89
                Assert.False(r.Read());
            }
        }

        /// <summary>
        /// Counts white pixels in the 16×16 buffer square whose top-left corner is (x, y).
        /// </summary>
        int WhitePixels(int x, int y)
        {
            int count = 0;
            for (int i = 0; i < 16; i++)
                for (int j = 0; j < 16; j++)
                    if (Pixel(x + i, y + j).ToArgb() == Color.White.ToArgb())
                        count++;
            return count;
        }

        [Fact]
        public void WithoutAPatternItRepaintsAndItsToolsChangeNothing()
        {
            // With no pattern found, the name label goes blank, but the test's pattern field still
            // holds Ring. That lets the test show that the tools below leave Ring's one dot
            // untouched.
            editor.SetPatternToEdit("No such pattern");
            Field<CheckBox>("displayGrid_checkBox").Checked = true;
            Call(editor, "RefreshPattern");                 // with the circular frame, on by default, and the grid
            Assert.Equal("", Field<Label>("patternNameV_ultraLabel").Text);

            // A tiny back image gives plotImage something to work on even though there is no
            // pattern.
            Set(editor, "backBitmap", new Bitmap(8, 8));
            Press("plotImage");
            Press("deleteAllStars");
            Type("baseCaliber_ultraTextEditor", "50");
            Call(Field<UltraTextEditor>("baseCaliber_ultraTextEditor"), "OnLeave", EventArgs.Empty);
            Assert.Equal(1, pattern.GetDotCount());
        }

        [Fact]
        public void DisplayBoxesShowAndHideTheirDrawings()
        {
            Field<CheckBox>("displayCircularFrame_checkBox").Checked = false;
            Repaint();
            // With the frame off, the ring's spot stays black.
            Assert.Equal(Color.Black.ToArgb(), Pixel(W / 2, W / 2 - Ring).ToArgb());

            Field<CheckBox>("displayGrid_checkBox").Checked = true;
            Repaint();
            // The grid draws magenta lines, one of them at x = W / 10.
            Assert.Equal(Color.Magenta.ToArgb(), Pixel(W / 10, 2).ToArgb());

            // the number of the star at its top left corner, in white
            int x = W * 3 / 4 - W / 40 - 4, y = W / 2 - W / 40 - 4;
            // The star at (0.75, 0.5) with size 0.05 has a radius of W / 40; the square starts 4
            // more pixels up and to the left of its top-left edge.
            Assert.Equal(0, WhitePixels(x, y));
            Field<CheckBox>("displayNumbers_checkBox").Checked = true;
            Repaint();
            Assert.True(WhitePixels(x, y) > 0);
        }
    }
}

namespace MireTix.Tests
{
    /// <summary>
    /// Tests the pattern library and dot lookups without a window, along with the config file
    /// reader, number parsing and message lookup.
    /// </summary>
    public class PatternLibraryTests
    {
        [Fact]
        public void LibraryFindsPatternsAndDotsAndSettingsChooseTheLanguage()
        {
            PatternLibrary library = new PatternLibrary();
            library.AddPattern("A");
            library.AddPattern("B");
            Assert.Equal(1, library.GetPatternIndex("B"));
            Assert.Null(library.GetPattern("C"));
            Pattern replaced = new Pattern { Name = "B2" };
            // SetPattern replaces the entry at index 1, which is then found by its new name.
            library.SetPattern(1, replaced);
            Assert.Same(replaced, library.GetPattern("B2"));

            Pattern p = library.GetPattern(0);
            // AddDot returns the new dot's index, so the two calls return 0 and 1.
            Assert.Equal(1, p.AddDot(0.5f, 0.5f, 0.2f, "x") + p.AddDot(0.55f, 0.5f, 0.1f, "y"));
            // At x = 0.58 both dots cover the point (dot 0 spans 0.4 to 0.6 and dot 1 spans 0.5 to
            // 0.6), and the later dot wins. At x = 0.42 only dot 0 covers it, and at x = 0.8
            // neither does.
            Assert.Equal(1, p.GetDotFromPosition(0.58f, 0.5f));   // the topmost
            Assert.Equal(0, p.GetDotFromPosition(0.42f, 0.5f));
            Assert.Equal(-1, p.GetDotFromPosition(0.8f, 0.5f));
            Assert.True(p.CheckDot(0.7f, 0.5f, 0.11f));           // would cover the edge of a dot
            Assert.False(p.CheckDot(0.7f, 0.5f, 0.09f));
            // Text that is not a number gives 0 instead of throwing.
            Assert.Equal(0, General.ToInt32("x"));
            Assert.Equal(12, General.ToInt32("12"));

            string cfg = Path.GetTempFileName();
            File.WriteAllLines(cfg, new[] { "language = fr", "other=1" });
            VisualConfigFile config = new VisualConfigFile();
            config.Load(cfg);
            // Spaces around "=" are trimmed from both the key and the value.
            Assert.Equal("fr", config.GetValue("language"));
            config.Load(cfg + ".missing");
            // Loading a missing file leaves no values, and an unknown key reads as "".
            Assert.Equal("", config.GetValue("language"));

            Localization.SDLocalization.MsgTexts messages = new Localization.SDLocalization.MsgTexts();
            messages.messageFileName = "PatternEditorMessages";
            // An unknown language still finds the English text.
            messages.language("no such language");
            Assert.Equal("Eraser", messages.getMessage("Eraser_Tooltip"));
            messages.language("fr");
            Assert.Equal("Eraser", messages.getMessage("Eraser_Tooltip"));   // English until a French satellite ships
        }
    }
}
