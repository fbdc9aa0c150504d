/*
 * Exercises ZENTARELPropertyGrid by building a two-category tree of typed items in Start, showing
 * it in a form, and reaching the WinForms GridItem objects the grid produces with Find. Edits and
 * drop-down choices are driven through those grid items with Call and a ClickingService that
 * clicks instead of showing a drop-down. Every OnValueChanged event lands in the changes list,
 * which the tests read by index in the order of their edits. Two tests use the grid's item API
 * alone, without a form, to check keys, captions, searches, deletions and selections.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Xunit;
using static MireTix.Tests.Helpers;

namespace MireTix.Tests
{
    public class PropertyGridTests
    {
        /// <summary>
        /// A new grid and event list are built for each test, since xUnit creates a fresh instance
        /// of the class for every test method.
        /// </summary>
        ZENTARELPropertyGrid grid = new ZENTARELPropertyGrid();
        List<ZENTARELPropertyValueChangedEventArgs> changes = new List<ZENTARELPropertyValueChangedEventArgs>();
        /// <summary>
        /// Set by Start so tests can compare the event parent and the selections of the enum and
        /// bitmap-array items directly.
        /// </summary>
        ZENTARELPropertyGridItemEnum effect;
        ZENTARELPropertyGridItemBitmapArray icons;

        /// <summary>An editor service whose drop-down is clicked at a height, as a user does.</summary>
        class ClickingService : IWindowsFormsEditorService
        {
            /// <summary>
            /// Height in the drop-down control where the mouse press lands, chosen by each test to
            /// pick an entry.
            /// </summary>
            public int Y;
            public bool Closed;
            public void CloseDropDown() { Closed = true; }
            /// <summary>
            /// Instead of showing the control, presses the mouse on it at x 5 and the chosen Y, so
            /// the editor's selection code runs at once.
            /// </summary>
            public void DropDownControl(Control control) { Mouse(control, "MouseDown", 5, Y); }
            public DialogResult ShowDialog(Form dialog) { return DialogResult.Cancel; }
        }

        /// <summary>
        /// Builds Shell with items of several value types, an enum with its own sub-item Spread,
        /// and an integer Tail with a sub-item Length. It then builds Look with font, picture and
        /// bitmap-array items and a category-typed Stars holding Count. The handler is attached
        /// before RefreshCategories, and the caller disposes the returned form.
        /// </summary>
        Form Start()
        {
            ZENTARELPropertyGridItemCategory shell = grid.AddCategory("Shell", "", "The shell");
            ((ZENTARELPropertyGridItemInteger)shell.AddItem("Caliber", "", "Caliber in mm", ZENTARELPropertyGridItemType.Integer)).Value = 75;
            shell.AddItem("Delay", "", "", ZENTARELPropertyGridItemType.Float);
            shell.AddItem("Title", "", "", ZENTARELPropertyGridItemType.String);
            shell.AddItem("Crackling", "", "", ZENTARELPropertyGridItemType.Boolean);
            shell.AddItem("Color", "", "", ZENTARELPropertyGridItemType.Color);
            // Music is added with the extra true argument, and the drop-down test expects editing
            // it to raise OnInPlaceButtonDown.
            shell.AddItem("Music", "", "", ZENTARELPropertyGridItemType.String, true);
            effect = (ZENTARELPropertyGridItemEnum)shell.AddItem("Effect", "", "", ZENTARELPropertyGridItemType.Enum);
            effect.Add("Peony", "p");
            effect.Add("Willow", "w");
            // Selecting Peony first is why the grid shows Peony as Effect's value and why a click
            // on the second entry moves the index to 1.
            effect.SelectedIndex = 0;
            effect.AddItem("Spread", "", "", ZENTARELPropertyGridItemType.Integer);
            ZENTARELPropertyGridItem tail = shell.AddItem("Tail", "", "", ZENTARELPropertyGridItemType.Integer);
            tail.AddItem("Length", "", "", ZENTARELPropertyGridItemType.Integer);
            ZENTARELPropertyGridItemCategory look = grid.AddCategory("Look", "", "");
            look.AddItem("Font", "", "", ZENTARELPropertyGridItemType.Font);
            look.AddItem("Picture", "", "", ZENTARELPropertyGridItemType.Picture);
            icons = (ZENTARELPropertyGridItemBitmapArray)look.AddItem("Icon", "", "", ZENTARELPropertyGridItemType.BitmapArray);
            icons.AddBitmap(new Bitmap(4, 4), "Red", "red");
            icons.AddBitmap(new Bitmap(4, 4), "Blue", "blue");
            // With index 0 selected, the Icon row's value is the first bitmap object itself.
            icons.SelectedBitmapIndex = 0;
            ZENTARELPropertyGridItem stars = look.AddItem("Stars", "", "", ZENTARELPropertyGridItemType.Category);
            stars.AddItem("Count", "", "", ZENTARELPropertyGridItemType.Integer);
            // Events are appended in the order they are raised, so tests read changes[0],
            // changes[1] and so on in step with their edits.
            grid.OnValueChanged += e => changes.Add(e);
            grid.RefreshCategories();
            return Show(grid, 400, 500);
        }

        /// <summary>
        /// Climbs from the selected grid item to the root and searches down from there, so it only
        /// works once the shown grid has a selected item.
        /// </summary>
        GridItem Find(string label)
        {
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null)
                root = root.Parent;
            return Find(root, label);
        }

        /// <summary>
        /// Depth-first and pre-order: the item itself is checked before its children, and the first
        /// label match wins. Null means nothing in this subtree has the label.
        /// </summary>
        static GridItem Find(GridItem item, string label)
        {
            if (item.Label == label)
                return item;
            foreach (GridItem child in item.GridItems)
            {
                GridItem found = Find(child, label);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void ShowsEachItemUnderItsCategoryAndExpandsSubItems()
        {
            using (Form form = Start())
            {
                // Categories appear as WinForms category grid items, and each item hangs directly
                // under its own category.
                Assert.Equal(GridItemType.Category, Find("Shell").GridItemType);
                foreach (string label in new[] { "Caliber", "Delay", "Title", "Crackling", "Color", "Music", "Effect", "Tail" })
                    Assert.Same(Find("Shell"), Find(label).Parent);
                foreach (string label in new[] { "Font", "Picture", "Icon", "Stars" })
                    Assert.Same(Find("Look"), Find(label).Parent);
                Assert.Equal(75, Find("Caliber").Value);
                Assert.Equal("Caliber in mm", Find("Caliber").PropertyDescriptor.Description);
                Assert.Equal("Peony", Find("Effect").Value);
                // The Icon row's value is the very Bitmap instance that is selected, as
                // Assert.Same requires.
                Assert.Same(icons.GetBitmap(0).Bitmap, Find("Icon").Value);
                Assert.Same(Find("Tail"), Find("Length").Parent);
                Assert.Same(Find("Stars"), Find("Count").Parent);
                // A category-typed item inside a category shows as a read-only row while still
                // holding children.
                Assert.True(Find("Stars").PropertyDescriptor.IsReadOnly);
            }
        }

        [Fact]
        public void EditingStoresTheValueAndRaisesOnValueChangedWithTheParent()
        {
            using (Form form = Start())
            {
                // Goes through the grid item's SetValue, as the grid's editor would, so the test
                // sees the value reach the underlying item and raise the event. A top-level item
                // reports a null Parent.
                Call(Find("Caliber"), "SetValue", 90, null);
                Assert.Equal(90, ((ZENTARELPropertyGridItemInteger)grid.SearchItemByCaption("Caliber")).Value);
                Assert.Equal("Caliber", changes[0].Item.Caption);
                Assert.Null(changes[0].Parent);

                Call(Find("Length"), "SetValue", 4, null);
                Assert.Equal(4, ((ZENTARELPropertyGridItemInteger)grid.SearchItemByCaption("Length")).Value);
                Assert.Equal("Length", changes[1].Item.Caption);
                Assert.Equal("Tail", changes[1].Parent.Caption);

                // Effect is expanded before Spread is looked up, and the event names the enum item
                // itself as Spread's parent.
                Find("Effect").Expanded = true;
                Call(Find("Spread"), "SetValue", 90, null);
                Assert.Equal("Spread", changes[2].Item.Caption);
                Assert.Same(effect, changes[2].Parent);
            }
        }

        [Fact]
        public void DropDownsChooseACaptionOrABitmapAndTheButtonIsReported()
        {
            using (Form form = Start())
            {
                // The press lands one font height plus two pixels down, which the test expects to
                // choose the second entry, Willow, and close the drop-down.
                ClickingService service = new ClickingService { Y = grid.Font.Height + 2 };
                Call(Find("Effect"), "EditValue", service);
                Assert.True(service.Closed);
                Assert.Equal(1, effect.SelectedIndex);
                Assert.Equal("Effect", changes[0].Item.Caption);

                // At 37 pixels down, the press is expected to pick the second bitmap, Blue, at
                // index 1.
                service = new ClickingService { Y = 32 + 5 };
                Call(Find("Icon"), "EditValue", service);
                Assert.Equal(1, icons.SelectedBitmapIndex);
                Assert.Equal("Icon", changes[1].Item.Caption);

                // Editing Music raises OnInPlaceButtonDown with its own item. The same service is
                // reused because its click is not what is checked here.
                ZENTARELPropertyGridItem pressed = null;
                grid.OnInPlaceButtonDown += e => pressed = e.Item;
                Call(Find("Music"), "EditValue", service);
                Assert.Equal("Music", pressed.Caption);
            }
        }

        [Fact]
        public void CategoriesAndSearchesFollowKeysAndCaptions()
        {
            // A second category with the same caption is kept. It gets a trailing space in its
            // caption, and lookups by key ignore case.
            ZENTARELPropertyGridItemCategory a = grid.AddCategory("A", "", "");
            ZENTARELPropertyGridItemCategory a2 = grid.AddCategory("A", "second", "");
            Assert.Equal("A", a.Key);
            Assert.Equal("A ", a2.Caption);
            Assert.Same(a2, grid.GetCategory("SECOND"));
            Assert.Same(a, grid.GetCategory(0));
            // Nested is a category-typed item inside a, so GetCategory finds it by key n. The
            // Float item Deep is not a category and gives null.
            ZENTARELPropertyGridItem nested = a.AddItem("Nested", "n", "", ZENTARELPropertyGridItemType.Category);
            nested.AddItem("Deep", "deep", "", ZENTARELPropertyGridItemType.Float);
            // Searches reach items two levels down, ignoring case both ways: DEEP finds the key
            // deep, and deep finds the caption Deep.
            Assert.Equal("Deep", grid.SearchItemByKey("DEEP").Caption);
            Assert.Equal("deep", grid.SearchItemByCaption("deep").Key);
            // CheckForKey looks through the given list of categories and their items for the key.
            Assert.True(grid.CheckForKey(new System.Collections.ArrayList { a }, "deep"));
            Assert.Same(nested, a.GetCategory("n"));
            Assert.Null(nested.GetCategory("deep"));
            // Deleting by key ignores case too, after which the search returns null.
            nested.DeleteItem("DEEP");
            Assert.Null(grid.SearchItemByKey("deep"));
            // Removing the first category moves a2 to index 0. ClearCategories then empties the
            // grid, and RefreshCategories must cope with an empty grid that is not shown.
            grid.DeleteCategory("a");
            Assert.Same(a2, grid.GetCategory(0));
            grid.ClearCategories();
            Assert.Null(grid.GetCategory("second"));
            grid.RefreshCategories();
        }

        [Fact]
        public void EnumsAndBitmapArraysKeepTheirSelection()
        {
            ZENTARELPropertyGridItem category = grid.AddCategory("A", "", "");
            // Every item type except None gives an item, and None gives null. Each caption is the
            // type's name, so GetItem finds Font by the caption font regardless of case.
            foreach (ZENTARELPropertyGridItemType type in Enum.GetValues(typeof(ZENTARELPropertyGridItemType)))
                Assert.Equal(type == ZENTARELPropertyGridItemType.None, category.AddItem(type.ToString(), "", "", type) == null);
            Assert.Equal(ZENTARELPropertyGridItemType.Font, category.GetItem("font").ItemType);

            ZENTARELPropertyGridItemEnum e = (ZENTARELPropertyGridItemEnum)category.GetItem("Enum");
            // An enum with no entries reports an empty string.
            Assert.Equal("", e.GetSelectedEnum());
            e.Add("x", "1");
            e.Add("y", "2");
            e.Add("z", "3");
            // The caption lookup ignores case: Y selects y at index 1.
            e.SetSelectedIndexByString("Y");
            Assert.Equal("y", e.GetSelectedEnum());
            // Deleting x, which comes before y, shifts y to index 0.
            e.Delete(0);
            Assert.Equal("y", e.GetSelectedEnum());     // the selection stays on its entry
            e.Delete(0);
            Assert.Equal("", e.GetSelectedEnum());      // and goes with it
            // Clear removes every entry and drops the selection, even one set just before.
            e.SetSelectedIndexByString("z");
            e.Clear();
            Assert.Equal(0, e.EnumCount);
            Assert.Equal("", e.GetSelectedEnum());

            ZENTARELPropertyGridItemBitmapArray b = (ZENTARELPropertyGridItemBitmapArray)category.GetItem("BitmapArray");
            Bitmap red = new Bitmap(2, 2), blue = new Bitmap(2, 2);
            b.AddBitmap(red, "Red", "r");
            b.AddBitmap(blue, "Blue", "b");
            // A new bitmap array has no selection, shown as -1.
            Assert.Equal(-1, b.SelectedBitmapIndex);
            b.SelectedBitmapIndex = 1;
            Assert.Equal(1, b.SelectedBitmapIndex);
            // An index past the two bitmaps is ignored, and the old selection stays.
            b.SelectedBitmapIndex = 5;
            Assert.Equal(1, b.SelectedBitmapIndex);
            Assert.Equal(1, b.GetBitmapIndex(blue));
            // Lookup by key ignores case, and the second AddBitmap argument is the description.
            Assert.Equal("Red", b.GetBitmap("R").Description);
            // Deleting Red shifts Blue to index 0, and the selection follows it there.
            b.DeleteBitmap("r");
            Assert.Equal(0, b.GetBitmapIndex("b"));
            Assert.Equal(0, b.SelectedBitmapIndex);
        }
    }
}
