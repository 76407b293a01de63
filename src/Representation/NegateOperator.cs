/*
 * Unary operator of type Negate that holds one operand, and the parser builds it for a leading
 * minus. Operands is an iterator that yields that single operand.
 */
using System.Collections.Generic;

namespace JalteNia.Assistant.Representation
{
    public class NegateOperator : IOperator
    {
        IOperand operand;

        public NegateOperator(IOperand operand)
        {
            this.operand = operand;
        }


        public OpType Type => OpType.Negate;


        public IEnumerable<IOperand> Operands
        {
            get
            {
                yield return operand;
            }
        }
    }
}
