/*
 * Builds a demo window with one tab per MireTix control, each filled with sample firework-show
 * data. The constructor docks the tab control, adds a top button, then calls the Add methods,
 * whose order sets the order of the tabs. Each method builds a control and passes it to AddPage,
 * which docks it to fill a new tab and returns the page so a helper control can be docked beside
 * it. The data grid and tree view get their contents through WhenLoaded, so filling waits until
 * the control exists. The top button builds a separate pattern library and opens the editor on it.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using MireTix;
using MireTix.Grid;
using MireTix.PropertyGrid;

namespace MireTixExample
{
    /// <summary>
    /// The library's example: a window with a tab for each control, each filled with a few items.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Every page goes into this control through AddPage; it fills whatever the top button
        /// leaves free.
        /// </summary>
        private TabControl tabs = new TabControl();
        /// <summary>
        /// A Windows Forms timer, so its Tick runs on the UI thread and may touch the timeline
        /// directly; it is started in AddVisualPropertyGrid.
        /// </summary>
        private Timer clock = new Timer();

        /// <summary>
        /// accessFile may be null, which gives the data grid its in-memory sample table.
        /// </summary>
        public MainForm(string accessFile)
        {
            Text = "MireTix example";
            Size = new Size(640, 480);
            tabs.Dock = DockStyle.Fill;
            Controls.Add(tabs);

            Button patternEditor = new Button();
            patternEditor.Name = "patternEditor";
            patternEditor.Text = "Pattern Editor";
            patternEditor.Dock = DockStyle.Top;
            patternEditor.Click += delegate { OpenPatternEditor(); };
            // Added after the filling tab control, so it is docked first and the tabs then fill
            // only the area below it; adding it first would let the tabs cover it.
            Controls.Add(patternEditor);

            AddVisualPropertyGrid();
            AddDataGrid(accessFile);
            AddPropertyGrid();
            AddTreeView();
            AddXPGContainer();
        }

        // the controls start empty in their Load: on Mono it runs while they are built (their SizeChanged
        // creates their handle), elsewhere when they are first shown
        private static void WhenLoaded(UserControl control, EventHandler setUp)
        {
            // Created means Load has already run, and Load is raised once, so subscribing now
            // would never call setUp; it is called directly with the control as sender instead.
            if (control.Created)
                setUp(control, EventArgs.Empty);
            else
                control.Load += setUp;
        }

        private TabPage AddPage(string title, Control control)
        {
            TabPage page = new TabPage(title);
            // The Name equals the title, so the page can also be looked up by that key in
            // TabPages.
            page.Name = title;
            // Docked and added first, so any control added to the page later docks at an edge and
            // this one fills the rest.
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            tabs.TabPages.Add(page);
            return page;
        }

        private void AddVisualPropertyGrid()
        {
            VisualPropertyGrid grid = new VisualPropertyGrid();
            grid.Name = "visualPropertyGrid";
            grid.CategoryBackColor = Color.SteelBlue;
            grid.CategoryForeColor = Color.White;
            grid.ItemBackColor = Color.White;
            grid.ItemForeColor = Color.Black;

            // Categories carry a null value; their children go into SubItems, and a category can
            // itself hold a category, as stars does below.
            VisualPropertyGridItem shell = new VisualPropertyGridItem("Shell", "shell", "The firework shell", VisualPropertyGridItemType.Category, null);
            shell.SubItems.Add(new VisualPropertyGridItem("Caliber", "caliber", "Caliber in millimetres", VisualPropertyGridItemType.Integer, 75));
            shell.SubItems.Add(new VisualPropertyGridItem("Delay", "delay", "Fuse delay in seconds", VisualPropertyGridItemType.Float, 2.5f));
            shell.SubItems.Add(new VisualPropertyGridItem("Name", "name", "Name of the shell", VisualPropertyGridItemType.String, "Peony"));
            VisualPropertyGridItem effect = new VisualPropertyGridItem("Effect", "effect", "Effect of the burst", VisualPropertyGridItemType.Enumeration, 1);
            effect.EnumItems.AddRange(new string[] { "Peony", "Chrysanthemum", "Willow", "Palm" });
            shell.SubItems.Add(effect);
            shell.SubItems.Add(new VisualPropertyGridItem("Color", "color", "Colour of the stars", VisualPropertyGridItemType.Color, 0xff8000));
            VisualPropertyGridItem stars = new VisualPropertyGridItem("Stars", "stars", "The stars of the shell", VisualPropertyGridItemType.Category, null);
            stars.SubItems.Add(new VisualPropertyGridItem("Count", "count", "Number of stars", VisualPropertyGridItemType.Integer, 120));
            stars.SubItems.Add(new VisualPropertyGridItem("Tail", "tail", "Colour of the tail", VisualPropertyGridItemType.Color, 0x2060ff));
            shell.SubItems.Add(stars);
            grid.Categories.Add(shell);
            // Five extra categories whose child keys get the loop number as a suffix to stay
            // distinct; for i = 3 they are time3 = 30, pos3 = 3 and comment3 = "cue 3".
            for (int i = 1; i <= 5; i++)
            {
                VisualPropertyGridItem cue = new VisualPropertyGridItem("Cue " + i, "cue" + i, "A firing cue", VisualPropertyGridItemType.Category, null);
                cue.SubItems.Add(new VisualPropertyGridItem("Time", "time" + i, "Time in seconds", VisualPropertyGridItemType.Float, 10f * i));
                cue.SubItems.Add(new VisualPropertyGridItem("Position", "pos" + i, "Firing position", VisualPropertyGridItemType.Integer, i));
                cue.SubItems.Add(new VisualPropertyGridItem("Comment", "comment" + i, "Free text", VisualPropertyGridItemType.String, "cue " + i));
                grid.Categories.Add(cue);
            }

            PlayerTimeline timeline = new PlayerTimeline();
            timeline.Name = "playerTimeline";
            timeline.maxTime = 120000;
            timeline.Dock = DockStyle.Bottom;
            clock.Interval = 100;
            // Every 100 ms tick adds 1000 and wraps at maxTime: 119000 becomes 120000 % 120000 =
            // 0, so the playhead loops every 120 ticks, about 12 seconds.
            clock.Tick += delegate { timeline.currentTime = (timeline.currentTime + 1000) % timeline.maxTime; };
            clock.Start();
            timeline.EnableTimeline();

            TabPage page = AddPage("VisualPropertyGrid", grid);
            // Added after the grid, so it docks along the bottom and the grid fills the space
            // above it.
            page.Controls.Add(timeline);
        }

        // an in-memory table, or the first table of the Access file named on the command line
        private void AddDataGrid(string accessFile)
        {
            ZENTARELDataGrid grid = new ZENTARELDataGrid();
            grid.Name = "dataGrid";
            // Runs through WhenLoaded, once the grid exists; it captures accessFile and the grid.
            EventHandler fill = delegate
            {
                // Set before the early return, so both branches get the gradient row header.
                grid.RowHeader.Style = ZENTARELDataHeaderStyle.Gradient;
                if (accessFile != null)
                {
                    // A file replaces the whole sample table; the return skips building it.
                    grid.Table = new ZENTARELDataTable(accessFile, "");
                    return;
                }
                ZENTARELDataTable table = new ZENTARELDataTable();
                table.AddColumn("Shell", ZENTARELDataType.String);
                table.AddColumn("Caliber", ZENTARELDataType.Integer);
                table.AddColumn("Effect", ZENTARELDataType.String);
                table.AddColumn("Time", ZENTARELDataType.Float);
                table.AddColumn("Position", ZENTARELDataType.Integer);
                table.AddColumn("Comment", ZENTARELDataType.String);
                // Only the first column gets the yellow-to-orange gradient header.
                table.GetColumn(0).Header.Style = ZENTARELDataHeaderStyle.Gradient;
                table.GetColumn(0).Header.GradientColorStart = Color.LightYellow;
                table.GetColumn(0).Header.GradientColorEnd = Color.Orange;
                string[] effects = { "Peony", "Willow", "Palm", "Crossette" };
                // Forty rows whose values cycle; row i = 5 is "Shell 6", caliber 50 + 25 * 1 = 75,
                // effect "Willow", time 7.5 and position 5. Calibers repeat 50, 75, 100, 125 and
                // positions run 0 to 7.
                for (int i = 0; i < 40; i++)
                {
                    ZENTARELDataRow row = table.AddRow();
                    row.Cells[0].Value = "Shell " + (i + 1);
                    row.Cells[1].Value = 50 + 25 * (i % 4);
                    row.Cells[2].Value = effects[i % 4];
                    row.Cells[3].Value = 1.5f * i;
                    row.Cells[4].Value = i % 8;
                    row.Cells[5].Value = "";
                }
                // Assigned only after all rows are filled.
                grid.Table = table;
            };
            WhenLoaded(grid, fill);

            // Mono does not focus a clicked UserControl, as Windows does: its keys go to the grid
            grid.MouseDown += delegate { grid.Focus(); };
            // nor should its scroll bars take the focus, as on Windows, or the grid would hand it on to them
            foreach (Control bar in grid.Controls)
                if (bar is ScrollBar)
                    typeof(Control).GetMethod("SetStyle", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, new object[] { ControlStyles.Selectable, false });

            // runs the grid's designer verb, as the forms designer does
            Button designer = new Button();
            designer.Text = "DataTable Designer";
            designer.Dock = DockStyle.Bottom;
            designer.Click += delegate
            {
                // The grid's type must declare a designer that has at least one verb: otherwise d
                // is null or Verbs[0] throws.
                IDesigner d = TypeDescriptor.CreateDesigner(grid, typeof(IDesigner));
                d.Initialize(grid);
                d.Verbs[0].Invoke();
                // Repaints the grid so any change the verb made to its table shows at once.
                grid.Invalidate();
            };

            TabPage page = AddPage("ZENTARELDataGrid", grid);
            // Docked below the grid, as the timeline is on the first tab.
            page.Controls.Add(designer);
        }

        private static Bitmap Swatch(Color color, int size)
        {
            // A size-by-size square of one colour; the Graphics is disposed right away and the
            // bitmap goes to the caller.
            Bitmap bitmap = new Bitmap(size, size);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(color);
            return bitmap;
        }

        private void AddPropertyGrid()
        {
            ZENTARELPropertyGrid grid = new ZENTARELPropertyGrid();
            grid.Name = "propertyGrid";
            Label status = new Label();
            status.Dock = DockStyle.Bottom;
            // For an item with a parent, such as Spread below Effect, the label reads "Changed:
            // Spread of Effect"; without a parent only the caption shows.
            grid.OnValueChanged += e => status.Text = "Changed: " + e.Item.Caption + (e.Parent != null ? " of " + e.Parent.Caption : "");
            grid.OnInPlaceButtonDown += e => status.Text = "Button: " + e.Item.Caption;

            // AddItem returns the base item type, so each item is cast to the class matching the
            // type it was given before setting its Value; a mismatched cast throws
            // InvalidCastException.
            ZENTARELPropertyGridItemCategory shell = grid.AddCategory("Shell", "", "The firework shell");
            ((ZENTARELPropertyGridItemInteger)shell.AddItem("Caliber", "", "Caliber in millimetres", ZENTARELPropertyGridItemType.Integer)).Value = 75;
            ((ZENTARELPropertyGridItemFloat)shell.AddItem("Delay", "", "Fuse delay in seconds", ZENTARELPropertyGridItemType.Float)).Value = 2.5f;
            ((ZENTARELPropertyGridItemString)shell.AddItem("Name", "", "Name of the shell", ZENTARELPropertyGridItemType.String)).Value = "Peony";
            ((ZENTARELPropertyGridItemBoolean)shell.AddItem("Crackling", "", "Whether the stars crackle", ZENTARELPropertyGridItemType.Boolean)).Value = true;
            ((ZENTARELPropertyGridItemColor)shell.AddItem("Color", "", "Colour of the stars", ZENTARELPropertyGridItemType.Color)).Value = Color.Orange;
            ZENTARELPropertyGridItemEnum effect = (ZENTARELPropertyGridItemEnum)shell.AddItem("Effect", "", "Effect of the burst", ZENTARELPropertyGridItemType.Enum);
            effect.Add("Peony", "peony");
            effect.Add("Willow", "willow");
            effect.Add("Palm", "palm");
            // Selected only after the three choices exist.
            effect.SelectedIndex = 0;
            ((ZENTARELPropertyGridItemInteger)effect.AddItem("Spread", "", "Spread of the burst in degrees", ZENTARELPropertyGridItemType.Integer)).Value = 120;
            // Only this item passes the extra true argument; a press reported through
            // OnInPlaceButtonDown shows "Button: Music" in the status label.
            ZENTARELPropertyGridItemString file = (ZENTARELPropertyGridItemString)shell.AddItem("Music", "", "Music file (press the button)", ZENTARELPropertyGridItemType.String, true);
            file.Value = "show.mp3";
            // An Integer item that holds sub-items of its own; its own value is left unset.
            ZENTARELPropertyGridItem tail = shell.AddItem("Tail", "", "Tail of the stars, with sub-items", ZENTARELPropertyGridItemType.Integer);
            ((ZENTARELPropertyGridItemInteger)tail.AddItem("Length", "", "Length of the tail", ZENTARELPropertyGridItemType.Integer)).Value = 3;
            ((ZENTARELPropertyGridItemColor)tail.AddItem("Tail color", "", "Colour of the tail", ZENTARELPropertyGridItemType.Color)).Value = Color.Gold;

            ZENTARELPropertyGridItemCategory look = grid.AddCategory("Look", "", "How the show is drawn");
            // This item and the next get no value.
            look.AddItem("Font", "", "Font of the titles", ZENTARELPropertyGridItemType.Font);
            look.AddItem("Picture", "", "Picture of the shell", ZENTARELPropertyGridItemType.Picture);
            ZENTARELPropertyGridItemBitmapArray icons = (ZENTARELPropertyGridItemBitmapArray)look.AddItem("Icon", "", "Icon of the shell", ZENTARELPropertyGridItemType.BitmapArray);
            icons.AddBitmap(Swatch(Color.Red, 32), "Red shell", "red");
            icons.AddBitmap(Swatch(Color.Green, 32), "Green shell", "green");
            icons.AddBitmap(Swatch(Color.Blue, 32), "Blue shell", "blue");
            // The three 32-pixel swatches were added in order, so index 0 selects the red one.
            icons.SelectedBitmapIndex = 0;
            // A Category item added inside a category, giving a nested category.
            ZENTARELPropertyGridItem stars = look.AddItem("Stars", "", "A nested category", ZENTARELPropertyGridItemType.Category);
            ((ZENTARELPropertyGridItemInteger)stars.AddItem("Count", "", "Number of stars", ZENTARELPropertyGridItemType.Integer)).Value = 120;
            ((ZENTARELPropertyGridItemFloat)stars.AddItem("Size", "", "Size of a star", ZENTARELPropertyGridItemType.Float)).Value = 1.5f;
            // Called once, after every item of both categories has been added.
            grid.RefreshCategories();

            TabPage page = AddPage("ZENTARELPropertyGrid", grid);
            page.Controls.Add(status);
        }

        private static ZENTARELTreeNode Node(string text, params ZENTARELTreeNode[] childs)
        {
            ZENTARELTreeNode node = new ZENTARELTreeNode();
            // Key and Text are both the given text, so two nodes with the same text would share a
            // key.
            node.Key = text;
            node.Text = text;
            // Children are added in argument order; a call with none, such as Node("Music"), gives
            // a leaf.
            foreach (ZENTARELTreeNode child in childs)
                node.Childs.Add(child);
            return node;
        }

        private void AddTreeView()
        {
            ZENTARELTreeView tree = new ZENTARELTreeView();
            tree.Name = "treeView";
            WhenLoaded(tree, delegate
            {
                ZENTARELTreeNode root = Node("Show",
                    Node("Opening", Node("Peony 75mm"), Node("Willow 100mm")),
                    Node("Finale", Node("Palm 125mm"), Node("Crossette 75mm", Node("Star"))),
                    Node("Music"));
                // Only the root is set to expand, showing its three children.
                root.IsExpanded = true;
                tree.Root = root;
            });
            AddPage("ZENTARELTreeView", tree);
        }

        private void AddXPGContainer()
        {
            XPGContainer container = new XPGContainer();
            container.Name = "xpgContainer";
            XtremePropertyGrid.PropertyGridItem shell = container.propertyGrid.AddCategory("Shell");
            shell.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Name", "Peony");
            shell.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemNumber, "Caliber", 75);
            // A category nested under Shell, with null as its value, that holds its own child.
            XtremePropertyGrid.PropertyGridItem stars = shell.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemCategory, "Stars", null);
            stars.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemNumber, "Count", 120);
            XtremePropertyGrid.PropertyGridItem cue = container.propertyGrid.AddCategory("Cue");
            cue.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemNumber, "Time", 12.5);
            cue.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemBool, "Armed", true);

            CheckBox readOnly = new CheckBox();
            readOnly.Text = "Read-only";
            readOnly.Dock = DockStyle.Bottom;
            // Each toggle passes the box's new state to the container.
            readOnly.CheckedChanged += delegate { container.SetReadOnlyToAllItems(readOnly.Checked); };

            TabPage page = AddPage("XPGContainer", container);
            page.Controls.Add(readOnly);
        }

        // the tool window: a library of one pattern (a small ring of stars) and a few particle types
        private void OpenPatternEditor()
        {
            ZENTARELSupport.PatternLibrary library = new ZENTARELSupport.PatternLibrary();
            library.AddPattern("Ring");
            // Reads back the pattern just added, by the same name.
            ZENTARELSupport.Pattern ring = library.GetPattern("Ring");
            ring.BuiltCaliber = 100;
            for (int i = 0; i < 8; i++)
            {
                // Angles step by pi / 4, so the eight dots are 45 degrees apart on a circle of
                // radius 0.3 around (0.5, 0.5): i = 0 lies at (0.8, 0.5) and i = 2 at (0.5, 0.8).
                double a = i * Math.PI / 4;
                // Whatever AddDot returns is handed to GetDot to reach the new dot.
                ZENTARELSupport.PatternDot dot = ring.GetDot(ring.AddDot(0.5f + 0.3f * (float)Math.Cos(a), 0.5f + 0.3f * (float)Math.Sin(a), 0.05f, "Peony"));
                // Even and odd dots alternate between two colours.
                dot.colors[0] = i % 2 == 0 ? 0xff4000 : 0xffd000;
            }

            PatternEditor editor = new PatternEditor();
            // The dots' particle, "Peony", is among these names.
            editor.SetParticles(new System.Collections.ArrayList { "Peony", "Willow", "Strobe" });
            editor.SetPatternLibrary(library);
            // Must match the name given to AddPattern.
            editor.SetPatternToEdit("Ring");
            editor.Run(false);
            // on Mono the window is scaled to its font after its Resize laid the picture out: lay it out again
            editor.Width += 1;
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for its COM-based features such as the
        /// clipboard and drag and drop.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // Must run before any control is created to take effect.
            Application.EnableVisualStyles();
            // With no argument the form gets null and the data grid shows its sample table.
            Application.Run(new MainForm(args.Length > 0 ? args[0] : null));
        }
    }
}
