/*
 * An ordered, list-backed collection of ZENTARELTreeNode objects that each node uses for its
 * children. Nodes can be reached by position or by key.
 */
using System;
using System.Collections.Generic;

namespace MireTix
{
	/// <summary>
	/// Summary description for ZENTARELTreeNodes.
	/// </summary>
	public class ZENTARELTreeNodes
	{
		private List<ZENTARELTreeNode> nodes;

		public ZENTARELTreeNodes()
		{
            nodes = new List<ZENTARELTreeNode>();
		}

		/// <summary>
		/// Propriété Item
		/// </summary>
		public ZENTARELTreeNode this[int index]
		{
            get
            {
                return nodes[index];
            }
			set
			{
                nodes[index] = value;
			}
		}

		/// <summary>
		/// Propriété Item
		/// </summary>
		public ZENTARELTreeNode this[String key]
		{
            get
            {
                foreach (ZENTARELTreeNode node in nodes)
                {
                    // A linear, case-sensitive scan that returns the first match in insertion
                    // order, or null when none matches. Each stored node needs a non-null Key.
                    if (node.Key.Equals(key))
                    {
                        return node;
                    }
                }
                return null;
            }
		}

        /// <summary>
        /// Adds a node
        /// </summary>
        public void Add(ZENTARELTreeNode node)
        {
            nodes.Add(node);
        }

        /// <summary>
        /// Propriété Count
        /// </summary>
        public int Count
        {
            get
            {
                return nodes.Count;
            }
        }
	}
}
