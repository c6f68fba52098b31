// Stand-in for Windows Workflow Foundation 3's runtime, which Mono lacks: each workflow instance
// runs on a thread of its own and takes the web method calls that it waits for.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;

namespace System.Workflow.Runtime
{
    public sealed class WorkflowInstance
    {
        private static readonly Dictionary<Guid, WorkflowInstance> running = new Dictionary<Guid, WorkflowInstance>();
        private readonly List<Call> open = new List<Call>();
        private WebServiceInputActivity[] waiting = { };
        private Call posted;
        private RuleDefinitions rules;

        internal WorkflowInstance(Activity workflow)
        {
            Workflow = workflow;
            lock (running)
                running.Add(InstanceId, this);
        }

        public Guid InstanceId { get; } = Guid.NewGuid();
        public Activity Workflow { get; }

        /// <summary>The last call that each input activity received, by the activity's name.</summary>
        internal Dictionary<string, Call> Received { get; } = new Dictionary<string, Call>();
        internal RuleDefinitions Rules => rules ?? (rules = RuleMarkup.Load(Workflow.GetType()));

        /// <summary>The instance with this id, or null once it has completed or faulted.</summary>
        public static WorkflowInstance GetWorkflow(Guid id)
        {
            lock (running)
                return running.TryGetValue(id, out var instance) ? instance : null;
        }

        /// <summary>
        /// Hands the call to the instance, which must be waiting for it unless the call starts it, and
        /// answers when the instance next waits, completes or faults.
        /// </summary>
        internal object[] Deliver(Type interfaceType, string methodName, object[] arguments, bool start)
        {
            var call = new Call { InterfaceType = interfaceType, MethodName = methodName, Arguments = arguments };
            lock (this)
            {
                if (!start && !waiting.Any(input => Accepts(input, call)))
                    throw new InvalidOperationException(methodName + ": workflow " + InstanceId + " is not waiting for this call");
                waiting = new WebServiceInputActivity[0];
                posted = call;
                Monitor.PulseAll(this);
                if (start)
                    new Thread(Run) { IsBackground = true }.Start();
                while (!call.Answered)
                    Monitor.Wait(this);
            }
            if (call.Fault != null)
                throw new InvalidOperationException(methodName + ": " + call.Fault.Message, call.Fault);
            return call.Result;
        }

        /// <summary>
        /// Waits for a call to one of the input activities among events, or for the timeout of the
        /// delay activity among them; returns the activity whose event came first.
        /// </summary>
        internal Activity Wait(params Activity[] events)
        {
            var delay = events.OfType<DelayActivity>().FirstOrDefault();
            var due = DateTime.UtcNow + (delay?.TimeoutDuration ?? TimeSpan.Zero);
            var inputs = events.OfType<WebServiceInputActivity>().ToArray();
            lock (this)
            {
                Answer(null);
                waiting = inputs;
                for (var left = due - DateTime.UtcNow; posted == null && (delay == null || left > TimeSpan.Zero); left = due - DateTime.UtcNow)
                    Monitor.Wait(this, delay == null ? Timeout.InfiniteTimeSpan : left);
                waiting = new WebServiceInputActivity[0];
                if (posted == null)
                    return delay;
                open.Add(posted);
                var received = inputs.First(input => Accepts(input, posted));
                Received[received.Name] = posted;
                posted = null;
                return received;
            }
        }

        private static bool Accepts(WebServiceInputActivity input, Call call)
        {
            return input.InterfaceType == call.InterfaceType && input.MethodName == call.MethodName;
        }

        private void Run()
        {
            Exception fault = null;
            try
            {
                Workflow.Execute(this);
            }
            catch (Exception e)
            {
                fault = e is TargetInvocationException ? e.InnerException : e;
            }
            lock (running)
                running.Remove(InstanceId);
            lock (this)
                Answer(fault);
        }

        private void Answer(Exception fault)
        {
            foreach (var call in open)
            {
                call.Fault = fault;
                call.Answered = true;
            }
            open.Clear();
            Monitor.PulseAll(this);
        }
    }
}
