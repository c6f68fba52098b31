/*
 * Declares the calls a client makes on one expense report (getting an id, submitting, approving,
 * rejecting and retrieving it) and the submitter, purpose and amount record that submit takes and
 * retrieve returns.
 */
namespace CommunicationContract
{
    public interface ApprovalContract
    {
        string CreateExpenseReportId();
        void SubmitExpenseReport(ExpenseReport expenseReport);
        /// <summary>
        /// Approve, reject and retrieve take no id or report, so the report they act on must come
        /// from the caller's context rather than from arguments.
        /// </summary>
        void ApproveExpenseReport();
        void RejectExpenseReport();
        ExpenseReport RetrieveExpenseReport();
    }

    public class ExpenseReport
    {
        private string submitter;
        private string purpose;
        private decimal amount;

        public string Submitter
        {
            get
            {
                return submitter;
            }
            set
            {
                submitter = value;
            }
        }

        public string Purpose
        {
            get
            {
                return purpose;
            }
            set
            {
                purpose = value;
            }
        }

        public decimal Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
            }
        }
    }
}
