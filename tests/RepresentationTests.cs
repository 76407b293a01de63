/*
 * Tests how expression properties parse into operator trees, how a script graph copies into a node
 * graph, and which next nodes a script node reports. Operands checks that an operand is an
 * operator of the expected type and returns its children. AssertTerminal checks a leaf's property
 * type and raw text.
 */
using System.Linq;
using JalteNia.Assistant.JalteNiaLoading;
using JalteNia.Assistant.JalteNiaScenario;
using JalteNia.Assistant.Representation;
using Xunit;

namespace JalteNia.Assistant.Tests
{
    public class RepresentationTests
    {
        static IOperand[] Operands(IOperand operand, OpType type)
        {
            Assert.False(operand.IsTerminal);
            Assert.Equal(type, operand.Operator.Type);
            return operand.Operator.Operands.ToArray();
        }

        static void AssertTerminal<T>(IOperand operand, string val) where T : IProperty
        {
            Assert.True(operand.IsTerminal);
            Assert.IsType<T>(operand.Terminal);
            Assert.Equal(val, operand.Terminal.Val);
        }

        [Fact]
        public void ArithmeticComparisonParsesIntoOperatorTree()
        {
            // + binds tighter than >=, so the root is Greater_OR with the sum on the left and 10
            // on the right.
            var comparison = Operands(new ExpressionProperty("condition", "{score} + 2 >= 10").Root, OpType.Greater_OR);
            var sum = Operands(comparison[0], OpType.Add);
            AssertTerminal<VariableProperty>(sum[0], "{score}");
            AssertTerminal<IntProperty>(sum[1], "2");
            AssertTerminal<IntProperty>(comparison[1], "10");
        }

        [Fact]
        public void SpacedSubtractionAndDivisionParseIntoOperatorTree()
        {
            // Division binds tighter than subtraction, so the tree is {gold} - ({p} / 2) and not
            // ({gold} - {p}) / 2.
            var comparison = Operands(new ExpressionProperty("condition", "{gold} - {p} / 2 >= 10").Root, OpType.Greater_OR);
            var difference = Operands(comparison[0], OpType.Subtract);
            AssertTerminal<VariableProperty>(difference[0], "{gold}");
            var quotient = Operands(difference[1], OpType.Divide);
            AssertTerminal<VariableProperty>(quotient[0], "{p}");
            AssertTerminal<IntProperty>(quotient[1], "2");
        }

        [Fact]
        public void NegationParsesIntoNegateOperator()
        {
            // A leading minus becomes a Negate operator with exactly one operand.
            var comparison = Operands(new ExpressionProperty("condition", "-{debt} < 3").Root, OpType.Less);
            AssertTerminal<VariableProperty>(Operands(comparison[0], OpType.Negate).Single(), "{debt}");
            AssertTerminal<IntProperty>(comparison[1], "3");
        }

        [Fact]
        public void TextWithVariableParsesIntoStringExpression()
        {
            // Free text containing a variable is not split into operators; the whole string stays
            // one StringExpressionProperty leaf.
            var root = new ExpressionProperty("content", "Hello {name}, welcome aboard").Root;
            AssertTerminal<StringExpressionProperty>(root, "Hello {name}, welcome aboard");
        }

        [Fact]
        public void ScriptGraphCopiesIntoNodeGraph()
        {
            var store = new GraphStore();
            var script = Frames.Load("Harbour", store).GetSceneGraph(store).Root.GetScriptGraph(store);

            // The copy must keep every vertex and every edge of the script graph.
            var nodes = script.ToNodeGraph();

            Assert.Equal(script.Graph.VertexCount, nodes.VertexCount);
            Assert.Equal(script.Graph.EdgeCount, nodes.EdgeCount);
        }

        static ScriptNode Node(string type, params IProperty[] properties)
        {
            // Every node gets ID "1", because GetNextNodes is expected to depend only on the type
            // and properties.
            var node = new ScriptNode("1") { Type = type };
            foreach (var property in properties)
                node.SetProperty(property);
            return node;
        }

        [Fact]
        public void ChoicesAndBranchesLeadToTheirNonNegativeIndices()
        {
            // Choices are split on "~-~" into "label~~index" parts, and the -1 of "Stay" is
            // dropped, leaving 3 and 5. For buttons, next 9 is not among the results. The keys are
            // sorted because order is not asserted.
            var choice = Node("choice", new StringProperty("choiceType", "buttons"), new IntProperty("next", 9),
                new ChoicesProperty("choices", "Left~~3~-~Stay~~-1~-~Right~~5"));
            Assert.Equal(new[] { "3", "5" }, choice.GetNextNodes().OrderBy(key => key));

            // For an open_response choice, next 9 is the only result and the choice's index 3 is
            // ignored.
            var openResponse = Node("choice", new StringProperty("choiceType", "open_response"), new IntProperty("next", 9),
                new ChoicesProperty("choices", "Anything~~3"));
            Assert.Equal(new[] { "9" }, openResponse.GetNextNodes());

            // For an if node, the branch to -1 is dropped and the else branch to 12 is kept.
            var branch = Node("if", new ConditionalProperty("choices", "{coins} > 2~~-1~-~else~~12"));
            Assert.Equal(new[] { "12" }, branch.GetNextNodes());
        }
    }
}
