/*
 * An expression tree in which each operand is either a terminal property or an operator over
 * further operands. OpType names the operations, and BinaryOperator is the two-operand node.
 */
using System.Collections.Generic;

namespace JalteNia.Assistant.Representation
{
    public interface IOperand
    {
        bool IsTerminal { get; }

        IOperator Operator { get; }

        IProperty Terminal { get; }
    }

    public interface IOperator
    {
        OpType Type { get; }

        IEnumerable<IOperand> Operands { get; }
    }

    public enum OpType
    {
        Add,
        Subtract,
        Multiply,
        Divide,
        Power,
        Less,
        Greater,
        Equals,
        Greater_OR,
        Less_OR,
        NotEqual,
        Negate
    }

    public class BinaryOperator : IOperator
    {
        IOperand left;
        IOperand right;

        public BinaryOperator(IOperand left, OpType type, IOperand right)
        {
            this.left = left;
            this.Type = type;
            this.right = right;
        }


        public OpType Type { get; private set; }


        public IEnumerable<IOperand> Operands
        {
            // This is an iterator, so it yields left then right, in that fixed order, each time
            // the sequence is enumerated.
            get
            {
                yield return left;
                yield return right;
            }
        }
    }
}
