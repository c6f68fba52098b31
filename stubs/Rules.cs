// Stand-in for Windows Workflow Foundation 3's runtime, which Mono lacks: the rules of a workflow,
// read from its .rules markup and evaluated on the workflow object. Only the CodeDom expressions
// and statements that the project's .rules file uses are evaluated, and rules are not chained.
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Markup;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/workflow", "System.Workflow.Activities.Rules")]

namespace System.Workflow.Activities.Rules
{
    public sealed class RuleDefinitions
    {
        public List<RuleSet> RuleSets { get; } = new List<RuleSet>();
        public List<RuleExpressionCondition> Conditions { get; } = new List<RuleExpressionCondition>();
    }

    public sealed class RuleSet
    {
        public string Name { get; set; }
        public List<Rule> Rules { get; } = new List<Rule>();
    }

    public sealed class Rule
    {
        public string Name { get; set; }
        public RuleExpressionCondition Condition { get; set; }
        public List<RuleStatementAction> ThenActions { get; } = new List<RuleStatementAction>();
        public List<RuleStatementAction> ElseActions { get; } = new List<RuleStatementAction>();
    }

    public sealed class RuleExpressionCondition
    {
        public string Name { get; set; }
        public CodeExpression Expression { get; set; }
    }

    public sealed class RuleStatementAction
    {
        public CodeStatement CodeDomStatement { get; set; }
    }

    public sealed class RuleSetReference
    {
        public string RuleSetName { get; set; }

        /// <summary>Runs each rule's ThenActions where its condition holds, else its ElseActions.</summary>
        internal void Execute(WorkflowInstance instance)
        {
            // Rules run once each, in list order; WF3 orders them by descending Priority, which
            // this stub's Rule does not carry.
            foreach (var rule in instance.Rules.RuleSets.Single(set => set.Name == RuleSetName).Rules)
                foreach (var action in RuleEvaluator.Holds(rule.Condition.Expression, instance.Workflow) ? rule.ThenActions : rule.ElseActions)
                    RuleEvaluator.Evaluate(((CodeExpressionStatement)action.CodeDomStatement).Expression, instance.Workflow);
        }
    }

    public sealed class RuleConditionReference
    {
        public string ConditionName { get; set; }

        internal bool Evaluate(WorkflowInstance instance)
        {
            return RuleEvaluator.Holds(instance.Rules.Conditions.Single(c => c.Name == ConditionName).Expression, instance.Workflow);
        }
    }
}

namespace System.Workflow.ComponentModel.Compiler
{
    internal static class RuleEvaluator
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static bool Holds(CodeExpression condition, object workflow) => (bool)Evaluate(condition, workflow);

        /// <summary>Evaluates the expression with "this" standing for the workflow, private members included.</summary>
        internal static object Evaluate(CodeExpression expression, object workflow)
        {
            switch (expression)
            {
                case CodeThisReferenceExpression _:
                    return workflow;
                case CodePrimitiveExpression primitive:
                    return primitive.Value;
                case CodePropertyReferenceExpression property:
                    var owner = Evaluate(property.TargetObject, workflow);
                    return owner.GetType().GetProperty(property.PropertyName, Members).GetValue(owner);
                case CodeBinaryOperatorExpression binary when binary.Operator == CodeBinaryOperatorType.ValueEquality:
                    return Equals(Evaluate(binary.Left, workflow), Evaluate(binary.Right, workflow));
                case CodeMethodInvokeExpression invoke:
                    var target = Evaluate(invoke.Method.TargetObject, workflow);
                    var arguments = invoke.Parameters.Cast<CodeExpression>().Select(p => Evaluate(p, workflow)).ToArray();
                    return target.GetType().GetMethod(invoke.Method.MethodName, Members).Invoke(target, arguments);
            }
            throw new NotSupportedException("Rule expression " + expression.GetType().Name);
        }
    }
}

namespace System.Workflow.ComponentModel.Serialization
{
    internal static class RuleMarkup
    {
        /// <summary>Reads the embedded resource named after the workflow type plus ".rules".</summary>
        internal static RuleDefinitions Load(Type workflowType)
        {
            using (var markup = workflowType.Assembly.GetManifestResourceStream(workflowType.FullName + ".rules"))
                return (RuleDefinitions)System.Xaml.XamlServices.Load(markup);
        }
    }
}
