/*
 * Each test drives one or more workflow instances purely through web method calls. xUnit builds a
 * fresh test object per test, so the stored cookie starts null and a test only ever reaches
 * instances it started itself. The checks cover new ids, repeated retrieval, the end of an
 * instance after a decision, the timed escalation, and refusal of calls that nothing is waiting
 * for.
 */
using System;
using System.IO;
using System.Threading;
using System.Web;
using System.Workflow.Runtime;
using CommunicationContract;
using Xunit;

namespace ExpenseApproval.Tests
{
    /// <summary>Calls the web service as ASP.NET does, carrying the instance cookie from each response to the next request.</summary>
    public class ExpenseApprovalWorkflowTests
    {
        private HttpCookie instanceCookie;

        static ExpenseApprovalWorkflowTests()
        {
            // A static constructor runs once, before any test, giving the AppDomain the root
            // virtual path that ASP.NET reads for the application when no web host has set one.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        private T Call<T>(Func<ExpenseApprovalWorkflow_WebService, T> method)
        {
            var request = new HttpRequest("", "http://localhost/ExpenseApprovalWorkflow_WebService.asmx", "");
            if (instanceCookie != null)
                request.Cookies.Add(instanceCookie);
            var response = new HttpResponse(TextWriter.Null);
            HttpContext.Current = new HttpContext(request, response);
            var answer = method(new ExpenseApprovalWorkflow_WebService());
            // Only a response that set a cookie replaces the stored one. Activating calls set it,
            // so a later CreateExpenseReportId moves the test onto its new instance, while other
            // calls keep targeting the current one.
            if (response.Cookies.Count > 0)
                instanceCookie = response.Cookies[0];
            return answer;
        }

        private void Call(Action<ExpenseApprovalWorkflow_WebService> method)
        {
            // The void overload returns a dummy 0 so that void calls go through the same request,
            // context and cookie handling as calls that answer.
            Call(service => { method(service); return 0; });
        }

        private static ExpenseReport Report()
        {
            return new ExpenseReport { Submitter = "Ann", Purpose = "Train to Leeds", Amount = 42.50m };
        }

        [Fact]
        public void CreateExpenseReportIdAnswersANewGuidForEachInstance()
        {
            // Each CreateExpenseReportId is an activating call, so the two calls start two
            // instances and must answer two different ids; Guid.Parse also fails the test if an
            // answer is not a Guid.
            var first = Guid.Parse(Call(service => service.CreateExpenseReportId()));
            var second = Guid.Parse(Call(service => service.CreateExpenseReportId()));
            Assert.NotEqual(first, second);
        }

        [Fact]
        public void RetrieveExpenseReportAnswersTheSubmittedReportEachTime()
        {
            Call(service => service.CreateExpenseReportId());
            Call(service => service.SubmitExpenseReport(Report()));
            for (var i = 0; i < 2; i++)
            {
                var report = Call(service => service.RetrieveExpenseReport());
                Assert.Equal(new object[] { "Ann", "Train to Leeds", 42.50m }, new object[] { report.Submitter, report.Purpose, report.Amount });
            }
            // Decided, so that no second escalation box opens beside the escalation test's.
            Call(service => service.RejectExpenseReport());
        }

        [Fact]
        public void ApprovalAndRejectionEachCompleteTheirInstance()
        {
            // Both decisions run the same create, submit and decide sequence, each on a fresh
            // instance because the create call replaces the cookie.
            foreach (Action<ExpenseApprovalWorkflow_WebService> decide in new Action<ExpenseApprovalWorkflow_WebService>[] { s => s.ApproveExpenseReport(), s => s.RejectExpenseReport() })
            {
                Call(service => service.CreateExpenseReportId());
                Call(service => service.SubmitExpenseReport(Report()));
                Call(decide);
                // Once decided, the instance finishes and leaves the running set, so the cookie no
                // longer finds it and the service throws InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => Call(service => service.RetrieveExpenseReport()));
            }
        }

        [Fact]
        public void TenSecondsWithoutADecisionEscalateOnce()
        {
            Call(service => service.CreateExpenseReportId());
            Call(service => service.SubmitExpenseReport(Report()));
            // Twelve seconds lets one ten-second period pass but not two, which is what the
            // assertion of exactly one cycle relies on.
            Thread.Sleep(TimeSpan.FromSeconds(12));
            // The instance id is read back from the cookie and the workflow object taken straight
            // from the runtime. GetWorkflow gives null once an instance completes, so this works
            // only while the report is still undecided.
            var workflow = (ExpenseApprovalWorkflow)WorkflowInstance.GetWorkflow(Guid.Parse(instanceCookie.Value)).Workflow;
            Assert.Equal(1, workflow.escalationCycle);
        }

        [Fact]
        public void CallsThatNoInstanceWaitsForAreRefused()
        {
            // With no cookie yet, no instance can be found, so a plain submit is refused.
            Assert.Throws<InvalidOperationException>(() => Call(service => service.SubmitExpenseReport(Report())));
            Call(service => service.CreateExpenseReportId());
            // The new instance is waiting for a submit, not an approval, so delivering
            // ApproveExpenseReport is refused as a call it is not waiting for.
            Assert.Throws<InvalidOperationException>(() => Call(service => service.ApproveExpenseReport()));
        }
    }
}
