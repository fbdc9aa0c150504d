/*
 * Tests VisualPropertyGrid and PlayerTimeline by showing them in a form and reaching their private
 * fields and handlers. For the grid, Start builds one category with Caliber, Effect, Color and a
 * chosen number of string rows. AreaOf repaints through the paint handler so the visible-area list
 * is current. ClickValue presses inside a row's value column to open its editor, which appears in
 * the rows panel under the name customControl, and value changes collect in changes. The timeline
 * tests let its ticks run and check the clock label, the marker pixel and a resource lookup.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using MireTix.PropertyGrid;
using Xunit;
using static MireTix.Tests.Helpers;

namespace MireTix.Tests
{
    public class VisualPropertyGridTests
    {
        VisualPropertyGrid grid = new VisualPropertyGrid();
        VisualPropertyGridItem shell, caliber, effect;
        List<VisualPropertyGridEventArgs> changes = new List<VisualPropertyGridEventArgs>();

        /// <summary>
        /// The left panel of the split container, where rows are drawn and mouse presses are sent.
        /// </summary>
        Control Panel { get { return Get<SplitContainer>(grid, "splitContainer").Panel1; } }

        /// <summary>
        /// The paint handler runs first so the list matches the current scroll and expansion. The
        /// result is null when the item has no visible area, for example after scrolling past it.
        /// </summary>
        VisualPropertyGridItemVisibleArea AreaOf(VisualPropertyGridItem item)
        {
            Call(grid, "categories_userControl_Paint", null, null);
            return Get<List<VisualPropertyGridItemVisibleArea>>(grid, "itemVisibleAreas").Find(a => a.Item == item);
        }

        /// <summary>
        /// Presses 30 pixels in from the right edge of the row and 4 below its top, inside the
        /// value column.
        /// </summary>
        void ClickValue(VisualPropertyGridItem item)
        {
            Rectangle r = AreaOf(item).VisibleArea;
            Mouse(Panel, "MouseDown", r.Right - 30, r.Top + 4);
        }

        Form Start(int rows)
        {
            grid.CategoryBackColor = Color.Navy;
            grid.ItemBackColor = Color.White;
            grid.ItemForeColor = Color.Black;
            shell = new VisualPropertyGridItem("Shell", "shell", "", VisualPropertyGridItemType.Category, null);
            caliber = new VisualPropertyGridItem("Caliber", "caliber", "", VisualPropertyGridItemType.Integer, 75);
            effect = new VisualPropertyGridItem("Effect", "effect", "", VisualPropertyGridItemType.Enumeration, 0);
            effect.EnumItems.AddRange(new[] { "Peony", "Willow" });
            shell.SubItems.Add(caliber);
            shell.SubItems.Add(effect);
            shell.SubItems.Add(new VisualPropertyGridItem("Color", "color", "", VisualPropertyGridItemType.Color, 0x102030));
            // Each extra row is a String item named Name0, Name1 and so on, with values n0, n1 and
            // so on, added so that thirty of them force scrolling.
            for (int i = 0; i < rows; i++)
                shell.SubItems.Add(new VisualPropertyGridItem("Name" + i, "name" + i, "", VisualPropertyGridItemType.String, "n" + i));
            grid.Categories.Add(shell);
            grid.OnValueChanged += e => changes.Add(e);
            return Show(grid, 300, 310);    // its rows panel is no whole number of rows high
        }

        [Fact]
        public void DrawsCollapsesScrollsAndDragsTheSeparator()
        {
            using (Form form = Start(30))
            {
                Bitmap buffer = Get<Bitmap>(grid, "backbuffer");
                Call(grid, "categories_userControl_Paint", null, null);
                // The category row is filled with CategoryBackColor right across, so a pixel near
                // the right edge of the top row is navy.
                Assert.Equal(Color.Navy.ToArgb(), buffer.GetPixel(buffer.Width - 30, 2).ToArgb());
                Assert.Equal(33, Get<List<VisualPropertyGridItemVisibleArea>>(grid, "itemVisibleAreas").Count);

                // the box left of the category collapses it, then the items fit and the scroll bar stops
                VScrollBar scroll = Get<VScrollBar>(grid, "vScrollBar");
                // A press at x 6, half a font height plus 2 pixels down, hits the expand box of
                // the category in the top row. The same click toggles it back.
                Mouse(Panel, "MouseDown", 6, grid.Font.Height / 2 + 2);
                Assert.False(shell.IsExpanded);
                Assert.False(scroll.Enabled);
                Mouse(Panel, "MouseDown", 6, grid.Font.Height / 2 + 2);
                Assert.True(shell.IsExpanded);
                Assert.True(scroll.Enabled);

                // Caliber's position before scrolling, to compare with the position after.
                int top = AreaOf(caliber).VisibleArea.Top;
                // the last value that the scroll bar's arrows reach is its Maximum
                Assert.Equal(scroll.Maximum, scroll.Maximum - scroll.LargeChange + 1);
                scroll.Value = scroll.Maximum;
                Assert.True(AreaOf(caliber) == null || AreaOf(caliber).VisibleArea.Top < top);
                // scrolled to the end, the last row is shown whole at the bottom of the panel
                Assert.InRange(AreaOf(shell.SubItems[shell.SubItems.Count - 1]).VisibleArea.Bottom, Panel.Height - grid.Font.Height - 5, Panel.Height);
                Assert.Equal(scroll.Maximum, scroll.Value);

                // The separator starts at half the width plus 2 pixels, for example 152 on a
                // 300-pixel grid, and a press there grabs it.
                int separator = (int)(grid.Size.Width * 0.5f + 2f);
                Mouse(Panel, "MouseDown", separator, 30);
                Mouse(Panel, "MouseMove", 90, 30);
                Mouse(Panel, "MouseUp", 90, 30);
                // The new position is kept as a fraction of the width, 90 divided by it, compared
                // to three decimals.
                Assert.Equal(90f / grid.Size.Width, Get<float>(grid, "valueSeparator"), 3);

                // shrunk to nothing, as in a minimized window, it keeps its buffer and goes on drawing
                grid.Dock = DockStyle.None;
                grid.Size = Size.Empty;
                grid.AllocateBackBuffer();
                Call(grid, "categories_userControl_Paint", null, null);
            }
        }

        [Fact]
        public void EditsNumbersRejectsTextAndChoosesEnumerations()
        {
            using (Form form = Start(0))
            {
                // The number editor opens with the current value. Return stores the text, raises
                // one event and removes the editor.
                ClickValue(caliber);
                TextBox box = (TextBox)Panel.Controls["customControl"];
                Assert.Equal("75", box.Text);
                box.Text = "90";
                Key(box, Keys.Return);
                Assert.Equal(90, caliber.Value);
                Assert.Same(caliber, Assert.Single(changes).Item);
                Assert.False(Panel.Controls.ContainsKey("customControl"));

                ClickValue(caliber);
                // Text that is not a number brings up a message, which is answered OK, and leaves
                // both the value and the event list unchanged.
                Panel.Controls["customControl"].Text = "ninety";
                ClickInNextDialog("OK");
                Key(Panel.Controls["customControl"], Keys.Return);
                Assert.Equal(90, caliber.Value);
                Assert.Single(changes);

                // a number past an Int32 is refused the same way
                ClickValue(caliber);
                // Int32.MaxValue is 2147483647, so 99999999999 cannot be stored.
                Panel.Controls["customControl"].Text = "99999999999";
                ClickInNextDialog("OK");
                Key(Panel.Controls["customControl"], Keys.Return);
                Assert.Equal(90, caliber.Value);

                ClickValue(effect);
                ComboBox combo = (ComboBox)Panel.Controls["customControl"];
                // The enumeration editor stores the new index as soon as the selection changes,
                // without Return.
                combo.SelectedIndex = 1;
                Assert.Equal(1, effect.Value);
                Assert.Equal("Willow", effect.GetEnumString());
                // An item made with the default constructor has entries but no value, so it gives
                // an empty string.
                VisualPropertyGridItem unset = new VisualPropertyGridItem();
                unset.EnumItems.Add("Peony");
                Assert.Equal("", unset.GetEnumString());
                // The two events are the caliber edit and the enumeration choice; the refused
                // texts raised none.
                Assert.Equal(2, changes.Count);
            }
        }
    }

    public class PlayerTimelineTests
    {
        [Fact]
        public void EachTickShowsTheTimeAndTheMarkerUntilDisabled()
        {
            PlayerTimeline timeline = new PlayerTimeline();
            using (Form form = Show(timeline, 400, 24))
            {
                // Times are in milliseconds: 7,200,000 is two hours, and 7,100,000 is 7,100
                // seconds, shown as 01:58:20.
                timeline.maxTime = 7200000;
                timeline.currentTime = 7100000;
                timeline.EnableTimeline();
                // Time is allowed for ticks to run before the label and buffer are read.
                Pump(400);
                Label label = Get<Label>(timeline, "currentTime_ultraLabel");
                Assert.Equal("01:58:20", label.Text);
                // the 16 px marker sits at 71/72 of the bar
                Panel bar = Get<Panel>(timeline, "panel1");
                // The bar is inset 10 pixels on each side, so the marker's column is 10 plus 71/72
                // of the remaining width.
                Assert.Equal(Color.Black.ToArgb(), timeline.backBuffer.GetPixel(10 + (bar.Width - 20) * 71 / 72, 12).ToArgb());

                // After disabling, a new time is not shown, and the label keeps its last text.
                timeline.DisableTimeline();
                timeline.currentTime = 0;
                Pump(300);
                Assert.Equal("01:58:20", label.Text);
            }
        }

        [Fact]
        public void ResourceManagerGivesTheTimelineMarker()
        {
            ResourceManager resources = new ResourceManager(typeof(PlayerTimeline));
            // The image stream stored under imageList1.ImageStream holds one image, and an unknown
            // name gives null.
            ImageListStreamer stream = (ImageListStreamer)MyResourceManager.GetResourceObject(resources, "imageList1.ImageStream");
            ImageList list = new ImageList();
            list.ImageStream = stream;
            Assert.Single(list.Images);
            Assert.Null(MyResourceManager.GetResourceObject(resources, "missing"));
        }
    }
}
