/*
 * Kinds of token a parser can assign. Literal is 0 and therefore the default.
 */
namespace Zaldazo.Utilities.Expressions
{
    public enum Token
    {
        Literal, Symbol, Operator, InValid, Eof
    }
}
