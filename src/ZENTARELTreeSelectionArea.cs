/*
 * Holds a rectangle given by X, Y, Width and Height, together with one ZENTARELTreeNode. The
 * setters store any value as given, including negative sizes, and do no checking.
 */
namespace MireTix
{
	/// <summary>
	/// Summary description for ZENTARELTreeSelectionArea.
	/// </summary>
	public class ZENTARELTreeSelectionArea
	{
        private int x;
        private int y;
        private int width;
        private int height;
        /// <summary>
        /// The node is only referenced here; setting it changes neither the node nor its children.
        /// </summary>
        private ZENTARELTreeNode node;

		public ZENTARELTreeSelectionArea()
		{
            // Starts as an empty rectangle at the origin with no node. Code reading Node from a
            // fresh instance must handle null.
            X = 0;
            Y = 0;
            Width = 0;
            Height = 0;
            Node = null;
		}

        /// <summary>
        /// Propriété X
        /// </summary>
        public int X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }

        /// <summary>
        /// Propriété Y
        /// </summary>
        public int Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }

        /// <summary>
        /// Propriété Width
        /// </summary>
        public int Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }

        /// <summary>
        /// Propriété Height
        /// </summary>
        public int Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }

        /// <summary>
        /// Propriété Node
        /// </summary>
        public ZENTARELTreeNode Node
        {
            get
            {
                return node;
            }
            set
            {
                node = value;
            }
        }
	}
}
