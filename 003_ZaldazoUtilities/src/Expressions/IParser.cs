/*
 * Contract for a parser that turns expression text into an ExpTreeNode tree and back again.
 */
namespace Zaldazo.Utilities.Expressions
{
    public interface IParser
    {
        ExpTreeNode ParseExpression(string exp);
        string ReMakeExpression( ExpTreeNode Tree );
        int Priority(string Operator);
        bool RegisterToken(string Token, Token tk_type);
        void Clear();
    }
}
