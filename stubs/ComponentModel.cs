// Stand-in for Windows Workflow Foundation 3's runtime, which Mono lacks: the activity tree and its
// bindings, only as far as the project uses them.
using System.Collections.Generic;
using System.Workflow.Runtime;

namespace System.Workflow.ComponentModel
{
    public class Activity
    {
        public string Name { get; set; }

        protected internal virtual void Execute(WorkflowInstance instance)
        {
        }
    }

    public class CompositeActivity : Activity
    {
        public List<Activity> Activities { get; } = new List<Activity>();

        protected bool CanModifyActivities { get; set; }

        protected internal override void Execute(WorkflowInstance instance)
        {
            foreach (var activity in Activities)
                activity.Execute(instance);
        }
    }

    /// <summary>Names a property (Path) of the workflow, the activity called Name.</summary>
    public sealed class ActivityBind
    {
        public string Name { get; set; }
        public string Path { get; set; }

        internal object GetValue(Activity workflow) => workflow.GetType().GetProperty(Path).GetValue(workflow);
        internal void SetValue(Activity workflow, object value) => workflow.GetType().GetProperty(Path).SetValue(workflow, value);
    }

    public sealed class DependencyProperty
    {
    }

    public sealed class WorkflowParameterBinding
    {
        public static readonly DependencyProperty ValueProperty = new DependencyProperty();

        public string ParameterName { get; set; }
        internal ActivityBind Value { get; private set; }

        public void SetBinding(DependencyProperty property, ActivityBind bind) => Value = bind;
    }
}

namespace System.Workflow.ComponentModel.Design
{
    /// <summary>One web method call on its way to a workflow instance, and its answer.</summary>
    internal sealed class Call
    {
        internal Type InterfaceType;
        internal string MethodName;
        internal object[] Arguments;
        internal object[] Result = new object[1];
        internal Exception Fault;
        internal bool Answered;
    }
}
