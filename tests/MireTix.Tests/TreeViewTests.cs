/*
 * Checks ZENTARELTreeView by drawing a small node tree and then reading its private selection
 * areas and back-buffer pixels while mouse events expand, select, drag and hover nodes. The areas
 * list and the buffer are fetched once and read again after later events, so the test relies on
 * the view refilling that list and drawing into that bitmap. The second test checks how
 * XPGContainer spreads a read-only flag over property grid items.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using XtremePropertyGrid;
using Xunit;
using static MireTix.Tests.Helpers;

namespace MireTix.Tests
{
    public class TreeViewTests
    {
        /// <summary>
        /// Builds a node whose Text and Key are both the given text, with the given children in
        /// order.
        /// </summary>
        static ZENTARELTreeNode Node(string text, params ZENTARELTreeNode[] childs)
        {
            ZENTARELTreeNode node = new ZENTARELTreeNode();
            node.Text = node.Key = text;
            foreach (ZENTARELTreeNode child in childs)
                node.Childs.Add(child);
            return node;
        }

        [Fact]
        public void ShowsExpandsSelectsDragsAndHighlightsNodes()
        {
            ZENTARELTreeView tree = new ZENTARELTreeView();
            using (Form form = Show(tree, 300, 200))
            {
                ZENTARELTreeNode grandchild = Node("Star"), opening = Node("Opening", grandchild), music = Node("Music");
                ZENTARELTreeNode root = Node("Show", opening, music);
                // Expanding the root before assigning it shows its two children on the first draw.
                root.IsExpanded = true;
                tree.Root = root;
                Call(tree, "drawTreeView");
                List<ZENTARELTreeSelectionArea> areas = Get<List<ZENTARELTreeSelectionArea>>(tree, "selectionAreas");
                // Rows are 18 pixels apart and each level is indented 26 pixels: Show at (0,0),
                // Opening at (26,18), Music at (26,36).
                Assert.Equal(3, areas.Count);
                Assert.Equal(new[] { 0, 26, 26 }, areas.ConvertAll(a => a.X).ToArray());
                Assert.Equal(new[] { 0, 18, 36 }, areas.ConvertAll(a => a.Y).ToArray());
                // the dotted line from the root down to its first child
                Bitmap buffer = Get<Bitmap>(tree, "backBuffer");
                List<int> line = new List<int>();
                // The line is dotted, so only some pixels are dark gray; the test checks that at
                // least one in this stretch is.
                for (int y = 16; y <= 24; y++)
                    line.Add(buffer.GetPixel(8, y).ToArgb());
                Assert.Contains(Color.DarkGray.ToArgb(), line);

                // A press and release at (30,20) falls in Opening's row, from 18 to 36, and
                // expands it. Star is then inserted as area 2 at X 52, two indents in.
                Mouse(tree, "MouseDown", 30, 20);
                Mouse(tree, "MouseUp", 30, 20);
                Assert.True(opening.IsExpanded);
                Assert.Equal(4, areas.Count);
                Assert.Equal(52, areas[2].X);

                // Rows now run Show, Opening, Star, Music at Y 0, 18, 36, 54, so y 56 selects
                // Music.
                Mouse(tree, "MouseDown", 30, 56);
                Assert.Same(music, Get<ZENTARELTreeNode>(tree, "nodeSelected"));
                // Moving with the button held drags. Music's row, from x 26 and y 54, turns light
                // gray, and something is drawn near the pointer at (150,120). Releasing clears
                // that spot back to white.
                Mouse(tree, "MouseMove", 150, 120);
                Assert.Equal(Color.LightGray.ToArgb(), buffer.GetPixel(27, 55).ToArgb());
                Assert.NotEqual(Color.White.ToArgb(), buffer.GetPixel(160, 125).ToArgb());
                Mouse(tree, "MouseUp", 150, 120);
                Assert.Equal(Color.White.ToArgb(), buffer.GetPixel(160, 125).ToArgb());

                // Hovering over Star's row, from y 36 to 54 and from x 52, marks it as under the
                // mouse and paints it dark gray.
                Mouse(tree, "MouseMove", 60, 40);
                Assert.Same(grandchild, Get<ZENTARELTreeNode>(tree, "nodeMouseOver"));
                Assert.Equal(Color.DarkGray.ToArgb(), buffer.GetPixel(53, 37).ToArgb());

                // a node two levels down, expanded: the nodes after it are drawn below its children
                grandchild.Childs.Add(Node("Spark"));
                grandchild.IsExpanded = true;
                Call(tree, "drawTreeView");
                // With Spark under Star, the rows are Show, Opening, Star, Spark, Music, so Music
                // moves down to 4 × 18 = 72.
                Assert.Equal(72, areas.Find(a => a.Node == music).Y);

                // A press at the left of the root row toggles the root and collapses it.
                Mouse(tree, "MouseDown", 5, 2);
                Assert.False(root.IsExpanded);

                // shrunk to nothing, as in a minimized window, it keeps going and draws when grown again
                form.ClientSize = Size.Empty;
                form.ClientSize = new Size(300, 200);
                // With only the collapsed root left, the point (150,150) is plain white background
                // once the view is grown back.
                Assert.Equal(Color.White.ToArgb(), Get<Bitmap>(tree, "backBuffer").GetPixel(150, 150).ToArgb());
            }
        }

        [Fact]
        public void ReadOnlyIsSetOnEveryItemButCategoriesOfAllOrOneCategory()
        {
            XPGContainer container = new XPGContainer();
            PropertyGridItem shell = container.propertyGrid.AddCategory("Shell");
            PropertyGridItem name = shell.AddChildItem(PropertyItemType.PropertyItemString, "Name", "Peony");
            PropertyGridItem stars = shell.AddChildItem(PropertyItemType.PropertyItemCategory, "Stars", null);
            PropertyGridItem count = stars.AddChildItem(PropertyItemType.PropertyItemNumber, "Count", 3);
            PropertyGridItem cue = container.propertyGrid.AddCategory("Cue");
            PropertyGridItem time = cue.AddChildItem(PropertyItemType.PropertyItemNumber, "Time", 1);

            // Every non-category item, however deep, becomes read-only, while categories,
            // including the nested Stars, stay writable.
            container.SetReadOnlyToAllItems(true);
            Assert.True(name.ReadOnly && count.ReadOnly && time.ReadOnly);
            Assert.False(shell.ReadOnly || stars.ReadOnly || cue.ReadOnly);

            // Only the items under cue change; the items in Shell keep the earlier flag.
            container.SetReadOnlyToCategory(cue, false);
            Assert.False(time.ReadOnly);
            Assert.True(name.ReadOnly && count.ReadOnly);
        }
    }
}
