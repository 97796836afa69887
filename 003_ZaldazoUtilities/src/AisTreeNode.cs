/*
 * A TreeNode that keeps a caller-supplied identifier in Tag and uses one image index for both the
 * normal and the selected state; the text-and-image constructor stores -1 instead. ToString
 * returns only the node text.
 */
using System.Windows.Forms;

namespace Zaldazo.Utilities
{
    /// <summary>
    /// Summary description for AisTreeNode.
    /// </summary>
    class AisTreeNode : TreeNode
    {
        public AisTreeNode(string text, int imageIndex, object ID)
            : base(text, imageIndex, imageIndex)
        {
            this.Tag = ID;
        }

        public AisTreeNode(string text, int imageIndex)
            : base(text, imageIndex, imageIndex)
        {
            this.Tag = -1;
        }

        public AisTreeNode(object ID, string text)
            : base(text)
        {
            this.Tag = ID;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
