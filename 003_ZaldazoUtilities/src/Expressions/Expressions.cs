/*
 * Parses an arithmetic expression string into a tree of ExpTreeNode objects by operator
 * precedence, using two TreeStack instances. NextToken cuts one operator, symbol or literal off
 * the front of the remaining text. ParseExpression pushes literals and symbols on NodeStack and
 * operators on OpStack, and PopConnectPush pops one operator and its two operands, links them as
 * its children and pushes the result back as a single operand; the root is what remains on top of
 * NodeStack. IOperatorImp.ApplyOp computes one operator on two doubles, and ErrorException carries
 * the errors. The stacks live in the parser instance; each ParseExpression empties them first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Zaldazo.Utilities.Expressions
{
    /// <summary>
    /// ExpParser is a Class that provides methods to parse a expression into ExpTreeNode
    /// You can use this class to process arithmetic expressions can add new operator  as 
    /// long has a unique identifiers that can be caught by regular expression search.
    /// This class also allows you to C expressions to .NET Symbols .ie Symbols having 
    /// data representation
    /// NOTE: Symbols must not have plus or minus signs or symbols can only be UPPER or lower case 
    /// not a mixture of both
    /// </summary>
    /// 
    public class ExpParser : IParser
    {// Regular Expression Delcaratioins
        /// <summary>
        /// Each pattern is anchored with ^ and skips leading whitespace, so each match takes
        /// exactly one token from the front of _exp.
        /// </summary>
        private Regex reOps;
        private Regex reLit;
        private Regex reSym;
        private Regex reUser; // the tokens registered by RegisterToken, longest first
        private Dictionary<string, Token> userTokens = new Dictionary<string, Token>();

        //private variables
        private Token current;  // token value of the current token
        private string symbol;  //  symbol for symbol token
        private string Curr_op;  // has potential characters forming arithmetic operands
        private double literal;  // literal value of the toek
        /// <summary>
        /// Curr_idx adds up the length consumed so far; only NextToken and Clear touch it here.
        /// </summary>
        private int Curr_idx; // holds current index in the arithmetic expression
        private string _exp;   // holds the string expression
        private TreeStack OpStack; // Process Operator Symbol Stack
        private TreeStack NodeStack; // Node Stack


        #region Members
        /// <param name="Tree"></param>
        /// <returns></returns>
        public string ReMakeExpression( ExpTreeNode Tree)
        {
            if (Tree == null)
                return "";
            if (Tree._ndType == ExpTreeNode.NodeType.Literal)
                return Convert.ToDouble(Tree._value).ToString("0.###############", CultureInfo.InvariantCulture);
            if (Tree._ndType == ExpTreeNode.NodeType.Symbol)
                return Tree._symbol;
            string op = Tree._value.ToString();
            return ReMakeOperand(Tree._left, op, false) + " " + op + " " + ReMakeOperand(Tree._right, op, true);
        }

        /// <summary>
        /// Remakes an operand of an operator, in parentheses where ParseExpression would join it
        /// otherwise: an operator of lower priority, or, on the right, of the same priority.
        /// </summary>
        private string ReMakeOperand(ExpTreeNode Node, string Op, bool Right)
        {
            string text = ReMakeExpression(Node);
            if (Node != null && Node._ndType == ExpTreeNode.NodeType.Operator
                && (Priority(Node._value.ToString()) < Priority(Op) || (Right && Priority(Node._value.ToString()) == Priority(Op))))
                return "(" + text + ")";
            return text;
        }

 

        /// <summary>
        /// This is private method that is a vital part of recursive descent parser
		/// pops one operator and two operands from the stack and connects them and pushes the 
		/// resultant onto the operand stack.If the operator is "=" then it has buffer overflow detection
		/// since the values on the operand stack can only have Node or Symbol types.
		/// In "=" operator case left operand must be a symbol
        /// </summary>
        private void PopConnectPush()
        {
            // get the operator on top of stack
            ExpTreeNode Op_Ref = OpStack.Pop();
            // get right operant from top of stack
            Op_Ref._right = NodeStack.Pop();
            // get left operant from top of stack
            // check for "=" operator
            if (Op_Ref._value.ToString() == "=")
            {
                // get left operant from top of stack
                ExpTreeNode Node_Ref = NodeStack.Pop();
                // Error checking for "=" operator
                if (Node_Ref._ndType != ExpTreeNode.NodeType.Symbol) // left operand is not an Identifier
                {
                    // An '=' needs a Symbol node as its left operand: a=3 parses, while 3=a throws
                    // here.
                    throw new ErrorException("Operator = at the wrong Place Left Operand must be lvalue ");

                }
                else if (Node_Ref._left == null || Node_Ref._right == null)
                {
                    // just a symbol no data
                    Node_Ref._value = -1;
                    // A Symbol node built by ParseExpression has no children, so it reaches this
                    // point. Its _value is set to -1 and it becomes the left child of the '='.
                    Op_Ref._left = Node_Ref;
                    // As on the general path below, the linked operator goes back on NodeStack as
                    // one operand; its right child was popped first because it was pushed last.
                    NodeStack.Push(Op_Ref);
                    return;
                }
                else
                {
                    throw new ErrorException("Operator = at the Wrong Place Left Operand must be lvalue");

                }
            }

            // connect the operator with the operant tree nodes
            Op_Ref._left = NodeStack.Pop();

            // push the op onto the stack again
            NodeStack.Push(Op_Ref);
        }

        /// <summary>
        /// RegisterToken allows user defined tokens to be registered.
        /// </summary>
        /// <param name="Token"> Token specified by User </param>
        /// <param name="tk_type"> Token type</param>
        /// <returns></returns>
        public bool RegisterToken(string Token, Token tk_type)
        {
            // A text that NextToken already reads as one whole token is known.
            Match m = reOps.Match(Token);
            if (m.Length == 0)
                m = reSym.Match(Token);
            if (m.Length == 0)
                m = reLit.Match(Token);
            if (m.Length == Token.Length || userTokens.ContainsKey(Token))
                return false;
            userTokens[Token] = tk_type;
            reUser = new Regex(@"^\s*(" + string.Join("|", userTokens.Keys.OrderByDescending(k => k.Length).Select(Regex.Escape)) + ")");
            return true;
        }

        /// <summary>
        /// ParseExpression
        /// This function is the place where the main logic of the regular grammer resides
        /// in Dragon Book it is provided in grammer form. The grammer is shifted into this 
        /// function for the sake of efficiency. Although we can no more simply parse a tokenized string now every
        /// pass into the below function will return you a TreeNode which is the start of the parse tree
        /// which can be used to recursively evalute the tree for a value. In case of Stack overflow/underflow
        /// exception will be thrown. This function will also shed more light on my parser strategy.
        /// 
        /// Operator Legend: 
        /// e | E -- Power 10's operator 1e-3 = 1 * 10 ^ -3
        /// n | N -- Power Operator 2 ^ 3 = 2 raised to 3 = 8 ( == x^3 )
        /// </summary>  
        /// <param name="exp"></param>
        /// 
        public ExpTreeNode ParseExpression(string exp)
        {
            // setup the parser first
            if (!Isvalid_Exp(exp))
            {
                // Only the numbers of '(' and ')' are compared, not their order.
                throw new ErrorException("Operators ( or ) are not at the right places");
            }
            Clear();
            _exp = exp;
            // The first token is read before the loop; the do-while handles current and then reads
            // the next token, stopping at Eof. An empty or all-whitespace string returns null.
            NextToken();

            // start parsing for tokens the main meat of the parser 
            do
            {
                switch (current)
                {   
                    // for a literal
#region Literal
                    case Token.Literal:
                        ExpTreeNode temp = new ExpTreeNode();
                        temp._value = literal;
                        temp._ndType = ExpTreeNode.NodeType.Literal;
                        NodeStack.Push(temp);
                        break;
                #endregion

                    #region operator
                    // for a operator   
                    case Token.Operator:
                        ExpTreeNode ntemp = new ExpTreeNode();
                        ntemp._value = Curr_op;
                        ntemp._ndType = ExpTreeNode.NodeType.Operator;
                        // 1) If the token class is an operator then
                        if (Curr_op == "(")
                        {
                            OpStack.Push(ntemp); // first push onto the oparent stack
                        }
                        else if (Curr_op == ")")
                        {
                            // Reduces everything back to the matching '(' and then discards it, so
                            // parentheses never appear in the tree.
                            while (!(  ((string)OpStack.Top._value) =="("))// while the stack is not empty and the item at the top is not "("
                                {

                                    PopConnectPush();// pop connect and push
                                }
                                OpStack.Pop();
                        }
                        // 2) if the operator stack is empty or the operator stack is non-empty increase in precedence (i.e: pri(operator stack - top) > pri(curr_op)) 
                        else if (OpStack.IsEmpty())
                        {
                            OpStack.Push(ntemp); // then push the operator onto the stack
                        }
                        else if ((string)OpStack.Top._value == "(") // no rating for ( operator
                        {
                            // Nothing is reduced across an open '(', so the part in parentheses is
                            // built on its own.
                            OpStack.Push(ntemp); // then push the operator onto the stack
                        }
                       
                        else if (Priority(OpStack.Top._value.ToString()) < Priority(ntemp._value.ToString()))
                        {
                            // A higher-priority operator waits on the stack; e.g. in 2+3*4 the *
                            // is pushed over the +, which builds 2+(3*4) = 14.
                            OpStack.Push(ntemp); // then push the operator onto the stack
                        }// 3) pop all the operators on top of stack of lower or equal precedence to curr_op_than curr_op and connects thier operands using a parse tree node and pushes result onto the operand stack always pushing the curr_op onto the stack at the end till step 2 is encountered
                        else
                        {
                            // Operators of equal or higher priority are reduced first, so one
                            // level groups from the left: 8-3-2 is (8-3)-2 = 3 and 2^3^2 is
                            // (2^3)^2 = 64.
                            do
                            {
                                PopConnectPush();
                            } while (   !(OpStack.IsEmpty()) && (!((string)OpStack.Top._value == "("))
                                     &&  ( Priority((OpStack.Top.  _value).ToString()) >=  Priority(ntemp. _value.ToString()))  );
                            OpStack.Push(ntemp);
                        }
                        break;
                    #endregion

                    #region Symbol
                    // For Symbols
                    case Token.Symbol:
                        ExpTreeNode Sym_tmp = new ExpTreeNode();
                        Sym_tmp._symbol = symbol;
                        Sym_tmp._ndType = ExpTreeNode.NodeType.Symbol;
                        NodeStack.Push(Sym_tmp);
                        break;
                    #endregion
                }
            }
            while (NextToken() != Token.Eof);
            // Now pop and connect the remaining elements on the stack in case we havent seen an ")" last
            while (!OpStack.IsEmpty())
            {
                // Reduces what is left after the last token, from the top of OpStack down.
                PopConnectPush();
            }
            return NodeStack.Top;// return the top element of the operand stack which will have the head of the tree
      
        }
        /// <summary>
        /// Priority function returns precedence of operators' evaluations
        /// 
        /// </summary>
        /// <param name="Operator"></param>
        /// <returns> An int value which is prority number </returns>
        public int Priority(string Operator)
        {
            int select;
            switch (Operator)
            {
                case "+":
                case "-":
                    select = 1;
                    break;
                case "*":
                case "x":
                case "X":
                case "/":
                    select =2;
                    break;
                case "^":
                case "n":
                case "N":
                case "e":
                case "E":
                    select = 3;
                    break;
                // Every other operator, including '=' and the comparisons, gets 0 and binds looser
                // than +. E.g. a=1+2 assigns the whole sum.
                default:
                    select = 0;
                    break;  

            }
            return select;
        }


        /// <summary>
        /// Resets the token state and empties both stacks so the next ParseExpression starts from
        /// nothing.
        /// </summary>
        public void Clear()
        {
            current = Expressions.Token.InValid;
            symbol = null;
            Curr_op = null;
            literal = 0;
            Curr_idx = 0;
            _exp = null;
            while (!OpStack.IsEmpty())
            {
                OpStack.Pop();
            }
            while (! NodeStack.IsEmpty())
            {
                NodeStack.Pop();
            }
        }
        #endregion
        #region Helper Methods
        /// <summary>
        /// This function is used to check whether expression is balanced with 
        /// braces or not
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private  bool Isvalid_Exp(string s)
        {
            char[] openParen = { '(' };
            char[] closeParen = { ')' };
            // Splitting on one character gives one more piece than that character's count, so
            // equal piece counts mean equal '(' and ')' counts; e.g. "(1+2" gives 2 pieces against
            // 1 and fails.
            string[] piecesAtOpen = s.Split(openParen);
            string[] piecesAtClose = s.Split(closeParen);
            if (piecesAtOpen.Length == piecesAtClose.Length)
                return true;
            else
            {
                return false;
            }
        }

        protected Token NextToken()
        {
            // Registered tokens are tried first. Operators are tried before symbols and literals, so
            // x, n or e in either case after an operand is an operator. E.g. 2e3 reads as 2, e, 3
            // and evaluates to 2000. Where an operand is due (at the start, after '(' or another
            // operator) a symbol or a number goes first, so x and name are symbols there and -3 is
            // a literal.
            bool operand = current == Token.InValid || (current == Token.Operator && Curr_op != ")");
            Match m = reUser == null ? Match.Empty : reUser.Match(_exp);
            if (m.Length != 0)
            {
                // A registered token is read as the kind it was registered with.
                current = userTokens[m.Groups[1].Value];
                if (current == Token.Operator)
                    Curr_op = m.Groups[1].Value;
                else if (current == Token.Symbol)
                    symbol = m.Groups[1].Value;
                else if (current == Token.Literal)
                    literal = Convert.ToDouble(m.Groups[1].Value, CultureInfo.InvariantCulture);
                Curr_idx += m.Length;
                _exp = _exp.Substring(m.Length);
            }
            else if ((m = reOps.Match(_exp)).Length != 0 && !(operand && (reSym.IsMatch(_exp) || reLit.IsMatch(_exp))))
            {
                Curr_op = m.Groups[1].Value;
                // Group 1 leaves out the skipped whitespace while m.Length includes it, so the cut
                // removes both.
                Curr_idx += m.Length;
                _exp = _exp.Substring(m.Length);
                current = Token.Operator;
            }
            else if ((m = reSym.Match(_exp)).Length != 0)
            {
                this.symbol = m.Groups[1].Value;
                this.Curr_idx += m.Length;
                this._exp = this._exp.Substring(m.Length);
                this.current = Token.Symbol;
            }
            else if ((m = reLit.Match(_exp)).Length != 0)
            {
                literal = Convert.ToDouble(m.Groups[1].Value, CultureInfo.InvariantCulture);
                this.Curr_idx += m.Length;
                this._exp = this._exp.Substring(m.Length);
                this.current = Token.Literal;
            }
            else
            {
                // Eof also covers any character that no pattern accepts, so parsing ends there and
                // the rest of the text is ignored.
                current = Token.Eof;
            }
            return current;

        }

        #endregion

        public ExpParser()
        {
            // The two-character operators come first in the alternation, so <= is read as one
            // token and not as < followed by =.
            reOps = new Regex(@"^\s*(&&|\|\||<=|>=|==|!=|[=+\-*xXnNeE/^()!<>])", RegexOptions.Compiled);
            reSym = new Regex(@"^\s*(\-?\b*[_a-zA-Z]+[_a-zA-Z0-9]*)", RegexOptions.Compiled);
            reLit = new Regex(@"^\s*(-?[0-9.]+(\.[0-9]+)?)", RegexOptions.Compiled);
            // Each stack holds at most 100 nodes.
            OpStack = new TreeStack(100);
            NodeStack = new TreeStack(100);
        }

    }

    // A fixed size stack of tree nodes

    public class TreeStack
    {
        ExpTreeNode[] data;
        /// <summary>
        /// top is both the number of held nodes and the index of the next free slot.
        /// </summary>
        int top;
        public bool IsEmpty()
        {
            if (top == 0)
            {
                return true;
            }
            return false;

        }

        public TreeStack(int size)
        {
            data = new ExpTreeNode[size];
            top = 0;

        }
        public void Push(ExpTreeNode f)
        {
            // Pushing past the size given to the constructor throws IndexOutOfRangeException.
            data[top++] = f;
        }

        public ExpTreeNode Pop()
        {
            // Popping or reading Top on an empty stack returns null instead of throwing.
            return ((top > 0) ? (data[--top]) : null);
        }
        public ExpTreeNode Top
        {
            get {
                return ((top > 0) ? (data[top - 1]) : null); 
            }
            set
            {
                // Replaces the top node in place; on an empty stack the index is -1 and the access
                // throws.
                data[top - 1] = value;
            }
        }
        /// <summary>
        /// Clears the Stack, does not recycle the memory 
        /// </summary>
        public void Clear()
        {
            // The old references stay in the array until they are overwritten.
            top = 0;
        }
    }

    /// <summary>
    /// A basic abstract class that represents an overloaded plus,minus,times and division
    /// operations this can be used along with the Symboltable stuff and packup classes etc 
    /// a operator has some enviroment which presumeably stores the symbol table and then
    /// a apply operator function which is inherited in the derived classes to have any overload
    /// </summary>
    public abstract class IOperatorImp
    {
        /// <param name="Op"></param>
        /// <param name="operand1"></param>
        /// <param name="operand2"></param>
        /// <returns></returns>
        public virtual double ApplyOp(string Op, double operand1, double operand2)
        {
            double ret = 0; // return value for the function
            // Operators are matched by exact string, so the letter operators are listed in both
            // cases.
            switch (Op)
            {
                case "+":
                    ret = (operand1 + operand2);
                    break;
                case "-":
                    ret = (operand1 - operand2);
                    break;
                case "*":
                case "X":
                case "x":
                    ret = (operand1 * operand2);
                    break;
                case "/":
                    // Division follows double rules: dividing by zero gives infinity or NaN rather
                    // than an exception.
                    ret = (operand1 / operand2);
                    break;
                case "e":
                case "E":
                    // e scales by a power of ten; e.g. 1.5 e 3 gives 1500.
                    ret = operand1 * Math.Pow(10, operand2);
                    break;
                case "n":
                case "N":
                case "^": // for powers
                    ret = Math.Pow(operand1, operand2);
                    break;
                case "&&":                 
                    // Convert.ToBoolean maps any nonzero double to true, and the result is 1 or 0;
                    // e.g. 2 && 0 gives 0.
                    ret = Convert.ToDouble(Convert.ToBoolean(operand1) && Convert.ToBoolean(operand2));
                    break;
                case "||":
                    ret = Convert.ToDouble(Convert.ToBoolean(operand1) || Convert.ToBoolean(operand2));
                    break;
                case "=":
                    // Assignment yields the right operand's value; nothing is stored under the
                    // symbol here.
                    ret = operand2;
                    break;
                // Comparison operators, '!' and any other string reach this branch and throw, even
                // though NextToken produces them as tokens.
                default:
                    // there is a pretty large
                    // chance an overloaded class would use this code     
                    throw new ErrorException("Unknown Operator " + Op);

            }
            return ret;
        }
    }

    public class ErrorException : System.Exception
    {
        /// <summary>
        /// The text is kept in _message and passed on as Exception.Message.
        /// </summary>
        public string _message;

        /// <summary>
        /// _messageId stays 0 when the string-only constructor is used.
        /// </summary>
        public Int64 _messageId;

        /// <param name="MessageId"></param>
        /// <param name="Message"></param>
        public ErrorException(Int64 MessageId, string Message) : base(Message)
        {
            _message = Message;
            _messageId = MessageId;
        }


        /// <param name="Message"></param>
        public ErrorException(string Message) : base(Message)
        {
            _message = Message;
        }

        /// <param name="MessageId"></param>
        public ErrorException (Int64 MessageId)
	    {

            _messageId = MessageId;
	    }
    }
}
