/*
 * Pairs a rectangle with the item drawn there, so painting can record hit areas and mouse handlers
 * can map a point back to its item.
 */
using System.Drawing;

namespace MireTix.PropertyGrid
{
  public class VisualPropertyGridItemVisibleArea
  {
    private Rectangle visibleArea;
    private VisualPropertyGridItem item;

    public VisualPropertyGridItemVisibleArea()
    {
      item = null;
    }

    public Rectangle VisibleArea
    {
      get { return visibleArea; }
      set { visibleArea = value; }
    }

    public VisualPropertyGridItem Item
    {
      get { return item; }
      set { item = value; }
    }
  }
}
