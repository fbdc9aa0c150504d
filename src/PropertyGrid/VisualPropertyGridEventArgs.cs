/*
 * Carries the changed item and an optional parent item to OnValueChanged subscribers; both are
 * settable references and may be null.
 */
namespace MireTix.PropertyGrid
{
public class VisualPropertyGridEventArgs
{
    private VisualPropertyGridItem item;
    private VisualPropertyGridItem parent;

    public VisualPropertyGridEventArgs()
    {
        item = parent = null;
    }

    public VisualPropertyGridEventArgs(VisualPropertyGridItem _item, VisualPropertyGridItem _parent)
    {
        item = _item;
        parent = _parent;
    }

    public VisualPropertyGridItem Item
    {
        get { return item; }
        set { item = value; }
    }

    public VisualPropertyGridItem Parent
    {
        get { return parent; }
        set { parent = value; }
    }
}
}
