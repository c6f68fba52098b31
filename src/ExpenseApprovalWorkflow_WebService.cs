/*
 * Holds the state and event handlers of the expense approval workflow and exposes that workflow as
 * an ASMX web service. Each web method forwards its call to the workflow runtime through Invoke,
 * naming a method of ApprovalContract; the input activity with that MethodName receives it.
 * CreateExpenseReportId is the activating call: it starts an instance, and SetId stores a new GUID
 * that the paired output activity returns through ReportId. SubmitExpenseReport binds its argument
 * to Report. Approve and reject calls both run SetProcessFlag. Settings is a lazily created
 * application-settings singleton.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Web.Services;
using CommunicationContract;

namespace ExpenseApproval
{
    #region Settings Class

    public class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance;
        private static object syncObject = new object();

        public static Settings DefaultInstance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both saw null from each creating an
                // instance.
                if ((defaultInstance == null))
                {
                    lock (syncObject)
                    {
                        if ((defaultInstance == null))
                        {
                            defaultInstance = new Settings();
                        }
                    }
                }
                return defaultInstance; 
            }
        }

        public Settings()
        {
        }
    }

    #endregion

    #region Data Members Class

    public sealed partial class ExpenseApprovalWorkflow : SequentialWorkflowActivity
    {
        private PolicyActivity policyActivity4;
        private PolicyActivity policyActivity3;
        private PolicyActivity policyActivity2;
        private PolicyActivity policyActivity1;
        private WebServiceOutputActivity ReviewExROutput;
        private WebServiceInputActivity ReviewExRInput;
        private EventDrivenActivity ReviewExR;
        private DelayActivity delayActivity1;
        private WebServiceInputActivity ReceiveExRRejection;
        private WebServiceInputActivity ReceiveExRApproval;
        private EventDrivenActivity EscalateExR;
        private EventDrivenActivity RejectExR;
        private EventDrivenActivity AcceptExR;
        private ListenActivity listenActivity1;
        private WhileActivity whileActivity1;
        private WebServiceOutputActivity CreateExROutput;
        private WebServiceInputActivity SubmitExRInput;
        private WebServiceInputActivity CreateExRInput;

        /// <summary>
        /// The ActivityBind paths "Report" and "ReportId" reach these fields through the properties
        /// below, while SetId and SetProcessFlag write the fields directly.
        /// </summary>
        private ExpenseReport report;
        private string reportId;
        private bool processed;
    }

    #endregion
    
    #region Code

    public sealed partial class ExpenseApprovalWorkflow : SequentialWorkflowActivity
    {
        public ExpenseReport Report
        {
            get
            {
                return report;
            }
            set
            {
                report = value;
            }
        }

        public string ReportId
        {
            get
            {
                return reportId;
            }
            set
            {
                reportId = value;
            }
        }

        public bool ExpenseReportProcessed
        {
            get
            {
                return processed;
            }
            set
            {
                processed = value;
            }
        }

        /// <summary>
        /// Counts calls to SendEscalationMsg. It starts at 0, so the first message reads "1
        /// Escalation of Expense Report."
        /// </summary>
        public int escalationCycle = 0;

        public ExpenseApprovalWorkflow()
        {
            InitializeComponent();
            // Each new instance starts with the report not yet processed, until an approval or
            // rejection arrives.
            processed = false;
        }

        private void SetId(object sender, EventArgs e)
        {
            // Runs on InputReceived of the activating CreateExRInput. That activity comes before
            // CreateExROutput, so the caller receives this GUID as the return value.
            reportId = Guid.NewGuid().ToString();
        }

        private void SetProcessFlag(Object sender, EventArgs e)
        {
            // Handles both the approval and the rejection input activities, so either call sets
            // the flag; the flag does not record which of the two arrived.
            processed = true;
        }

        private void SendEscalationMsg(Object sender, EventArgs e)
        {
            escalationCycle++;
            System.Windows.Forms.MessageBox.Show(escalationCycle + " Escalation of Expense Report.");
        }
    }

    #endregion

    #region Web Service

    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1, EmitConformanceClaims = true)]
    public class ExpenseApprovalWorkflow_WebService : System.Workflow.Activities.WorkflowWebService
    {
        /// <summary>
        /// Gives the base class the workflow type, so that it can create instances of
        /// ExpenseApprovalWorkflow and route calls to them.
        /// </summary>
        public ExpenseApprovalWorkflow_WebService()
            : base(typeof(ExpenseApprovalWorkflow))
        {
        }

        [WebMethod(Description = "CreateExpenseReportId", EnableSession = false)]
        public virtual string CreateExpenseReportId()
        {
            // The true argument marks this as the activating call, so the runtime creates a new
            // instance. Element 0 of the reply is the value bound from ReportId.
            return (string)Invoke(typeof(CommunicationContract.ApprovalContract), "CreateExpenseReportId", true, new object[0])[0]; /* Override me to change return value */
        }

        [WebMethod(Description = "SubmitExpenseReport", EnableSession = false)]
        public virtual void SubmitExpenseReport(ExpenseReport expenseReport)
        {
            // Not activating: the report is delivered to SubmitExRInput of an existing instance,
            // whose parameter binding stores it in Report.
            Invoke(typeof(CommunicationContract.ApprovalContract), "SubmitExpenseReport", false, new object[] { expenseReport });
        }

        [WebMethod(Description = "ApproveExpenseReport", EnableSession = false)]
        public virtual void ApproveExpenseReport()
        {
            // Reaches ReceiveExRApproval, which is one branch of the listen activity inside the
            // while loop.
            Invoke(typeof(CommunicationContract.ApprovalContract), "ApproveExpenseReport", false, new object[0]);
        }

        [WebMethod(Description = "RejectExpenseReport", EnableSession = false)]
        public virtual void RejectExpenseReport()
        {
            Invoke(typeof(CommunicationContract.ApprovalContract), "RejectExpenseReport", false, new object[0]);
        }

        [WebMethod(Description = "RetrieveExpenseReport", EnableSession = false)]
        public virtual ExpenseReport RetrieveExpenseReport()
        {
            // Element 0 of the result is the Report value that is bound to ReviewExROutput's
            // return value.
            return (ExpenseReport)Invoke(typeof(CommunicationContract.ApprovalContract), "RetrieveExpenseReport", false, new object[0])[0]; /* Override me to change return value */
        }
    }

    #endregion
}
