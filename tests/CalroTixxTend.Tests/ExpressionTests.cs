/*
 * Parses arithmetic and logical expressions with ExpParser and evaluates the resulting tree
 * through a small IOperatorImp walker. The tests cover operator priority and grouping, assignment,
 * error messages, rebuilding a tree as text, and registering extra tokens. One parser instance is
 * also reused across many expressions.
 */
using Zaldazo.Utilities.Expressions;
using Xunit;

namespace CalroTixxTend.Tests
{
    public class ExpressionTests
    {
        // Walks the parsed tree the way a caller of the parser does, applying each operator node.
        class Evaluator : IOperatorImp
        {
            /// <summary>
            /// Literals carry a boxed double, symbols count as zero, and every other node is an
            /// operator applied to both evaluated children. For a=1+2 the root receives 0 and 3 and
            /// yields 3.
            /// </summary>
            public double Eval(ExpTreeNode node)
            {
                switch (node._ndType)
                {
                    case ExpTreeNode.NodeType.Literal: return (double)node._value;
                    case ExpTreeNode.NodeType.Symbol: return 0;
                    default: return ApplyOp((string)node._value, Eval(node._left), Eval(node._right));
                }
            }
        }

        static double Evaluate(string text) => new Evaluator().Eval(new ExpParser().ParseExpression(text));

        /// <summary>
        /// x, X and * all multiply. 8-3-2 groups from the left as 5-2, 1+6/4 divides first, and 2
        /// || 0 yields 1 rather than 2.
        /// </summary>
        [Theory]
        [InlineData("2+3x4", 14)]
        [InlineData("(2+3)X4", 20)]
        [InlineData("8-3-2", 3)]
        [InlineData("1+6/4", 2.5)]
        [InlineData("1+2n3", 9)]
        [InlineData("1+1.5e3", 1501)]
        [InlineData("1 && 0", 0)]
        [InlineData("2 || 0", 1)]
        [InlineData("-2x-3", 6)]
        public void ParsesByOperatorPriorityAndApplies(string text, double expected)
        {
            // Compared to nine decimal places.
            Assert.Equal(expected, Evaluate(text), 9);
        }

        [Fact]
        public void AssignmentTakesTheWholeRightSideAndNeedsASymbolOnTheLeft()
        {
            var tree = new ExpParser().ParseExpression("a=1+2");
            Assert.Equal("=", tree._value);
            Assert.Equal("a", tree._left._symbol);
            Assert.Equal(3, new Evaluator().Eval(tree));

            // A literal on the left of = is refused while parsing, not while evaluating.
            var error = Assert.Throws<ErrorException>(() => new ExpParser().ParseExpression("3=a"));
            Assert.Contains("lvalue", error.Message);
        }

        [Fact]
        public void SymbolsMayStartWithTheOperatorLetters()
        {
            // A lone x is read as a symbol here. name is also a symbol, even though it begins with
            // n, which is an operator letter as well.
            var tree = new ExpParser().ParseExpression("x+name");
            Assert.Equal(new[] { "+", "x", "name" }, new[] { tree._value, tree._left._symbol, tree._right._symbol });
        }

        [Fact]
        public void BadExpressionsRaiseErrorsWithTheirText()
        {
            var error = Assert.Throws<ErrorException>(() => new ExpParser().ParseExpression("(1+2"));
            Assert.Equal("Operators ( or ) are not at the right places", error.Message);
            error = Assert.Throws<ErrorException>(() => new Evaluator().ApplyOp("<", 1, 2));
            Assert.Equal("Unknown Operator <", error.Message);
        }

        [Fact]
        public void RemakesATreeAsTextAndReadsRegisteredTokens()
        {
            var parser = new ExpParser();
            string text = parser.ReMakeExpression(parser.ParseExpression("(1+2)*3-(4-2)"));
            // Each binary operator gets spaces around it, and brackets stay only where grouping
            // needs them. Reparsing gives 3*3-2 = 7.
            Assert.Equal("(1 + 2) * 3 - (4 - 2)", text);
            Assert.Equal(7, new Evaluator().Eval(parser.ParseExpression(text)));

            // A new token is accepted once. Registering it again, or registering a built-in
            // operator, returns false.
            Assert.True(parser.RegisterToken("%", Token.Operator));
            Assert.False(parser.RegisterToken("%", Token.Operator));
            Assert.False(parser.RegisterToken("+", Token.Operator));
            var tree = parser.ParseExpression("7%4");
            // The tree is only inspected, not evaluated, and both operands are literals stored as
            // doubles.
            Assert.Equal(new object[] { "%", 7.0, 4.0 }, new[] { tree._value, tree._left._value, tree._right._value });
        }

        [Fact]
        public void OneParserServesManyExpressions()
        {
            var parser = new ExpParser();
            for (int i = 0; i < 120; i++)
            {
                // For i = 5 the text is 5+2+3x4, which gives 5+2+12 = 19, that is i + 14.
                Assert.Equal(i + 14, new Evaluator().Eval(parser.ParseExpression(i + "+2+3x4")));
            }
            // Empty input produces no tree at all.
            Assert.Null(parser.ParseExpression(""));
        }
    }
}
