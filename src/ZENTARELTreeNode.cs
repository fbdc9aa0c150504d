using System;

namespace MireTix
{
	/// <summary>
	/// Summary description for ZENTARELTreeNode.
	/// </summary>
	public class ZENTARELTreeNode
	{
		/// <summary>
		/// Key starts as an empty string, while Text and Tag start as null, so code reading Text
		/// must allow null.
		/// </summary>
		private String key;
		private String text;
		private Object tag;
        private ZENTARELTreeNodes childs;
        private bool isExpanded;

		public ZENTARELTreeNode()
		{
			key = "";
            // The child collection is created once here and Childs has no setter, so children
            // change only through this instance.
            childs = new ZENTARELTreeNodes();
            isExpanded = false;
		}

        /// <summary>
        /// Propriété IsExpanded
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }
            set
            {
                isExpanded = value;
            }
        }

		/// <summary>
		/// Propriété Key
		/// </summary>
		public String Key
		{
			get
			{
				return key;
			}
			set
			{
				key = value;
			}
		}

		/// <summary>
		/// Propriété Text
		/// </summary>
		public String Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
			}
		}

		/// <summary>
		/// Propriété Tag
		/// </summary>
		public Object Tag
		{
			get
			{
				return tag;
			}
			set
			{
				tag = value;
			}
		}

        /// <summary>
        /// Propriété Childs
        /// </summary>
        public ZENTARELTreeNodes Childs
        {
            get
            {
                return childs;
            }
        }
	}
}
