/*
 * Leaf tree node that wraps a value or variable property. IsTerminal is true, and Operator keeps
 * the base's null.
 */
namespace JalteNia.Assistant.Representation
{
    public class TerminalOperand : Operand
    {
        IProperty property;

        public TerminalOperand(IProperty property)
        {
            this.property = property;
        }


        public override bool IsTerminal => true;
        public override IProperty Terminal => property;
    }
}
