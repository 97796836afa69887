namespace Zaldazo.Utilities.Expressions
{
    /// <summary>
    /// One node of a parsed expression tree: a literal, an operator or a symbol, with the
    /// operand nodes an operator joins.
    /// </summary>
    public class ExpTreeNode
    {
        public enum NodeType
        {
            Literal, Operator, Symbol
        }

        public object _value;
        public NodeType _ndType;
        public string _symbol;
        public ExpTreeNode _left;
        public ExpTreeNode _right;
    }
}
