/*
 * Defines Int64 bit flags for revision-tree nodes: RevTreeNodeType marks what a node is, and
 * RevTreeNodeAction marks its states and operations. The two sets use different bits, types in
 * bits 0 to 7 and 23 and actions in bits 8 to 22 and 24 to 27, so one mask can carry a type
 * together with any actions. For example, TREE_ASSEMBLY | TREE_SELECTED is 0x1002. Both classes
 * have only private constructors and static fields, so they serve as named constants and are never
 * instantiated.
 */
using System;

namespace Zaldazo.Utilities
{
    /// <summary>
    /// Node type flags of the revision tree.
    /// </summary>
    sealed class RevTreeNodeType
    {
        private RevTreeNodeType()
        {
        }

        public static readonly Int64 TREE_CUSTOMER = 0x00000001;
        public static readonly Int64 TREE_ASSEMBLY = 0x00000002;
        public static readonly Int64 TREE_ASSMBLYREV = 0x00000004;
        public static readonly Int64 TREE_ORDER = 0x00000008;
        public static readonly Int64 TREE_ASSEMBROOT = 0x00000010;
        public static readonly Int64 TREE_PROCESSREV = 0x00000020;
        public static readonly Int64 TREE_ROOT = 0x00000040;
        public static readonly Int64 TREE_CUSTASSM = 0x00000080;
        /// <summary>
        /// Bit 23 sits between TREE_REFRESH and TREE_HIDE in the action set, so new action flags
        /// must not reuse it.
        /// </summary>
        public static readonly Int64 TREE_JOB = 0x00800000;
    }

    sealed class RevTreeNodeAction
    {
        private RevTreeNodeAction()
        {
        }

        public static readonly Int64 TREE_ORDERASS = 0x00000100;
        public static readonly Int64 TREE_ISCURRENT = 0x00000200;
        public static readonly Int64 TREE_DELETE = 0x00000400;
        public static readonly Int64 TREE_NEW = 0x00000800;
        public static readonly Int64 TREE_SELECTED = 0x00001000;
        public static readonly Int64 TREE_NEWREV = 0x00002000;
        public static readonly Int64 TREE_OPEN = 0x00004000;
        public static readonly Int64 TREE_EDIT = 0x00008000;
        public static readonly Int64 TREE_COPY = 0x00010000;
        public static readonly Int64 TREE_PASTE = 0x00020000;
        public static readonly Int64 TREE_DROP = 0x00040000;
        public static readonly Int64 TREE_CUSTORDER = 0x00080000;
        public static readonly Int64 TREE_ORDERROOT = 0x00100000;
        public static readonly Int64 TREE_SUBASSY = 0x00200000;
        public static readonly Int64 TREE_REFRESH = 0x00400000;
        public static readonly Int64 TREE_HIDE = 0x01000000;
        public static readonly Int64 TREE_UNHIDE = 0x02000000;
        public static readonly Int64 TREE_ARCHIVE = 0x04000000;
        public static readonly Int64 TREE_RESTORE = 0x08000000;
    }
}
