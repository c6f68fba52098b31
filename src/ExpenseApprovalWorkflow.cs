/*
 * Builds the activity tree: an activating call returns a new id, a report is submitted, then a
 * loop waits for approval, rejection, review or a ten-second timeout.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;

namespace ExpenseApproval
{
	partial class ExpenseApprovalWorkflow
	{
		#region Designer generated code
		
		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.CanModifyActivities = true;
			System.Workflow.ComponentModel.ActivityBind activitybind1 = new System.Workflow.ComponentModel.ActivityBind();
			System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding1 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
			System.Workflow.Activities.Rules.RuleSetReference ruleset1 = new System.Workflow.Activities.Rules.RuleSetReference();
			System.Workflow.Activities.Rules.RuleSetReference ruleset2 = new System.Workflow.Activities.Rules.RuleSetReference();
			System.Workflow.Activities.Rules.RuleSetReference ruleset3 = new System.Workflow.Activities.Rules.RuleSetReference();
			System.Workflow.Activities.Rules.RuleConditionReference ruleconditionreference1 = new System.Workflow.Activities.Rules.RuleConditionReference();
			System.Workflow.ComponentModel.ActivityBind activitybind3 = new System.Workflow.ComponentModel.ActivityBind();
			System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding2 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
			System.Workflow.ComponentModel.ActivityBind activitybind2 = new System.Workflow.ComponentModel.ActivityBind();
			System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding3 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
			System.Workflow.Activities.Rules.RuleSetReference ruleset4 = new System.Workflow.Activities.Rules.RuleSetReference();
			this.ReviewExROutput = new System.Workflow.Activities.WebServiceOutputActivity();
			this.ReviewExRInput = new System.Workflow.Activities.WebServiceInputActivity();
			this.policyActivity2 = new System.Workflow.Activities.PolicyActivity();
			this.delayActivity1 = new System.Workflow.Activities.DelayActivity();
			this.policyActivity4 = new System.Workflow.Activities.PolicyActivity();
			this.ReceiveExRRejection = new System.Workflow.Activities.WebServiceInputActivity();
			this.policyActivity3 = new System.Workflow.Activities.PolicyActivity();
			this.ReceiveExRApproval = new System.Workflow.Activities.WebServiceInputActivity();
			this.ReviewExR = new System.Workflow.Activities.EventDrivenActivity();
			this.EscalateExR = new System.Workflow.Activities.EventDrivenActivity();
			this.RejectExR = new System.Workflow.Activities.EventDrivenActivity();
			this.AcceptExR = new System.Workflow.Activities.EventDrivenActivity();
			this.listenActivity1 = new System.Workflow.Activities.ListenActivity();
			this.whileActivity1 = new System.Workflow.Activities.WhileActivity();
			this.SubmitExRInput = new System.Workflow.Activities.WebServiceInputActivity();
			this.CreateExROutput = new System.Workflow.Activities.WebServiceOutputActivity();
			this.policyActivity1 = new System.Workflow.Activities.PolicyActivity();
			this.CreateExRInput = new System.Workflow.Activities.WebServiceInputActivity();
			// 
			// ReviewExROutput
			// 
			this.ReviewExROutput.InputActivityName = "ReviewExRInput";
			this.ReviewExROutput.Name = "ReviewExROutput";
			activitybind1.Name = "ExpenseApprovalWorkflow";
			activitybind1.Path = "Report";
			workflowparameterbinding1.ParameterName = "(ReturnValue)";
			workflowparameterbinding1.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, activitybind1);
			this.ReviewExROutput.ParameterBindings.Add(workflowparameterbinding1);
			// 
			// ReviewExRInput
			// 
			this.ReviewExRInput.InterfaceType = typeof(CommunicationContract.ApprovalContract);
			this.ReviewExRInput.MethodName = "RetrieveExpenseReport";
			this.ReviewExRInput.Name = "ReviewExRInput";
			// 
			// policyActivity2
			// 
			this.policyActivity2.Name = "policyActivity2";
			ruleset1.RuleSetName = "Rule Set2";
			this.policyActivity2.RuleSetReference = ruleset1;
			// 
			// delayActivity1
			// 
			this.delayActivity1.Name = "delayActivity1";
			this.delayActivity1.TimeoutDuration = System.TimeSpan.Parse("00:00:10");
			// 
			// policyActivity4
			// 
			this.policyActivity4.Name = "policyActivity4";
			ruleset2.RuleSetName = "Rule Set4";
			this.policyActivity4.RuleSetReference = ruleset2;
			// 
			// ReceiveExRRejection
			// 
			this.ReceiveExRRejection.InterfaceType = typeof(CommunicationContract.ApprovalContract);
			this.ReceiveExRRejection.MethodName = "RejectExpenseReport";
			this.ReceiveExRRejection.Name = "ReceiveExRRejection";
			this.ReceiveExRRejection.InputReceived += new System.EventHandler(this.SetProcessFlag);
			// 
			// policyActivity3
			// 
			this.policyActivity3.Name = "policyActivity3";
			ruleset3.RuleSetName = "Rule Set3";
			this.policyActivity3.RuleSetReference = ruleset3;
			// 
			// ReceiveExRApproval
			// 
			this.ReceiveExRApproval.InterfaceType = typeof(CommunicationContract.ApprovalContract);
			this.ReceiveExRApproval.MethodName = "ApproveExpenseReport";
			this.ReceiveExRApproval.Name = "ReceiveExRApproval";
			this.ReceiveExRApproval.InputReceived += new System.EventHandler(this.SetProcessFlag);
			// 
			// ReviewExR
			// 
			this.ReviewExR.Activities.Add(this.ReviewExRInput);
			this.ReviewExR.Activities.Add(this.ReviewExROutput);
			this.ReviewExR.Name = "ReviewExR";
			// 
			// EscalateExR
			// 
			this.EscalateExR.Activities.Add(this.delayActivity1);
			this.EscalateExR.Activities.Add(this.policyActivity2);
			this.EscalateExR.Name = "EscalateExR";
			// 
			// RejectExR
			// 
			this.RejectExR.Activities.Add(this.ReceiveExRRejection);
			this.RejectExR.Activities.Add(this.policyActivity4);
			this.RejectExR.Name = "RejectExR";
			// 
			// AcceptExR
			// 
			this.AcceptExR.Activities.Add(this.ReceiveExRApproval);
			this.AcceptExR.Activities.Add(this.policyActivity3);
			this.AcceptExR.Name = "AcceptExR";
			// 
			// listenActivity1
			// 
			this.listenActivity1.Activities.Add(this.AcceptExR);
			this.listenActivity1.Activities.Add(this.RejectExR);
			this.listenActivity1.Activities.Add(this.EscalateExR);
			this.listenActivity1.Activities.Add(this.ReviewExR);
			this.listenActivity1.Name = "listenActivity1";
			// 
			// whileActivity1
			// 
			this.whileActivity1.Activities.Add(this.listenActivity1);
			ruleconditionreference1.ConditionName = "Condition1";
			this.whileActivity1.Condition = ruleconditionreference1;
			this.whileActivity1.Name = "whileActivity1";
			// 
			// SubmitExRInput
			// 
			this.SubmitExRInput.InterfaceType = typeof(CommunicationContract.ApprovalContract);
			this.SubmitExRInput.MethodName = "SubmitExpenseReport";
			this.SubmitExRInput.Name = "SubmitExRInput";
			activitybind3.Name = "ExpenseApprovalWorkflow";
			activitybind3.Path = "Report";
			workflowparameterbinding2.ParameterName = "expenseReport";
			workflowparameterbinding2.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, activitybind3);
			this.SubmitExRInput.ParameterBindings.Add(workflowparameterbinding2);
			// 
			// CreateExROutput
			// 
			this.CreateExROutput.InputActivityName = "CreateExRInput";
			this.CreateExROutput.Name = "CreateExROutput";
			activitybind2.Name = "ExpenseApprovalWorkflow";
			activitybind2.Path = "ReportId";
			workflowparameterbinding3.ParameterName = "(ReturnValue)";
			workflowparameterbinding3.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, activitybind2);
			this.CreateExROutput.ParameterBindings.Add(workflowparameterbinding3);
			// 
			// policyActivity1
			// 
			this.policyActivity1.Name = "policyActivity1";
			ruleset4.RuleSetName = "Rule Set1";
			this.policyActivity1.RuleSetReference = ruleset4;
			// 
			// CreateExRInput
			// 
			this.CreateExRInput.InterfaceType = typeof(CommunicationContract.ApprovalContract);
			this.CreateExRInput.IsActivating = true;
			this.CreateExRInput.MethodName = "CreateExpenseReportId";
			this.CreateExRInput.Name = "CreateExRInput";
			this.CreateExRInput.InputReceived += new System.EventHandler(this.SetId);
			// 
			// ExpenseApprovalWorkflow
			// 
			this.Activities.Add(this.CreateExRInput);
			this.Activities.Add(this.policyActivity1);
			this.Activities.Add(this.CreateExROutput);
			this.Activities.Add(this.SubmitExRInput);
			this.Activities.Add(this.whileActivity1);
			this.Name = "ExpenseApprovalWorkflow";
			this.CanModifyActivities = false;

		}

		#endregion
	}
}
