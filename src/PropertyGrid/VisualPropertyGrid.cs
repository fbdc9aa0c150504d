/*
 * Draws a scrollable tree of categories and typed property rows into an offscreen bitmap, then
 * copies that bitmap onto the top panel of a split container. Each paint rebuilds two hit-test
 * lists, one for value cells and one for expand/collapse boxes, and the mouse handlers use them to
 * find what a click landed on. Clicking a value cell places one editor named "customControl" over
 * it: a text box, a combo box or a color button. ValidateUserInput writes that editor's content
 * back to the item, raises OnValueChanged and removes the editor. The vertical scroll bar counts
 * whole rows, and dragging near the divider changes the share of the width given to captions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
namespace MireTix.PropertyGrid
{
/// <summary>
/// All layout works in rows of Font.Height + 5 pixels, both for drawing and for the scroll bar's
/// units.
/// </summary>
public class VisualPropertyGrid : System.Windows.Forms.UserControl
{
    public VisualPropertyGrid()
    {
        InitializeComponent();
        // The 10 by 10 bitmap only keeps backbuffer non-null until Load calls AllocateBackBuffer
        // with the real panel size.
        backbuffer = new Bitmap(10, 10);
        valueSeparator = 0.5f;
        categories = new List<VisualPropertyGridItem>();
        itemVisibleAreas = new List<VisualPropertyGridItemVisibleArea>();
        categoryExpandAreas = new List<VisualPropertyGridItemVisibleArea>();
        separatorMoving = false;
        dropDownActiveItem = null;
        // boldFont draws category captions, and previousFont lets Paint detect a new Font instance
        // by reference and rebuild boldFont.
        boldFont = new Font(this.Font, FontStyle.Bold);
        previousFont = this.Font;
    }

    /// <summary>
    /// Offscreen image that every paint draws into before it is copied to Panel1;
    /// AllocateBackBuffer sizes it to the panel.
    /// </summary>
    private Bitmap backbuffer;
    private List<VisualPropertyGridItem> categories;
    private Color categoryForeColor;
    private Color categoryBackColor;
    private Color itemForeColor;
    private Color itemBackColor;
    /// <summary>
    /// Fraction of the control width where the value column starts; for example, 0.5 on a
    /// 278-pixel-wide control puts the divider at x = 139.
    /// </summary>
    private float valueSeparator;
    private Font boldFont;
    private Font previousFont;

    /// <summary>
    /// Value-cell rectangles in panel coordinates after scrolling, rebuilt on every paint, so they
    /// describe only the last drawn frame.
    /// </summary>
    private List<VisualPropertyGridItemVisibleArea> itemVisibleAreas;
    /// <summary>
    /// Expand/collapse box rectangles from the last paint, each paired with its category, read by
    /// CheckCategoryExpand.
    /// </summary>
    private List<VisualPropertyGridItemVisibleArea> categoryExpandAreas;

    /// <summary>
    /// Item whose combo box is open; the combo box's MeasureItem and DrawItem handlers read this
    /// field rather than the sender's Tag.
    /// </summary>
    private VisualPropertyGridItem dropDownActiveItem;

    /// <summary>
    /// Set when MouseDown lands on the divider and cleared on MouseUp; while it is true, MouseMove
    /// moves the divider.
    /// </summary>
    private bool separatorMoving;

    /// <summary>
    /// Set by Load, so that resizes during construction and layout do not reach the drawing code
    /// before a real back buffer exists.
    /// </summary>
    private bool initialized = false;

    #region Color Properties
    /// <summary>
    /// The color setters only store the value; the grid shows the change at its next paint.
    /// </summary>
    public Color CategoryBackColor
    {
        get { return categoryBackColor; }
        set { categoryBackColor = value; }
    }

    public Color CategoryForeColor
    {
        get { return categoryForeColor; }
        set { categoryForeColor = value; }
    }

    public Color ItemBackColor
    {
        get { return itemBackColor; }
        set { itemBackColor = value; }
    }

    public Color ItemForeColor
    {
        get { return itemForeColor; }
        set { itemForeColor = value; }
    }
    #endregion

    /// <summary>
    /// Returns the live list; adding to it neither repaints nor updates the scroll range until a
    /// resize, scroll or click does.
    /// </summary>
    public List<VisualPropertyGridItem> Categories
    {
        get { return categories; }
    }

    public delegate void OnValueChanged_Delegate(VisualPropertyGridEventArgs e);
    /// <summary>
    /// Raised after an editor's value has been written into the item; the Parent of the arguments
    /// is null in every raise here.
    /// </summary>
    public event OnValueChanged_Delegate OnValueChanged;

    public delegate void OnInPlaceButtonDown_Delegate(VisualPropertyGridEventArgs e);
    public event OnInPlaceButtonDown_Delegate OnInPlaceButtonDown;


    #region New Methods
    /// <summary>
    /// Replaces backbuffer with a 32-bit bitmap the size of Panel1. It returns early on a zero
    /// width or height because a Bitmap cannot have a zero dimension, and in that case the old
    /// buffer is kept.
    /// </summary>
    public void AllocateBackBuffer()
    {
        if (splitContainer.Panel1.Width == 0 || splitContainer.Panel1.Height == 0)
            return;
        backbuffer.Dispose();
        backbuffer = new Bitmap(splitContainer.Panel1.Width, splitContainer.Panel1.Height, PixelFormat.Format32bppRgb);
    }

    /// <summary>
    /// Total content height in pixels: the sum of every top-level category with its visible
    /// descendants.
    /// </summary>
    private int GetTotalHeight()
    {
        int res = 0;
        for (int i = 0; i < categories.Count; i++)
        {
            res += GetTotalHeight(categories[i]);
        }
        return res;
    }

    /// <summary>
    /// A header row of Font.Height + 5, plus, when expanded, one row per plain child and the
    /// recursive height of each nested category. For example, with Font.Height 13, an expanded
    /// category holding two values and one collapsed subcategory gives 18 + 18 + 18 + 18 = 72.
    /// </summary>
    private int GetTotalHeight(VisualPropertyGridItem category)
    {
        int res = Font.Height + 5;
        if (category.IsExpanded)
        {
            for (int j = 0; j < category.SubItems.Count; j++)
            {
                if (category.SubItems[j].Type == VisualPropertyGridItemType.Category) // is a category?
                {
                    res += GetTotalHeight(category.SubItems[j]);
                }
                else
                {
                    res += Font.Height + 5;
                }
            }
        }
        return res;
    }

    private void ValidateScrollBar()
    {
        int totalHeight = GetTotalHeight();
        // Hidden height rounded up to whole rows, since Font.Height + 4 is one row minus one
        // pixel. Example: total 360, panel 211, Font.Height 13 gives (360 - 211 + 17) / 18 = 9,
        // the ceiling of 149 / 18. When the content fits, the result is negative and is clamped to
        // 0.
        int newMax = (totalHeight - splitContainer.Panel1.Height + Font.Height + 4) / (Font.Height + 5);

        if (newMax < 0)
            newMax = 0;

        // Pulls the position back so it is never past the new last row; setting Value raises
        // ValueChanged, which repaints.
        if (vScrollBar.Value > newMax)
            vScrollBar.Value = newMax;

        vScrollBar.Maximum = newMax;
        if (vScrollBar.Maximum == 0)
            vScrollBar.Enabled = false;
        else
            vScrollBar.Enabled = true;
    }

    /// <summary>
    /// Linear search over the value cells from the last paint. The first match wins, and all four
    /// edges count as inside. Returns null when the point is in no cell.
    /// </summary>
    private VisualPropertyGridItemVisibleArea CheckItem(int mx, int my)
    {
        for (int i = 0; i < itemVisibleAreas.Count; i++)
        {
            VisualPropertyGridItemVisibleArea item = itemVisibleAreas[i];
            if (mx >= item.VisibleArea.Left)
            {
                if (mx <= item.VisibleArea.Right)
                {
                    if (my >= item.VisibleArea.Top)
                    {
                        if (my <= item.VisibleArea.Bottom)
                        {
                            return item;
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same inclusive hit test as CheckItem, over the expand boxes, returning the category itself
    /// or null.
    /// </summary>
    private VisualPropertyGridItem CheckCategoryExpand(int mx, int my)
    {
        for (int i = 0; i < categoryExpandAreas.Count; i++)
        {
            VisualPropertyGridItemVisibleArea item = categoryExpandAreas[i];
            if (mx >= item.VisibleArea.Left)
            {
                if (mx <= item.VisibleArea.Right)
                {
                    if (my >= item.VisibleArea.Top)
                    {
                        if (my <= item.VisibleArea.Bottom)
                        {
                            return item.Item;
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Commits and closes the open editor, if there is one; with no "customControl" in Panel1 it
    /// does nothing. The item type is read from the editor's Tag, so the Tag must hold the edited
    /// item.
    /// </summary>
    private void ValidateUserInput()
    {
        if (splitContainer.Panel1.Controls.ContainsKey("customControl") == true)
        {
            Control customControl = splitContainer.Panel1.Controls["customControl"];

            VisualPropertyGridItemType t = ((VisualPropertyGridItem)customControl.Tag).Type;

            switch (t)
            {
                case VisualPropertyGridItemType.Integer:
                    {
                        {
                            TextBox textBox = (TextBox)customControl;
                            VisualPropertyGridItem item = (VisualPropertyGridItem)textBox.Tag;
                            try
                            {
                                // Convert parses with the current culture; an empty or non-numeric
                                // text throws FormatException and leaves the old value in place.
                                item.Value = Convert.ToInt32(textBox.Text);
                                if (OnValueChanged != null)
                                    OnValueChanged(new VisualPropertyGridEventArgs(item, null));
                            }
                            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                            {
                                MessageBox.Show("Error! User input doesn't respect the required data format!");
                            }
                        }
                    }
                    break;
                case VisualPropertyGridItemType.Float:
                    {
                        {
                            TextBox textBox = (TextBox)customControl;
                            VisualPropertyGridItem item = (VisualPropertyGridItem)textBox.Tag;
                            try
                            {
                                // Decimal separators follow the current culture, so the same text
                                // can parse differently on another machine.
                                item.Value = Convert.ToSingle(textBox.Text);
                                if (OnValueChanged != null)
                                    OnValueChanged(new VisualPropertyGridEventArgs(item, null));
                            }
                            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                            {
                                MessageBox.Show("Error! User input doesn't respect the required data format!");
                            }
                        }
                    }
                    break;
                case VisualPropertyGridItemType.String:
                    {
                        {
                            TextBox textBox = (TextBox)customControl;
                            VisualPropertyGridItem item = (VisualPropertyGridItem)textBox.Tag;
                            item.Value = textBox.Text;
                            if (OnValueChanged != null)
                                OnValueChanged(new VisualPropertyGridEventArgs(item, null));
                        }
                    }
                    break;
                case VisualPropertyGridItemType.Enumeration:
                    {
                        {
                            ComboBox cBox = (ComboBox)customControl;
                            VisualPropertyGridItem item = (VisualPropertyGridItem)cBox.Tag;
                            // Stores the index rather than the text; it is -1 when nothing is
                            // selected.
                            item.Value = cBox.SelectedIndex;
                            if (OnValueChanged != null)
                                OnValueChanged(new VisualPropertyGridEventArgs(item, null));
                        }
                    }
                    break;
            }

            // Runs for every type and even after a failed parse, so any commit closes the editor.
            // A Color editor has no case above and is only removed here.
            splitContainer.Panel1.Controls.RemoveByKey("customControl");
            customControl.Dispose();
        }
    }
    #endregion

    #region EventHandlers
    private void VisualPropertyGrid_CustomControlKeyDown(object sender, KeyEventArgs e)
    {
        // Only Enter commits; marking the key handled stops the text box from processing it
        // further, and other keys edit normally.
        if (e.KeyCode == Keys.Return)
        {
            e.Handled = true;
            ValidateUserInput();
        }
    }

    /// <summary>
    /// Choosing an entry commits at once, which removes and disposes the combo box from inside its
    /// own event.
    /// </summary>
    private void VisualPropertyGrid_CustomControlSelectedIndexChanged(object sender, EventArgs e)
    {
        ValidateUserInput();
    }

    private void VisualPropertyGrid_CustomControlMeasureItem(object sender, MeasureItemEventArgs e)
    {
        VisualPropertyGridItem item = dropDownActiveItem;
        if (item.Type == VisualPropertyGridItemType.Enumeration)
        {
            // With the owner-drawn variable mode, every dropdown entry is one font line tall.
            e.ItemHeight = this.Font.Height;
        }
    }

    private void VisualPropertyGrid_CustomControlDrawItem(object sender, DrawItemEventArgs e)
    {
        VisualPropertyGridItem item = dropDownActiveItem;
        if (item.Type == VisualPropertyGridItemType.Enumeration)
        {
            e.DrawBackground();
            using (SolidBrush brush = new SolidBrush(itemForeColor))
                e.Graphics.DrawString(item.EnumItems[e.Index], this.Font, brush, e.Bounds.Left, e.Bounds.Top);
        }
    }

    private void VisualPropertyGrid_CustomControlClick(object sender, EventArgs e)
    {
        // Color values are stored as a 24-bit 0xRRGGBB int. For example, 0x3366FF unpacks to R 51,
        // G 102, B 255.
        VisualPropertyGridItem item = (VisualPropertyGridItem)splitContainer.Panel1.Controls["customControl"].Tag;
        ColorDialog cDialog = new ColorDialog();
        int vColor = (int)item.Value;
        cDialog.Color = Color.FromArgb((vColor >> 16) & 0xff, (vColor >> 8) & 0xff, vColor & 0xff);
        if (cDialog.ShowDialog() == DialogResult.OK)
        {
            // ToArgb carries an opaque alpha byte, for example 0xFFFF0000 for red; masking leaves
            // 0xFF0000, the format the rest of the grid reads.
            item.Value = cDialog.Color.ToArgb() & 0xffffff;
            if (OnValueChanged != null)
                OnValueChanged(new VisualPropertyGridEventArgs(item, null));
        }
        cDialog.Dispose();
        // Removes the button whether or not a color was chosen.
        ValidateUserInput();
    }

    private void categories_userControl_SizeChanged(object sender, EventArgs e)
    {
        // Once loaded, a resize reallocates the buffer, commits any open editor because its
        // position would no longer match, recomputes the scroll range and repaints.
        if (initialized == true)
        {
            AllocateBackBuffer();
            ValidateUserInput();
            ValidateScrollBar();
            categories_userControl_Paint(sender, null);
        }
    }

    /// <summary>
    /// Draws a category header at y with indent x, and its children beneath it when expanded. It
    /// returns the pixels used so the caller can advance its position. Nested categories recurse
    /// with x + 12, so each level indents 12 pixels. Rows outside the buffer are still drawn and
    /// recorded.
    /// </summary>
    private int DrawCategory(VisualPropertyGridItem category, Graphics gr, int x, int y)
    {
        SolidBrush drawBrush = new SolidBrush(Color.Black);
        Pen drawPen = new Pen(Color.Black);

        int curY = 0;
        // Half a row, used to centre text and the box vertically. With Font.Height 13 the row is
        // 18, padY is 9, and caption text starts at y + 3.
        int padY = (Font.Height + 5) / 2;

        drawBrush.Color = categoryBackColor;
        gr.FillRectangle(drawBrush, 0, y, backbuffer.Width, Font.Height + 5);

        drawBrush.Color = categoryForeColor;
        gr.DrawString(category.Caption, boldFont, drawBrush, x + 12, y + padY - Font.Height / 2);

        // An expanded category gets a box with a minus sign; a collapsed one gets a plus sign,
        // from the extra vertical line below.
        if (category.IsExpanded)
        {
            drawPen.Color = categoryForeColor;
            gr.DrawRectangle(drawPen, x + 2, y + padY - 4, 8, 8);
            gr.DrawLine(drawPen, x + 4, y + padY, x + 8, y + padY);

            VisualPropertyGridItemVisibleArea vArea = new VisualPropertyGridItemVisibleArea();
            vArea.Item = category;
            vArea.VisibleArea = new System.Drawing.Rectangle(x + 2, y + padY - 3, 8, 8);
            categoryExpandAreas.Add(vArea);

            y += Font.Height + 5;
            curY += Font.Height + 5;

            for (int i = 0; i < category.SubItems.Count; i++)
            {
                VisualPropertyGridItem item = category.SubItems[i];
                if (item.Type == VisualPropertyGridItemType.Category)
                {
                    int result = DrawCategory(item, gr, x + 12, y);
                    curY += result;
                    y += result;
                }
                else
                {
                    String stringToDraw = "";
                    Bitmap imageToDraw = null;

                    drawBrush.Color = categoryBackColor;
                    // The strip left of the indent keeps the category color so nesting depth stays
                    // visible, and the rest of the row uses the item background.
                    gr.FillRectangle(drawBrush, 0, y, x + 12, Font.Height + 5);
                    drawBrush.Color = itemBackColor;
                    gr.FillRectangle(drawBrush, x + 12, y, Size.Width - (x + 12), Font.Height + 5);

                    switch (item.Type)
                    {
                        case VisualPropertyGridItemType.Integer:
                            stringToDraw = item.Value.ToString();
                            break;
                        case VisualPropertyGridItemType.Float:
                            stringToDraw = item.Value.ToString();
                            break;
                        case VisualPropertyGridItemType.String:
                            stringToDraw = item.Value.ToString();
                            break;
                        case VisualPropertyGridItemType.Color:
                            {
                                int vColor = (int)item.Value;
                                // Shows the channels as text, for example 0x3366FF as "51; 102;
                                // 255", next to a Font.Height square swatch with a black border.
                                stringToDraw = ((vColor >> 16) & 0xff) + "; " + ((vColor >> 8) & 0xff) + "; " + (vColor & 0xff);
                                imageToDraw = new Bitmap(this.Font.Height, this.Font.Height, PixelFormat.Format32bppRgb);
                                Graphics g = Graphics.FromImage(imageToDraw);
                                g.Clear(Color.FromArgb((vColor >> 16) & 0xff, (vColor >> 8) & 0xff, vColor & 0xff));
                                g.DrawRectangle(Pens.Black, 0, 0, Font.Height - 1, Font.Height - 1);
                                g.Dispose();
                            }
                            break;
                        case VisualPropertyGridItemType.Enumeration:
                            stringToDraw = item.GetEnumString();
                            break;
                    }

                    drawBrush.Color = itemForeColor;
                    gr.DrawString(item.Caption, this.Font, drawBrush, x + 12, y + padY - Font.Height / 2 - 1);

                    drawPen.Color = categoryBackColor;
                    // The divider is placed from the whole control's width, not the panel's, and
                    // so is the value cell recorded below.
                    gr.DrawLine(drawPen, (int)(Size.Width * valueSeparator), y, (int)(Size.Width * valueSeparator), y + Font.Height + 5 - 1);

                    int stringx = (int)(this.Size.Width * valueSeparator + 2f);
                    if (imageToDraw != null)
                    {
                        gr.DrawImage(imageToDraw, stringx, y + 1);
                        stringx += imageToDraw.Width + 2;
                        imageToDraw.Dispose();
                    }

                    drawBrush.Color = itemForeColor;
                    gr.DrawString(stringToDraw, this.Font, drawBrush, stringx, y + padY - Font.Height / 2 - 1);
                    stringx += stringToDraw.Length * Font.Height;

                    drawPen.Color = categoryBackColor;
                    gr.DrawLine(drawPen, 0, y + Font.Height + 5 - 1, Size.Width, y + Font.Height + 5 - 1);

                    VisualPropertyGridItemVisibleArea itemArea = new VisualPropertyGridItemVisibleArea();
                    itemArea.Item = item;
                    // The clickable value cell runs from the divider to the right edge and is one
                    // row tall; CheckItem tests against it.
                    itemArea.VisibleArea = new System.Drawing.Rectangle((int)(this.Size.Width * valueSeparator), y, (int)(this.Size.Width * (1 - valueSeparator)), Font.Height + 5);
                    itemVisibleAreas.Add(itemArea);

                    y += Font.Height + 5;
                    curY += Font.Height + 5;
                }
            }
        }
        else
        {
            drawPen.Color = categoryForeColor;
            gr.DrawRectangle(drawPen, x + 2, y + padY - 4, 8, 8);
            gr.DrawLine(drawPen, x + 6, y + padY - 2, x + 6, y + padY + 2);
            gr.DrawLine(drawPen, x + 4, y + padY, x + 8, y + padY);

            VisualPropertyGridItemVisibleArea vArea = new VisualPropertyGridItemVisibleArea();
            vArea.Item = category;
            vArea.VisibleArea = new System.Drawing.Rectangle(x + 2, y + padY - 3, 8, 8);
            categoryExpandAreas.Add(vArea);

            y += Font.Height + 5;
            curY += Font.Height + 5;
        }
        drawBrush.Dispose();
        drawPen.Dispose();
        return curY;
    }

    /// <summary>
    /// Redraws everything on each call and never reads its event arguments, which is why other
    /// handlers call it directly with null. The first row starts at -Value rows, so with Value 3
    /// and 18-pixel rows drawing begins at -54.
    /// </summary>
    private void categories_userControl_Paint(object sender, PaintEventArgs e)
    {
        if (object.ReferenceEquals(previousFont, this.Font) == false) // reallocation required?
        {
            previousFont = this.Font;
            boldFont = new Font(this.Font, FontStyle.Bold);
        }

        Graphics gr = Graphics.FromImage(backbuffer);
        gr.Clear(itemBackColor);
        // DrawCategory only appends, so both hit lists must be emptied before drawing or stale
        // rectangles would still match clicks.
        itemVisibleAreas.Clear();
        categoryExpandAreas.Clear();

        int top = -vScrollBar.Value * (Font.Height + 5);
        for (int i = 0; i < categories.Count; i++)
        {
            VisualPropertyGridItem category = categories[i];
            top += DrawCategory(category, gr, 0, top);
        }
        gr.Dispose();
        // Copies the finished frame to the panel in one draw so partial drawing is not seen.
        using (Graphics g = splitContainer.Panel1.CreateGraphics())
            g.DrawImage(backbuffer, 0, 0);
    }

    private void categories_userControl_MouseDown(object sender, MouseEventArgs e)
    {
        // Splits clicks into zones around separatorX. With width 278 and separator 0.5, separatorX
        // is 141: x at or above 145 opens an editor, x below 137 toggles a category, and 139 to
        // 143 starts a divider drag.
        int separatorX = (int)(Size.Width * valueSeparator + 2.0f);
        if (e.X >= separatorX + 4)
        {
            VisualPropertyGridItemVisibleArea v = CheckItem(e.X, e.Y);
            if (v != null)
            {
                if (v.Item.Type != VisualPropertyGridItemType.Category)
                {
                    // Commits any open editor first, so at most one control named "customControl"
                    // exists for the key lookups to find.
                    ValidateUserInput();
                    switch (v.Item.Type)
                    {
                        case VisualPropertyGridItemType.Integer:
                        case VisualPropertyGridItemType.Float:
                        case VisualPropertyGridItemType.String:
                            {
                                TextBox textBox = new TextBox();

                                textBox.Location = new Point(v.VisibleArea.Left + 4, v.VisibleArea.Top + 2);
                                textBox.Name = "customControl";
                                textBox.Size = new System.Drawing.Size(v.VisibleArea.Width - 5, v.VisibleArea.Height);
                                textBox.Visible = true;
                                textBox.BackColor = itemBackColor;
                                textBox.ForeColor = itemForeColor;
                                textBox.BorderStyle = BorderStyle.None;
                                textBox.Text = "";
                                // AppendText leaves the caret after the existing value.
                                textBox.AppendText(v.Item.Value.ToString());
                                textBox.Tag = v.Item;

                                textBox.KeyDown += new KeyEventHandler(VisualPropertyGrid_CustomControlKeyDown);

                                splitContainer.Panel1.Controls.Add(textBox);
                                textBox.Focus();
                            }
                            break;
                        case VisualPropertyGridItemType.Enumeration:
                            {
                                VisualPropertyGridItem item = v.Item;

                                // Set before the combo box exists, because its measure and draw
                                // handlers read this field.
                                dropDownActiveItem = item;

                                ComboBox cBox = new ComboBox();

                                cBox.Location = new Point(v.VisibleArea.Left, v.VisibleArea.Top - 1);
                                cBox.Name = "customControl";
                                cBox.Size = new System.Drawing.Size(v.VisibleArea.Width - 17, v.VisibleArea.Height);
                                cBox.BackColor = itemBackColor;
                                cBox.ForeColor = itemForeColor;
                                cBox.Tag = v.Item;

                                for (int i = 0; i < item.EnumItems.Count; i++)
                                {
                                    cBox.Items.Add(item.EnumItems[i]);
                                }
                                // Selected before SelectedIndexChanged is attached, so the initial
                                // selection does not commit and close the editor at once.
                                cBox.SelectedIndex = (int)item.Value;
                                cBox.FlatStyle = FlatStyle.Popup;
                                cBox.DrawMode = DrawMode.OwnerDrawVariable;
                                cBox.ItemHeight = v.VisibleArea.Height - 5;

                                // event handlers
                                cBox.SelectedIndexChanged += new EventHandler(VisualPropertyGrid_CustomControlSelectedIndexChanged);
                                cBox.MeasureItem += new MeasureItemEventHandler(VisualPropertyGrid_CustomControlMeasureItem);
                                cBox.DrawItem += new DrawItemEventHandler(VisualPropertyGrid_CustomControlDrawItem);

                                cBox.Visible = true;
                                cBox.DropDownHeight = 100;

                                splitContainer.Panel1.Controls.Add(cBox);
                                cBox.Focus();
                            }
                            break;
                        case VisualPropertyGridItemType.Color:
                            {
                                VisualPropertyGridItem item = v.Item;
                                Button button = new Button();

                                // A narrow button placed 42 pixels inside the cell's right edge,
                                // leaving the value text and swatch visible; it is not focused.
                                button.Location = new Point(v.VisibleArea.Right - 42, v.VisibleArea.Top);
                                button.Name = "customControl";
                                button.Size = new System.Drawing.Size(24, v.VisibleArea.Height);
                                button.FlatStyle = FlatStyle.Standard;
                                button.BackColor = itemBackColor;
                                button.ForeColor = itemForeColor;
                                button.TextAlign = ContentAlignment.TopRight;
                                button.Font = new Font(Font, FontStyle.Bold);
                                button.Text = ":::";
                                button.Click += new EventHandler(VisualPropertyGrid_CustomControlClick);
                                button.Visible = true;
                                button.Tag = item;

                                splitContainer.Panel1.Controls.Add(button);
                            }
                            break;
                    }
                }
            }
        }
        
        // need to expand/collapse?
        if (e.X < separatorX - 4)
        {
            VisualPropertyGridItem item = CheckCategoryExpand(e.X, e.Y);
            if (item != null)
            {
                // Commits first, because toggling shifts rows under the editor.
                ValidateUserInput();
                item.IsExpanded = !item.IsExpanded;
                // The content height changed, so the scroll range is recomputed before repainting.
                ValidateScrollBar();
                categories_userControl_Paint(sender, null);
            }
        }
        else
        {
            if (e.X >= separatorX - 2 && e.X <= separatorX + 2)
            {
                separatorMoving = true;
            }
        }
    }

    private void categories_userControl_MouseMove(object sender, MouseEventArgs e)
    {
        if (separatorMoving == true)
        {
            // The divider follows the pointer as a fraction of the width, for example x 100 on 278
            // gives about 0.36. Any open editor is committed because its position depended on the
            // old divider.
            valueSeparator = (float)e.X / (float)Size.Width;
            ValidateUserInput();
            categories_userControl_Paint(sender, null);
        }
        int separatorX = (int)(Size.Width * valueSeparator + 2.0f);
        // Shows the split cursor within 2 pixels of the divider, and resets it only if the grid
        // itself set it.
        if (e.X >= separatorX - 2 && e.X <= separatorX + 2)
        {
            this.Cursor = Cursors.VSplit;
        }
        else
        {
            if (this.Cursor == Cursors.VSplit)
            {
                this.Cursor = Cursors.Default;
            }
        }
    }

    private void categories_userControl_MouseUp(object sender, MouseEventArgs e)
    {
        // Ends any drag regardless of where the button is released.
        separatorMoving = false;
    }

    private void vScrollBar_ValueChanged(object sender, EventArgs e)
    {
        // The scroll position feeds the top offset in Paint, so a repaint is all that scrolling
        // needs.
        categories_userControl_Paint(sender, null);
    }

    private void VisualPropertyGrid_Load(object sender, EventArgs e)
    {
        // Creates the real back buffer and enables resize handling in SizeChanged.
        AllocateBackBuffer();
        initialized = true;
    }
    #endregion

    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Panel1 is the drawing surface that receives paint, mouse and resize events, with the scroll
    /// bar anchored to its right edge. Panel2 holds the description label. LargeChange 1 lets the
    /// scroll bar reach exactly the Maximum that ValidateScrollBar sets, one row per step.
    /// </summary>
    private void InitializeComponent()
    {
        this.splitContainer = new System.Windows.Forms.SplitContainer();
        this.vScrollBar = new System.Windows.Forms.VScrollBar();
        this.propertyDescription_ultraLabel = new Infragistics.Win.Misc.UltraLabel();
        this.splitContainer.Panel1.SuspendLayout();
        this.splitContainer.Panel2.SuspendLayout();
        this.splitContainer.SuspendLayout();
        this.SuspendLayout();
        // 
        // splitContainer
        // 
        this.splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        this.splitContainer.Location = new System.Drawing.Point(0, 0);
        this.splitContainer.Name = "splitContainer";
        this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
        // 
        // splitContainer.Panel1
        // 
        this.splitContainer.Panel1.Controls.Add(this.vScrollBar);
        this.splitContainer.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.categories_userControl_Paint);
        this.splitContainer.Panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.categories_userControl_MouseMove);
        this.splitContainer.Panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.categories_userControl_MouseDown);
        this.splitContainer.Panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.categories_userControl_MouseUp);
        this.splitContainer.Panel1.SizeChanged += new System.EventHandler(this.categories_userControl_SizeChanged);
        // 
        // splitContainer.Panel2
        // 
        this.splitContainer.Panel2.Controls.Add(this.propertyDescription_ultraLabel);
        this.splitContainer.Size = new System.Drawing.Size(278, 293);
        this.splitContainer.SplitterDistance = 211;
        this.splitContainer.TabIndex = 0;
        // 
        // vScrollBar
        // 
        this.vScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.vScrollBar.LargeChange = 1;
        this.vScrollBar.Location = new System.Drawing.Point(260, 0);
        this.vScrollBar.Name = "vScrollBar";
        this.vScrollBar.Size = new System.Drawing.Size(16, 209);
        this.vScrollBar.TabIndex = 1;
        this.vScrollBar.ValueChanged += new System.EventHandler(this.vScrollBar_ValueChanged);
        //
        // propertyDescription_ultraLabel
        //
        this.propertyDescription_ultraLabel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.propertyDescription_ultraLabel.Location = new System.Drawing.Point(0, 0);
        this.propertyDescription_ultraLabel.Name = "propertyDescription_ultraLabel";
        this.propertyDescription_ultraLabel.Size = new System.Drawing.Size(276, 76);
        this.propertyDescription_ultraLabel.TabIndex = 0;
        // 
        // VisualPropertyGrid
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.splitContainer);
        this.Name = "VisualPropertyGrid";
        this.Size = new System.Drawing.Size(278, 293);
        this.Load += new System.EventHandler(this.VisualPropertyGrid_Load);
        this.splitContainer.Panel1.ResumeLayout(false);
        this.splitContainer.Panel2.ResumeLayout(false);
        this.splitContainer.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    private System.Windows.Forms.SplitContainer splitContainer;
    private Infragistics.Win.Misc.UltraLabel propertyDescription_ultraLabel;
    private System.Windows.Forms.VScrollBar vScrollBar;
}
}
