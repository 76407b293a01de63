/*
 * Inner tree node that wraps an operator. IsTerminal is false, and Terminal keeps the base's null.
 */
namespace JalteNia.Assistant.Representation
{
    public class OperatorOperand : Operand
    {
        IOperator oper;

        public OperatorOperand(IOperator oper)
        {
            this.oper = oper;
        }


        public override bool IsTerminal => false;

        public override IOperator Operator => oper;

    }
}
