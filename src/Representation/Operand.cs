/*
 * Base for expression tree nodes. Operator and Terminal return null unless a subclass overrides
 * one of them to match its IsTerminal value.
 */
namespace JalteNia.Assistant.Representation
{
    public abstract class Operand:IOperand
    {
        public Operand()
        {
            
        }


        public abstract bool IsTerminal { get; }

        public virtual IOperator Operator => null;
        public virtual IProperty Terminal => null;
    }
}
