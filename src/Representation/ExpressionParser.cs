/*
 * Builds Sprache parsers that turn text into an Operand tree, and FromString stores the parsed
 * root on an ExpressionProperty. Precedence rises from comparisons, through + and -, then * and /,
 * then right-associative ^, then unary minus, and finally parenthesised expressions or terminals.
 * Text that is not one whole expression is read as a string expression made of literal text and
 * braced variables, wrapped in a terminal. Parsers exposed as properties are rebuilt on each
 * access. The recursion from Term back to Expression sits inside a query lambda, so it runs only
 * after a '(' has matched.
 */
using Sprache;
using System;
using System.Linq;

namespace JalteNia.Assistant.Representation
{
    public static class ExpressionParser
    {
        public static ExpressionProperty FromString(this ExpressionProperty property, string text)
        {
            // Sprache's Parse throws a ParseException when neither alternative matches the whole
            // text. On success the property is changed in place and returned, so calls can be
            // chained.
            var root = ExpressionOrStringExpression.Parse(text);
            property.Root = root;
            return property;
        }


        #region DataTypes
        public static Parser<VariableProperty> Identifier => 
            Variable.Select(name => new VariableProperty("variable", name));
        public static Parser<DoubleProperty> DoubleValue =>
            Parse.Decimal.Select(x => new DoubleProperty("double", x));
        /// <summary>
        /// Parse.Not rejects digits followed by a period, so "3.5" fails here and is later read by
        /// DoubleValue.
        /// </summary>
        public static Parser<IntProperty> IntValue =>
            from number in Parse.Number
            from notPeriod in Parse.Not(Parse.Char('.'))
            select new IntProperty("int", number);
        /// <summary>
        /// Matching ignores case, but the input's own spelling is kept, so "TRUE" yields a
        /// BoolProperty holding "TRUE".
        /// </summary>
        public static Parser<BoolProperty> BoolValue =>
            Parse.Text(Parse.Token(Parse.IgnoreCase("false")).Or(Parse.Token(Parse.IgnoreCase("true")))).
                Select(x => new BoolProperty("bool", x));

        #endregion


        #region Arithmetics
        public static Parser<Operand> Terminal =>
            Identifier.Select(property => new TerminalOperand(property))
                .Or(IntValue.Select(property => new TerminalOperand(property)))
                .Or<Operand>(BoolValue.Select(property => new TerminalOperand(property)));
        
        /// <summary>
        /// Doubles are tried only after identifiers, ints and bools fail.
        /// </summary>
        public static Parser<Operand> LowPriorityTerminal => Terminal.Or(DoubleValue.Select(property => new TerminalOperand(property)));

        public static Parser<Operand> Term => (
            from parentheses in Parse.Char('(')
            from expr in Expression
            from closeParentheses in Parse.Char(')')
            select expr
        ).Or(LowPriorityTerminal);


        /// <summary>
        /// The minus binds to a single Term, so "-2^2" becomes (-2)^2, and "3--2" is a subtraction
        /// of a negated 2.
        /// </summary>
        public static Parser<Operand> Operand => (
            from negateSign in Parse.Char('-')
            from term in Term
            select new OperatorOperand(new NegateOperator(term))
        ).Or(Term);




        public static Parser<OpType> Operator(string text, OpType type)
        {
            // Token allows whitespace around the symbol, and Return swaps the matched text for the
            // enum value.
            return Parse.String(text).Token().Return(type);
        }

        public static Parser<OpType> Add = Operator("+", OpType.Add);
        public static Parser<OpType> Subtract = Operator("-", OpType.Subtract);
        public static Parser<OpType> Multiply = Operator("*", OpType.Multiply);
        public static Parser<OpType> Divide = Operator("/", OpType.Divide);
        public static Parser<OpType> Power = Operator("^", OpType.Power);

        public static Parser<OpType> Less = Operator("<", OpType.Less);
        public static Parser<OpType> Greater = Operator(">", OpType.Greater);
        public static Parser<OpType> Equal = Operator("=", OpType.Equals);
        /// <summary>
        /// "=" and "==" produce the same Equals type.
        /// </summary>
        public static Parser<OpType> DoubleEqual = Operator("==", OpType.Equals);
        public static Parser<OpType> Greater_OR = Operator(">=", OpType.Greater_OR);
        public static Parser<OpType> Less_OR = Operator("<=", OpType.Less_OR);
        public static Parser<OpType> NotEqual = Operator("!=", OpType.NotEqual);

        /// <summary>
        /// ChainRightOperator groups to the right, so "2^3^2" is 2^(3^2). The other chains group to
        /// the left, so "8/4/2" is (8/4)/2.
        /// </summary>
        public static Parser<Operand> HighPrioritySubExpr => Parse.ChainRightOperator(Power, Operand, (opType, left, right) => new OperatorOperand(new BinaryOperator(left, opType, right)));
        public static Parser<Operand> MidPrioritySubExpr => Parse.ChainOperator(Multiply.Or(Divide), HighPrioritySubExpr, (opType, left, right) => new OperatorOperand(new BinaryOperator(left, opType, right)));
        public static Parser<Operand> LowPrioritySubExpr => Parse.ChainOperator(Add.Or(Subtract), MidPrioritySubExpr, (opType, left, right) => new OperatorOperand(new BinaryOperator(left, opType, right)));
        /// <summary>
        /// The two-character operators come before their one-character prefixes. If "&lt;" matched
        /// first in "a&lt;=b", the remaining "=" would fail as an operand.
        /// </summary>
        public static Parser<OpType> Comparison =>
            Less_OR.Or(Less)
            .Or(Greater_OR).Or(Greater)
            .Or(DoubleEqual).Or(Equal).Or(NotEqual);

        public static Parser<Operand> Expression => Parse.ChainOperator(Comparison, LowPrioritySubExpr, 
            (comparisonType, left, right) => 
                new OperatorOperand(new BinaryOperator(left, comparisonType, right)));

        #endregion

        #region StringExpression

        public static Parser<string> StringLiteral =>
            Parse.Text(Parse.AtLeastOnce(Parse.CharExcept('{'))).Select(text => text);
        /// <summary>
        /// The braces are kept in the result, so "{speed}" yields "{speed}" rather than "speed",
        /// and that is also the name Identifier stores.
        /// </summary>
        public static Parser<string> Variable => 
            from beginChar in Parse.Text(Parse.Once(Parse.Char('{')))
            from name in Parse.Text(Parse.AtLeastOnce(Parse.CharExcept('}')).Token())
            from endChar in Parse.Text(Parse.Once(Parse.Char('}')))
            select beginChar + name + endChar;

        public static Parser<string> StringExpressionComponent => StringLiteral.Or(Variable);
        /// <summary>
        /// Many accepts zero components, so empty text gives a string expression holding an empty
        /// string.
        /// </summary>
        public static Parser<StringExpressionProperty> StringExpression => 
            Parse.Many(StringExpressionComponent).Select(strings => new StringExpressionProperty("string", string.Concat(strings.ToArray()))); 

        /// <summary>
        /// End requires all input to be consumed. "1+2" therefore becomes an expression tree, while
        /// "Speed is {speed}" fails as an expression and falls back to a string expression.
        /// </summary>
        public static Parser<Operand> ExpressionOrStringExpression =>
            Expression.End().Or(StringExpression.End().Select(expression => new TerminalOperand(expression)));

        #endregion
    }
}
