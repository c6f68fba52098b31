// Stand-in for Windows Workflow Foundation 3's runtime, which Mono lacks: the activities that the
// project uses, each run in order on its instance's thread, and the web service that calls them.
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;

namespace System.Workflow.Activities
{
    public class SequentialWorkflowActivity : CompositeActivity
    {
    }

    public sealed class EventDrivenActivity : CompositeActivity
    {
    }

    /// <summary>Waits for the first child of each branch and runs the branch whose child comes first.</summary>
    public sealed class ListenActivity : CompositeActivity
    {
        protected internal override void Execute(WorkflowInstance instance)
        {
            var branches = Activities.Cast<CompositeActivity>().ToList();
            var first = instance.Wait(branches.Select(branch => branch.Activities[0]).ToArray());
            (first as WebServiceInputActivity)?.Receive(instance);
            foreach (var activity in branches.First(branch => branch.Activities[0] == first).Activities.Skip(1))
                activity.Execute(instance);
        }
    }

    public sealed class WhileActivity : CompositeActivity
    {
        public RuleConditionReference Condition { get; set; }

        protected internal override void Execute(WorkflowInstance instance)
        {
            while (Condition.Evaluate(instance))
                base.Execute(instance);
        }
    }

    public sealed class DelayActivity : Activity
    {
        public TimeSpan TimeoutDuration { get; set; }

        protected internal override void Execute(WorkflowInstance instance) => instance.Wait(this);
    }

    public sealed class PolicyActivity : Activity
    {
        public RuleSetReference RuleSetReference { get; set; }

        protected internal override void Execute(WorkflowInstance instance) => RuleSetReference.Execute(instance);
    }

    public sealed class WebServiceInputActivity : Activity
    {
        public Type InterfaceType { get; set; }
        public string MethodName { get; set; }
        public bool IsActivating { get; set; }
        public List<WorkflowParameterBinding> ParameterBindings { get; } = new List<WorkflowParameterBinding>();

        public event EventHandler InputReceived;

        protected internal override void Execute(WorkflowInstance instance)
        {
            instance.Wait(this);
            Receive(instance);
        }

        /// <summary>Binds the arguments of the call just received, by parameter name, then raises InputReceived.</summary>
        internal void Receive(WorkflowInstance instance)
        {
            var call = instance.Received[Name];
            var parameters = InterfaceType.GetMethod(MethodName).GetParameters();
            foreach (var binding in ParameterBindings)
                binding.Value.SetValue(instance.Workflow, call.Arguments[Array.FindIndex(parameters, p => p.Name == binding.ParameterName)]);
            InputReceived?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Sets the answer to the call that InputActivityName received.</summary>
    public sealed class WebServiceOutputActivity : Activity
    {
        public string InputActivityName { get; set; }
        public List<WorkflowParameterBinding> ParameterBindings { get; } = new List<WorkflowParameterBinding>();

        protected internal override void Execute(WorkflowInstance instance)
        {
            // Only the (ReturnValue) binding is applied in this stub, and only to the call's
            // single result slot; WF3's output activity also fills out and ref parameters from its
            // other bindings.
            foreach (var binding in ParameterBindings.Where(b => b.ParameterName == "(ReturnValue)"))
                instance.Received[InputActivityName].Result[0] = binding.Value.GetValue(instance.Workflow);
        }
    }

    /// <summary>Each activating call starts an instance and sets its id in a cookie; other calls find it by that cookie.</summary>
    public class WorkflowWebService : WebService
    {
        private const string CookieName = "WorkflowInstanceId";
        private readonly Type workflowType;

        protected WorkflowWebService(Type workflowType)
        {
            this.workflowType = workflowType;
        }

        protected object[] Invoke(Type interfaceType, string methodName, bool isActivation, object[] parameters)
        {
            if (isActivation)
            {
                var started = new WorkflowInstance((Activity)Activator.CreateInstance(workflowType));
                Context.Response.Cookies.Add(new HttpCookie(CookieName, started.InstanceId.ToString()));
                return started.Deliver(interfaceType, methodName, parameters, true);
            }
            var cookie = Context.Request.Cookies[CookieName];
            Guid id;
            var instance = cookie != null && Guid.TryParse(cookie.Value, out id) ? WorkflowInstance.GetWorkflow(id) : null;
            if (instance == null)
                throw new InvalidOperationException(methodName + ": no running workflow instance for this caller");
            return instance.Deliver(interfaceType, methodName, parameters, false);
        }
    }
}
